/*
 * Wraps a single property write as a command. Execute passes the property, channel, element count
 * and value straight to the device access, then marks Result Valid and signals AutoResetEvent.
 * Unlike the read command, it keeps no value and does not set IgnoreFailure.
 */
using Autofac;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Commands
{
    public class WritePropertyCommand : CommunicationCommandBase
    {
        private readonly DeviceInfoProperty _deviceInfoProperty;
        private readonly byte _channel;
        private readonly int _elements;
        private readonly object _value;

        public WritePropertyCommand(IDeviceAccess deviceAccess, DeviceInfoProperty deviceInfoProperty, byte channel, int elements, object value) : base(deviceAccess)
        {
            _value = value;
            _deviceInfoProperty = deviceInfoProperty;
            _channel = channel;
            _elements = elements;

            Result = ExecutionResult.NotStarted;
        }

        public override bool Execute()
        {
            // If WriteProperty throws, Result stays NotStarted and AutoResetEvent is not
            // signalled.
            DeviceAccess.WriteProperty(_deviceInfoProperty, _channel, _elements, _value);
            Result = ExecutionResult.Valid;

            AutoResetEvent.Set();
            return true;
        }

        public override string ToString()
        {
            return "WRITE " + _deviceInfoProperty.Name;
        }
    }
}
