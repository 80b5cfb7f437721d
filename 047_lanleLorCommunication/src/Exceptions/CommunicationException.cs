/*
 * Exception for communication errors, with an overload that keeps the causing exception as
 * InnerException.
 */
using System;

namespace lanleLor.Communication.Exceptions
{
    public class CommunicationException : Exception
    {
        public CommunicationException(string message) : base(message)
        {
        }

        public CommunicationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
