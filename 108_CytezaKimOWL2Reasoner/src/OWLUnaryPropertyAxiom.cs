/*
 * Abstract base for property axioms about a single property expression, storing that property and
 * passing annotations up to OWLPropertyAxiom.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal abstract class OWLUnaryPropertyAxiom<TOWLPropertyExpression> : OWLPropertyAxiom, IOWLUnaryPropertyAxiom<TOWLPropertyExpression>
        where TOWLPropertyExpression : IOWLPropertyExpression
    {
        /// <inheritdoc/>
        protected OWLUnaryPropertyAxiom(TOWLPropertyExpression property, ICollection<IOWLAnnotation> annotations)
            : base(annotations)
        {
            // Stored as given with no null check.
            this.Property = property;
        }

        /// <inheritdoc/>
        public TOWLPropertyExpression Property { get; }
    }
}
