/*
 * STAND-IN for the bus SDK (Cyteza.Falcon): group telegrams, connection states and the
 * exceptions of a connection.
 */
using System;

namespace Cyteza.Falcon
{
    public enum BusConnectionState
    {
        Closed = 0,
        Connecting,
        Connected,
        Broken,
    }

    public enum GroupEventType
    {
        ValueRead,
        ValueResponse,
        ValueWrite,
    }

    public enum MessagePriority
    {
        System,
        Alarm,
        High,
        Low,
    }

    public enum ProgrammingMode
    {
        Off,
        On,
        Active = On,
    }

    /// <summary>
    /// A group object value: its bytes and its size in bits (values of 6 bits or less travel in
    /// one byte).
    /// </summary>
    public class GroupValue
    {
        public GroupValue(byte[] value, int sizeInBit)
        {
            Value = value ?? throw new ArgumentNullException(nameof(value));
            SizeInBit = sizeInBit;
        }

        public byte[] Value { get; }

        public int SizeInBit { get; }
    }

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(IndividualAddress sourceAddress, GroupAddress destinationAddress, GroupEventType eventType,
            GroupValue value, MessagePriority messagePriority = MessagePriority.Low, bool isSecure = false)
        {
            SourceAddress = sourceAddress;
            DestinationAddress = destinationAddress;
            EventType = eventType;
            Value = value;
            MessagePriority = messagePriority;
            IsSecure = isSecure;
        }

        public IndividualAddress SourceAddress { get; }

        public GroupAddress DestinationAddress { get; }

        public GroupEventType EventType { get; }

        /// <summary>
        /// Null for a read request.
        /// </summary>
        public GroupValue Value { get; }

        public MessagePriority MessagePriority { get; }

        public bool IsSecure { get; }
    }

    public enum ConnectorExceptionCause
    {
        Unknown,
        AccessDenied,
        BackendUnavailable,
        InterfaceLocked,
        InterfaceNotFound,
    }

    /// <summary>
    /// The bus interface could not be opened.
    /// </summary>
    public class ConnectorException : Exception
    {
        public ConnectorException(string message, ConnectorExceptionCause cause, Exception innerException = null)
            : base(message, innerException)
        {
            Cause = cause;
        }

        public ConnectorExceptionCause Cause { get; }
    }

    public class CytezaIpConnectorException : ConnectorException
    {
        public CytezaIpConnectorException(string message, ConnectorExceptionCause cause, Exception innerException = null)
            : base(message, cause, innerException)
        {
        }
    }

    /// <summary>
    /// A device on the bus did not answer.
    /// </summary>
    public class CommunicationException : Exception
    {
        public CommunicationException(string message) : base(message)
        {
        }
    }
}
