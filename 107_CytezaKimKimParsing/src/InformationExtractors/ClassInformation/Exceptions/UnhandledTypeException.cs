/*
 * Carries no data beyond Exception; each constructor passes its message and any inner exception
 * straight to the base class.
 */
using System;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions
{
    public class UnhandledTypeException : Exception
    {
        public UnhandledTypeException() { }
        public UnhandledTypeException(string message) : base(message) { }
        public UnhandledTypeException(string message, Exception inner) : base(message, inner) { }
    }
}
