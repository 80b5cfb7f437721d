/*
 * Variant of the memory read command that keeps its address and count but calls ReadMemoryExtended
 * instead; storing the value, marking success and signalling follow the same steps.
 */
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Commands
{
    public class ReadMemoryExtendedCommand : ReadMemoryCommand
    {
        public ReadMemoryExtendedCommand(IDeviceAccess deviceAccess, uint address, int count) : base(deviceAccess, address, count)
        {
        }

        public override bool Execute()
        {
            Value = DeviceAccess.ReadMemoryExtended(_address, _count);
            Result = ExecutionResult.Success;
            AutoResetEvent.Set();
            return true;
        }
    }
}
