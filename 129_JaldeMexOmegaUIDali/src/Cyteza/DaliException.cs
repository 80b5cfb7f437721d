/*
 * A DALI gateway operation failed (unsupported gateway or operation, time-out, bus communication);
 * the screens show its message.
 */
using System;

namespace JaldeMex.Omega.UI.Dali.Cyteza
{
    public class DaliException : Exception
    {
        public DaliException(string message) : base(message)
        {
        }

        public DaliException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
