/*
 * Abstract base for has-value restrictions holding one required value, with the property supplied
 * by subclasses.
 */
using System;

namespace Cyteza.Kim.OWL2Reasoner
{
    internal abstract class OWLValueRestriction<T> : OWLAnonymousClassExpression, IOWLHasValueRestriction<T> where T : IOWLObject
    {
        /// <summary>Base constructor.</summary>
        protected OWLValueRestriction(T value)
        {
            // A null value throws ArgumentNullException; Value and Filler both return this same
            // stored object.
            Filler = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <inheritdoc/>
        public abstract IOWLPropertyExpression PropertyExpression { get; }

        /// <inheritdoc/>
        public T Filler { get; }

        /// <inheritdoc/>
        public T Value => Filler;

    }
}
