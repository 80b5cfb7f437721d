/*
 * Represents an axiom stating that one class expression is a subclass of another, keeping both
 * sides and handing annotations to OWLClassAxiom.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    using System;
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal class OWLSubClassOfAxiom : OWLClassAxiom, IOWLSubClassOfAxiom
    {
        /// <inheritdoc/>
        public OWLSubClassOfAxiom(IOWLClassExpression subClass, IOWLClassExpression superClass, IEnumerable<IOWLAnnotation> annotations)
            : base(annotations)
        {
            // Both sides are required: a null for either throws ArgumentNullException, with the
            // subclass checked first.
            SubClass = subClass ?? throw new ArgumentNullException(nameof(subClass));
            SuperClass = superClass ?? throw new ArgumentNullException(nameof(superClass));
        }

        /// <inheritdoc/>
        public IOWLClassExpression SubClass { get; }

        /// <inheritdoc/>
        public IOWLClassExpression SuperClass { get; }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Renders as the subclass, the type name, then the superclass, each through its own
            // ToString.
            return $"{SubClass} {nameof(OWLSubClassOfAxiom)} {SuperClass}";
        }
    }
}
