/*
 * Writes a value to one channel of a device property through the shared command queue. It then
 * reads back either the property itself or each of its connected properties and returns those
 * reads as results. Each command is enqueued and waited on in turn, so the reads are queued only
 * after the write's bounded wait has returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;

namespace lanleLor.Communication.Operations
{
    public class DirectWriteOperation : Operation
    {
        public DirectWriteOperation(IOperationRequest operationRequest, DeviceInfo deviceInfo)
            : base(deviceInfo, operationRequest.DeviceInfoProperty, operationRequest.Value)
        {
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRate)
        {
            var elements = 1;
            // An array value is written with its length as the element count, so a byte[4] gives
            // 4; any other value counts as one element.
            if (Value.GetType().IsArray)
            {
                elements = ((Array)Value).Length;
            }

            var writeCommand = new WritePropertyCommand(deviceAccess, DeviceInfoProperty, (byte)channel, elements, Value);
            TimeDrivenCommandQueue.Instance.Enqueue(writeCommand);
            writeCommand.WaitForExecution(5000);

            // The returned list holds only read-back results; the write command's own Result is
            // not part of it.
            return ReadConnectedParameters(deviceAccess, channel);
        }

        protected IEnumerable<OperationResult> ReadConnectedParameters(IDeviceAccess deviceAccess, int channel)
        {
            // read connected props
            if (DeviceInfoProperty.ConnectedProperties == null)
            {
                // Without connected properties, the written property itself is read back on the
                // same channel as the single result.
                var readCommand = new ReadPropertyCommand(deviceAccess, DeviceInfoProperty, Mode.OneChannel, (byte)channel);
                TimeDrivenCommandQueue.Instance.Enqueue(readCommand);
                readCommand.WaitForExecution(5000);
                var opRes = new OperationResult(DeviceInfoProperty, channel, readCommand.Value, readCommand.Result);
                return new[] { opRes };
            }

            var results = new List<OperationResult>();
            foreach (var property in DeviceInfoProperty.ConnectedProperties)
            {
                // Single throws if the device description holds zero or several properties with
                // this name, which aborts the remaining connected reads.
                var propertyDefinition =
                    DeviceInfo.Properties.Single(p => p.Name == property.Name);

                var readCommand = new ReadPropertyCommand(deviceAccess, propertyDefinition, Mode.OneChannel, (byte)channel);
                TimeDrivenCommandQueue.Instance.Enqueue(readCommand);
                readCommand.WaitForExecution(5000);

                var opRes = new OperationResult(propertyDefinition, channel, readCommand.Value, readCommand.Result);
                results.Add(opRes);
            }

            return results;

        }
    }
}
