/*
 * Datatype object built from an IRI. Having no Accept override, it uses the inherited OWLDatatype
 * visiting behaviour.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
    internal class XSDNormalizedStringDatatype : OWLDatatype, IXSDNormalizedStringDatatype
    {
        public XSDNormalizedStringDatatype(Iri iri)
            : base(iri)
        {
        }
    }
}
