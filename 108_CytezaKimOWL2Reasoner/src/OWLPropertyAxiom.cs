namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal abstract class OWLPropertyAxiom : OWLLogicalAxiom, IOWLPropertyAxiom
    {
        /// <inheritdoc/>
        protected OWLPropertyAxiom(IEnumerable<IOWLAnnotation> annotations)
            : base(annotations)
        {
        }
    }
}
