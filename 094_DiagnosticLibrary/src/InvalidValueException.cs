/*
 * An exception that carries only a detail message, which it passes to the base Exception.
 */
using System;

namespace DiagnosticLibrary
{
    public class InvalidValueException : Exception
    {
        public InvalidValueException(string details)
            : base(details)
        {
        }
    }
}
