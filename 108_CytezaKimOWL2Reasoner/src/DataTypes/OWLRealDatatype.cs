/*
 * Datatype for its Iri that adds only the IOWLRealDatatype marker to OWLDatatype.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class OWLRealDatatype : OWLDatatype, IOWLRealDatatype
  {
    public OWLRealDatatype(Iri iri)
      : base(iri)
    {
    }
  }
}
