/*
 * Abstract base for quantified restrictions over a data property with a data range filler; the
 * filler goes to OWLQuantifiedRestriction.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    /// <inheritdoc/>
    internal abstract class OWLQuantifiedDataRestriction : OWLQuantifiedRestriction<IOWLDataRange>, IOWLQuantifiedDataRestriction
    {
        /// <inheritdoc/>
        protected OWLQuantifiedDataRestriction(IOWLDataPropertyExpression property, IOWLDataRange filler)
            : base(filler)
        {
            // Also returned by the PropertyExpression override, so code typed against the base
            // sees this property.
            this.DataProperty = property;
        }

        /// <inheritdoc/>
        public override IOWLPropertyExpression PropertyExpression => DataProperty;

        /// <inheritdoc/>
        public IOWLDataPropertyExpression DataProperty { get; }
    }
}
