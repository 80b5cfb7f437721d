/*
 * Datatype object built from an IRI that also counts as non-positive integer, integer and decimal.
 * Accept casts it to the integer interface, so visitors treat it through their plain integer
 * overload.
 */
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
    internal class XSDNegativeIntegerDatatype :
        OWLDatatype, IXSDNegativeIntegerDatatype, IXSDNonPositiveIntegerDatatype, IXSDIntegerDatatype, IXSDDecimalDatatype
    {
        public XSDNegativeIntegerDatatype(Iri iri)
            : base(iri)
        {

        }

        public override void Accept(IDatatypeVisitor datatypeVisitor)
        {
            datatypeVisitor.Visit((IXSDIntegerDatatype)this);
        }
    }
}
