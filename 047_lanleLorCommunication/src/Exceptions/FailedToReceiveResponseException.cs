/*
 * Message-only exception; its single constructor cannot attach an inner exception.
 */
using System;

namespace lanleLor.Communication.Exceptions
{
    public class FailedToReceiveResponseException : Exception
    {
        public FailedToReceiveResponseException(string message) : base(message)
        {
        }
    }
}
