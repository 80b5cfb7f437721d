/*
 * Abstract base for quantified restrictions over an object property with a class expression
 * filler; the filler goes to OWLQuantifiedRestriction.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    /// <inheritdoc/>
    internal abstract class OWLQuantifiedObjectRestriction : OWLQuantifiedRestriction<IOWLClassExpression>, IOWLQuantifiedObjectRestriction
    {
        /// <inheritdoc/>
        protected OWLQuantifiedObjectRestriction(IOWLObjectPropertyExpression property, IOWLClassExpression filler)
            : base(filler)
        {
            // Also returned by the PropertyExpression override, so code typed against the base
            // sees this property.
            this.ObjectProperty = property;
        }

        /// <inheritdoc/>
        public override IOWLPropertyExpression PropertyExpression => ObjectProperty;

        /// <inheritdoc/>
        public IOWLObjectPropertyExpression ObjectProperty { get; }
    }
}
