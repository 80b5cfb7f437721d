/*
 * Datatype for its Iri that adds only the IXSDBase64BinaryDatatype marker to OWLDatatype.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class XSDBase64BinaryDatatype : OWLDatatype, IXSDBase64BinaryDatatype
  {
    public XSDBase64BinaryDatatype(Iri iri)
      : base(iri)
    {
    }
  }
}
