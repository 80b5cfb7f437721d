// Stand-in for the bus SDK's exceptions, thrown by the in-memory bus as the real one would.
using System;

namespace Cyteza.Bus.Common.Exceptions
{
    public class ConnectorException : Exception
    {
        public enum Reason
        {
            Unknown,
            NotInModeToSucceed,
            AddressIsNotSpecified,
            DeviceIsAlreadyConnectedOrLocked,
            DeviceIsAlreadyOpened,
            NoValidVersion,
            MatchingKeyNotFound
        }

        public ConnectorException(Reason reason, string type, string message) : base(message)
        {
            ErrorReason = reason;
            Type = type;
        }

        public Reason ErrorReason { get; }
        public string Type { get; }
    }

    public class NoResponseReceivedException : Exception
    {
        public enum Reason
        {
            Timeout,
            AckTimeout
        }

        public NoResponseReceivedException(Reason reason, string message) : base(message)
        {
            ErrorReason = reason;
        }

        public Reason ErrorReason { get; }
    }

    public class CommunicationException : Exception
    {
        public enum Reason
        {
            Unexpected,
            LostConnection
        }

        public CommunicationException(Reason reason, string message) : base(message)
        {
            ErrorReason = reason;
        }

        public Reason ErrorReason { get; }
    }

    public class ConnectionException : Exception
    {
        public ConnectionException(string message) : base(message)
        {
            ErrorReason = message;
        }

        public string ErrorReason { get; }
    }
}
