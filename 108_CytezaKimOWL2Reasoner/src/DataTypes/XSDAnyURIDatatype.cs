  /*
   * Datatype for its Iri that adds only the IXSDAnyURIDatatype marker to OWLDatatype.
   */
  using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class XSDAnyURIDatatype : OWLDatatype, IXSDAnyURIDatatype
  {
    public XSDAnyURIDatatype(Iri iri)
      : base(iri)
    {
    }
  }
}
