/*
 * Abstract base for axioms giving the domain class expression of one property; the property and
 * annotations pass to OWLUnaryPropertyAxiom.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal abstract class OWLPropertyDomainAxiom<TOWLPropertyExpression> : OWLUnaryPropertyAxiom<TOWLPropertyExpression>, IOWLPropertyDomainAxiom<TOWLPropertyExpression>
        where TOWLPropertyExpression : IOWLPropertyExpression
    {
        /// <inheritdoc/>
        protected OWLPropertyDomainAxiom(TOWLPropertyExpression property, IOWLClassExpression domain, ICollection<IOWLAnnotation> annotations)
            : base(property, annotations)
        {
            // Stored as given with no null check and exposed unchanged through Domain.
            this.Domain = domain;
        }

        /// <inheritdoc/>
        public IOWLClassExpression Domain { get; }
    }
}
