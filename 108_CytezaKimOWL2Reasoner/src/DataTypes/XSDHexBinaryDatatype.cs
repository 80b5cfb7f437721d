/*
 * Datatype object built from an IRI. It has no Accept override, so visiting uses the behaviour
 * inherited from OWLDatatype.
 */
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
    internal class XSDHexBinaryDatatype : OWLDatatype, IXSDHexBinaryDatatype
    {
        public XSDHexBinaryDatatype(Iri iri)
            : base(iri)
        {
        }
    }
}
