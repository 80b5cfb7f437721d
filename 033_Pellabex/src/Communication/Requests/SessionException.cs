using System;

namespace Pellabex.Communication.Requests
{
    /// <summary>
    /// The device refused to open a client session.
    /// </summary>
    public class SessionException : Exception
    {
        public SessionException(string message) : base(message)
        {
        }
    }
}
