/*
 * Datatype for its Iri that adds only the IXSDDateTimeStampDatatype marker to OWLDatatype.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class XSDDateTimeStampDatatype : OWLDatatype, IXSDDateTimeStampDatatype
  {
    public XSDDateTimeStampDatatype(Iri iri)
      : base(iri)
    {
    }
  }
}
