/*
 * Datatype for its Iri that adds only the IRDFXMLLiteralDatatype marker to OWLDatatype.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class RDFXMLLiteralDatatype : OWLDatatype, IRDFXMLLiteralDatatype
  {
    public RDFXMLLiteralDatatype(Iri iri)
      : base(iri)
    {
    }
  }
}
