/*
 * Exception for a connection that cannot be set up; ScanAddresses throws it for connector
 * failures.
 */
using System;

namespace lanleLor.Communication.Exceptions
{
    public class CommunicationInitializationException : Exception
    {
        public CommunicationInitializationException(string message)
            : base(message)
        {
        }
    }
}
