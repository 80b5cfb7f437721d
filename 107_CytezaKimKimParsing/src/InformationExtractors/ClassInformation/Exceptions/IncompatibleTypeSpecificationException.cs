/*
 * An exception type that adds no state of its own; its three constructors only forward an optional
 * message and inner cause to Exception.
 */
using System;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions
{
    public class IncompatibleTypeSpecificationException : Exception
    {
        public IncompatibleTypeSpecificationException() { }
        public IncompatibleTypeSpecificationException(string message) : base(message) { }
        public IncompatibleTypeSpecificationException(string message, Exception inner) : base(message, inner) { }
    }
}
