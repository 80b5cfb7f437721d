/*
 * Abstract base for axioms giving the range of one property, generic over both the property
 * expression type and the range type; the property and annotations pass to OWLUnaryPropertyAxiom.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal abstract class OWLPropertyRangeAxiom<TOWLPropertyExpression, TOWLPropertyRange> : OWLUnaryPropertyAxiom<TOWLPropertyExpression>, IOWLPropertyRangeAxiom<TOWLPropertyExpression, TOWLPropertyRange>
        where TOWLPropertyExpression : IOWLPropertyExpression
        where TOWLPropertyRange : IOWLPropertyRange
    {
        /// <inheritdoc/>
        protected OWLPropertyRangeAxiom(TOWLPropertyExpression property, TOWLPropertyRange range, ICollection<IOWLAnnotation> annotations)
            : base(property, annotations)
        {
            // Stored as given with no null check and exposed unchanged through Range.
            this.Range = range;
        }

        /// <inheritdoc/>
        public TOWLPropertyRange Range { get; }
    }
}
