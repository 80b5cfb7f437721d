/*
 * Base exception for device errors raised by the update states and the communication.
 */
using System;

namespace lanleLor.Calbevio.Exceptions
{
    /// <summary>
    /// Exception that can be thrown while working with WZ/S
    /// </summary>
    public class CalbevioException : Exception
    {
        public CalbevioException(string message) : base(message)
        { }
    }
}
