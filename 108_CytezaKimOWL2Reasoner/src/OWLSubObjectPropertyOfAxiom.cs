namespace Cyteza.Kim.OWL2Reasoner
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    internal class OWLSubObjectPropertyOfAxiom : OWLSubPropertyAxiom<IOWLObjectPropertyExpression>, IOWLSubObjectPropertyOfAxiom
    {
        /// <inheritdoc/>
        public OWLSubObjectPropertyOfAxiom(IOWLObjectPropertyExpression subProperty, IOWLObjectPropertyExpression superProperty, IEnumerable<IOWLAnnotation> annotations) :
            base(subProperty, superProperty, annotations)
        {
        }
    }
}
