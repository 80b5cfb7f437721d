/*
 * Exception for parsing that ends without a type constraint, one neither stated nor deducible from
 * context.
 */
using System;

namespace Cyteza.Kim.KimParsing.Exceptions
{
    public class TypeConstraintNotDefinedException : Exception
    {
        public TypeConstraintNotDefinedException() : base(
            "A TypeConstraint was not defined or could not be deduced from the context during parsing.")
        {
        }

        /// <summary>
        /// Replaces the default text entirely with the caller's message.
        /// </summary>
        public TypeConstraintNotDefinedException(string message) : base(message)
        {
        }
    }
}
