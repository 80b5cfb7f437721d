namespace Cyteza.Kim.OWL2Reasoner
{
    /// <summary>Just a simple restriction with primitive semantics.</summary>
    internal abstract class OWLQuantifiedRestriction<T> : OWLAnonymousClassExpression, IOWLQuantifiedRestriction<T>
        where T : IOWLPropertyRange
    {
        /// <summary>Base constructor.</summary>
        protected OWLQuantifiedRestriction(T filler)
        {
            Filler = filler;
        }
        /// <inheritdoc/>
        public abstract IOWLPropertyExpression PropertyExpression { get; }

        /// <inheritdoc/>
        public T Filler { get; }
    }
}
