/*
 * Datatype for its Iri that adds only the IOWLRationalDatatype marker to OWLDatatype.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class OWLRationalDatatype : OWLDatatype, IOWLRationalDatatype
  {
    public OWLRationalDatatype(Iri iri)
      : base(iri)
    {
    }
  }
}
