/*
 * Exception for a type constraint that was not met, carrying a default or a caller-supplied
 * message.
 */
using System;

namespace Cyteza.Kim.KimParsing.Exceptions
{
    public class TypeConstraintNotSatisfiedException : Exception
    {
        public TypeConstraintNotSatisfiedException() : base("A TypeConstraint was not satisfied.")
        {
        }

        public TypeConstraintNotSatisfiedException(string message) : base(message)
        {
        }
    }
}
