using System;
using lanleLor.Base.Interfaces;

namespace lanleLor.Base.EventHandlers
{
    public class PropertyReadEventArgs : EventArgs
    {
        public PropertyReadEventArgs(DeviceInfoProperty property, object value)
        {
            Property = property;
            Value = value;
        }

        public DeviceInfoProperty Property { get; }
        public object Value { get; }
    }

    public class DataReadEventArgs : EventArgs
    {
        public DataReadEventArgs(DeviceProperty deviceProperty, byte[] data)
        {
            DeviceProperty = deviceProperty;
            Data = data;
        }

        public DeviceProperty DeviceProperty { get; }
        public byte[] Data { get; }
    }

    public enum ConnectionCloseReason
    {
        NoError,
        DeviceError
    }

    public class ConnectionClosedEventArgs : EventArgs
    {
        public ConnectionClosedEventArgs(ConnectionCloseReason reason)
        {
            Reason = reason;
        }

        public ConnectionCloseReason Reason { get; }
    }

    public class ConnectionEstablishedEventArgs : EventArgs
    {
        public ConnectionEstablishedEventArgs(string address, IConnectionInterface connectionInterface)
        {
            Address = address;
            ConnectionInterface = connectionInterface;
        }

        public string Address { get; }
        public IConnectionInterface ConnectionInterface { get; }
    }
}
