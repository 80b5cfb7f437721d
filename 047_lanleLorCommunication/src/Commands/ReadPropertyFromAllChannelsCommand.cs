/*
 * Wraps a single read of one device property across a given number of channels as a command
 * object. Running it stores the read value in Value and signals the base class's event so a
 * waiting caller can continue.
 */
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Commands
{
    public enum Mode
    {
        OneChannel,
        AllChannels,
    }

    internal class ReadPropertyFromAllChannelsCommand : CommunicationCommandBase
    {
        private readonly DeviceInfoProperty _deviceInfoProperty;
        private readonly byte _numberOfChannels;

        public ReadPropertyFromAllChannelsCommand(IDeviceAccess deviceAccess, DeviceInfoProperty deviceInfoProperty,
            byte numberOfChannels) : base(deviceAccess)
        {
            _deviceInfoProperty = deviceInfoProperty;
            _numberOfChannels = numberOfChannels;
            Result = ExecutionResult.Undefined;
        }

        public override bool Execute()
        {
            Value = DeviceAccess.ReadPropertyFromAllChannels(_deviceInfoProperty, _numberOfChannels);
            // Set only after Value is assigned, so a thread woken by the event sees the read
            // result.
            AutoResetEvent.Set();
            return true;
        }
    }
}
