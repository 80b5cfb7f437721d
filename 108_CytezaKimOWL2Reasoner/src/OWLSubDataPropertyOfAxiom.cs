namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal class OWLSubDataPropertyOfAxiom : OWLSubPropertyAxiom<IOWLDataPropertyExpression>, IOWLSubDataPropertyOfAxiom
    {
        /// <inheritdoc/>
        public OWLSubDataPropertyOfAxiom(IOWLDataPropertyExpression subProperty, IOWLDataPropertyExpression superProperty, IEnumerable<IOWLAnnotation> annotations)
            : base(subProperty, superProperty, annotations)
        {
        }
    }
}
