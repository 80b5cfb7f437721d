/*
 * Datatype for its Iri that adds only the IOWLUndefinedDatatype marker to OWLDatatype.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class UndefinedDatatype : OWLDatatype, IOWLUndefinedDatatype
  {
    public UndefinedDatatype(Iri iri)
      : base(iri)
    {
    }
  }
}
