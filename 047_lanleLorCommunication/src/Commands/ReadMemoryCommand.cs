/*
 * Command that reads device memory at _address for _count through IDeviceAccess, stores what is
 * read in Value, marks Success and signals the waiter.
 */
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Commands
{
    public class ReadMemoryCommand : CommunicationCommandBase
    {
        /// <summary>
        /// Protected so the extended read subclass can reuse the same address and count.
        /// </summary>
        protected readonly uint _address;
        protected readonly int _count;

        public ReadMemoryCommand(IDeviceAccess deviceAccess, uint address, int count) : base(deviceAccess)
        {
            _address = address;
            _count = count;
        }

        public override bool Execute()
        {
            Value = DeviceAccess.ReadMemory(_address, _count);
            Result = ExecutionResult.Success;
            AutoResetEvent.Set();
            return true;
        }
    }
}
