/*
 * Abstract base for axioms stating that one property expression is a subproperty of another; both
 * sides share one expression type, so a single axiom cannot mix property kinds.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal abstract class OWLSubPropertyAxiom<TOWLPropertyExpression> : OWLPropertyAxiom, IOWLSubPropertyAxiom<TOWLPropertyExpression>
        where TOWLPropertyExpression : IOWLPropertyExpression
    {
        /// <inheritdoc/>
        protected OWLSubPropertyAxiom(TOWLPropertyExpression subProperty, TOWLPropertyExpression superProperty, IEnumerable<IOWLAnnotation> annotations)
            : base(annotations)
        {
            // Neither side is null-checked; both are stored as given.
            SubProperty = subProperty;
            SuperProperty = superProperty;
        }

        /// <inheritdoc/>
        public TOWLPropertyExpression SubProperty { get; }

        /// <inheritdoc/>
        public TOWLPropertyExpression SuperProperty { get; }
    }
}
