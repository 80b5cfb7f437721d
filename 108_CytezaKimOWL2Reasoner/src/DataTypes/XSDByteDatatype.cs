  /*
   * Datatype for its Iri carrying the IXSDByteDatatype marker and its own visitor dispatch.
   */
  using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class XSDByteDatatype : OWLDatatype, IXSDByteDatatype
  {
    public XSDByteDatatype(Iri iri)
      : base(iri)
    {
    }

    /// <summary>
    /// Passing this typed as the subclass selects the matching Visit overload.
    /// </summary>
    public override void Accept(IDatatypeVisitor datatypeVisitor)
    {
      datatypeVisitor.Visit(this);
    }
  }
}
