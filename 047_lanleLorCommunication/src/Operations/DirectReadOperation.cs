/*
 * Reads one device property synchronously: it queues a read command on the shared time-driven
 * queue, blocks until the command finishes, is cancelled or times out, and reports the outcome as
 * a single OperationResult.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;

namespace lanleLor.Communication.Operations
{
    public class DirectReadOperation : Operation
    {
        private readonly Action<byte[]> _resultHandler;

        public DirectReadOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo, Action<byte[]> resultHandler = null)
        : base(deviceInfo, operationRequest.DeviceInfoProperty)
        {
            _resultHandler = resultHandler;
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates)
        {
            var results = new List<OperationResult>();
            // The channel is cast to byte; in an unchecked context only the low 8 bits remain,
            // e.g. 258 becomes 2.
            var operation = new ReadPropertyCommand(deviceAccess, DeviceInfoProperty, (byte)channel);
            TimeDrivenCommandQueue.Instance.Enqueue(operation);
            // Blocks the calling thread for up to the default 5000 ms.
            operation.WaitForExecution();
            var value = operation.Value;
            results.Add(new OperationResult(DeviceInfoProperty, channel, value, operation.Result));

            // The result list is returned in every case. The handler runs only on success and
            // expects Value to be a byte array, otherwise the cast throws.
            if(operation.Result == ExecutionResult.Success)
            {
                _resultHandler?.Invoke((byte[])value);
                return results;
            }

            return results;
        }
    }
}
