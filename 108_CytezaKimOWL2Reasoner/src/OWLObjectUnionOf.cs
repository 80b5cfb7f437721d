namespace Cyteza.Kim.OWL2Reasoner
{
    using System;
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal class OWLObjectUnionOf : OWLNaryBooleanClassExpression, IOWLObjectUnionOf
    {
        /// <inheritdoc/>
        public OWLObjectUnionOf(IReadOnlyCollection<IOWLClassExpression> operands)
            : base(Validate(operands))
        {
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return ToString("OWLObjectUnionOf");
        }

        /// <summary>
        /// There must be at least two constituents.
        /// </summary>
        /// <param name="operands">Collection to validate</param>
        /// <returns>The collection, if valid.</returns>
        /// <exception cref="ArgumentException">Occurs when the collection has less than two elements</exception>
        private static IReadOnlyCollection<IOWLClassExpression> Validate(IReadOnlyCollection<IOWLClassExpression> operands)
        {
            if (operands.Count < 2)
            {
                throw new ArgumentException("A union must have at least two constituents.", nameof(operands));
            }

            return operands;
        }
    }
}
