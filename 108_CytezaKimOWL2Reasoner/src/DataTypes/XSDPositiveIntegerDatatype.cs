/*
 * Datatype object built from an IRI that also implements the non-negative integer interface.
 * Accept casts it to the integer interface, so visitors reach their integer overload.
 */
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
    internal class XSDPositiveIntegerDatatype : OWLDatatype, IXSDPositiveIntegerDatatype, IXSDNonNegativeIntegerDatatype
    {
        public XSDPositiveIntegerDatatype(Iri iri)
            : base(iri)
        {
        }

        public override void Accept(IDatatypeVisitor datatypeVisitor)
        {
            datatypeVisitor.Visit((IXSDIntegerDatatype)this);
        }
    }
}
