/*
 * Wraps a single property read as a command. Execute reads either from all channels or from one
 * channel, depending on the mode. It stores the result in Value, marks Result Valid and signals
 * AutoResetEvent so a waiting caller can collect the value. The mode is one channel unless the
 * four-argument constructor sets it.
 */
using Autofac;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using Cyteza.Falcon;

namespace lanleLor.Communication.Commands
{
    public class ReadPropertyCommand : CommunicationCommandBase
    {
        private readonly DeviceInfoProperty _deviceInfoProperty;
        private readonly byte _input;
        private readonly Mode _mode = Mode.OneChannel;

        public ReadPropertyCommand(IDeviceAccess deviceAccess, DeviceInfoProperty deviceInfoProperty, byte input) : base(deviceAccess)
        {
            _deviceInfoProperty = deviceInfoProperty;
            _input = input;

            Result = ExecutionResult.NotStarted;
            IgnoreFailure = false;
        }

        public ReadPropertyCommand(IDeviceAccess deviceAccess, DeviceInfoProperty deviceInfoProperty, Mode mode, byte input) : this(deviceAccess, deviceInfoProperty, input)
        {
            // The chained three-argument constructor runs first and leaves the default mode, so
            // this assignment is what makes the mode take effect.
            _mode = mode;
        }

        public override bool Execute()
        {
            // Value is assigned before Result and the signal, so anything released by the event
            // sees the read value. If the read throws, Result stays NotStarted and the event is
            // never set.
            Value = _mode == Mode.AllChannels
                ? DeviceAccess.ReadPropertyFromAllChannels(_deviceInfoProperty, _input)
                : DeviceAccess.ReadProperty(_deviceInfoProperty, _input);
            Result = ExecutionResult.Valid;

            AutoResetEvent.Set();

            return true;
        }

        public override string ToString()
        {
            return "READ " + _deviceInfoProperty.Name;
        }
    }
}
