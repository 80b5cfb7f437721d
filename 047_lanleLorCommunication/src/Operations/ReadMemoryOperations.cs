/*
 * Reads a block of device memory through the shared timed command queue. A base class holds the
 * address, count and handler and runs the whole flow. Two subclasses only choose whether the
 * standard or the extended memory read command is used.
 */
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Commands;
using lanleLor.CommunicationModel;
using System;
using System.Collections.Generic;

namespace lanleLor.Communication.Operations
{
    public abstract class ReadMemoryBase : Operation
    {
        protected readonly uint _address;
        protected readonly int _count;
        protected readonly Action<byte[]> _resultHandler;

        protected ReadMemoryBase(uint address, int count, Action<byte[]> resultHandler) :
            base(null, null)
        {
            _address = address;
            _count = count;
            _resultHandler = resultHandler;
        }

        /// <summary>
        /// Channel and timerRates are ignored. The handler gets the value cast to a byte array
        /// before the result is built, and the result carries no property.
        /// </summary>
        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates)
        {
            var command = CreateCommand(deviceAccess, _address, _count);
            TimeDrivenCommandQueue.Instance.Enqueue(command);
            command.WaitForExecution(5000);
            _resultHandler?.Invoke((byte[])command.Value);

            return new[] { new OperationResult(null, command.Value, command.Result) };
        }

        /// <summary>
        /// Called once per Execute with the stored address and count.
        /// </summary>
        protected abstract CommunicationCommandBase CreateCommand(IDeviceAccess deviceAccess, uint address, int count);
    }

    public class ReadMemoryExtendedOperation : ReadMemoryBase
    {
        public ReadMemoryExtendedOperation(uint address, int count, Action<byte[]> resultHandler) :
            base(address, count, resultHandler)
        { }

        protected override CommunicationCommandBase CreateCommand(IDeviceAccess deviceAccess, uint address, int count)
        {
            return new ReadMemoryExtendedCommand(deviceAccess, address, count);
        }
    }

    public class ReadMemoryOperation : ReadMemoryBase
    {
        public ReadMemoryOperation(uint address, int count, Action<byte[]> resultHandler) :
            base(address, count, resultHandler)
        { }

        protected override CommunicationCommandBase CreateCommand(IDeviceAccess deviceAccess, uint address, int count)
        {
            return new ReadMemoryCommand(deviceAccess, address, count);
        }
    }
}
