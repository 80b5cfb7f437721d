/*
 * Datatype object built from an IRI. Accept casts it to the string datatype interface, so visitors
 * handle it through their string overload and not a narrower one.
 */
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
    internal class XSDNMTokenDatatype : OWLDatatype, IXSDNMTokenDatatype
    {
        public XSDNMTokenDatatype(Iri iri)
            : base(iri)
        {
        }

        public override void Accept(IDatatypeVisitor datatypeVisitor)
        {
            datatypeVisitor.Visit((IXSDStringDatatype)this);
        }
    }
}
