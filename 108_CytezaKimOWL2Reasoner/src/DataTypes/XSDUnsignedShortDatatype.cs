/*
 * Datatype object built from an IRI that also implements the unsigned int, unsigned long and
 * non-negative integer interfaces. Accept uses the visitor overload resolved for this class.
 */
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
    internal class XSDUnsignedShortDatatype : OWLDatatype, IXSDUnsignedShortDatatype, IXSDUnsignedIntDatatype, IXSDUnsignedLongDatatype, IXSDNonNegativeIntegerDatatype
    {
        public XSDUnsignedShortDatatype(Iri iri)
            : base(iri)
        {
        }

        public override void Accept(IDatatypeVisitor datatypeVisitor)
        {
            datatypeVisitor.Visit(this);
        }
    }
}
