/*
 * Datatype for its Iri carrying the IRDFLiteralDatatype marker and its own visitor dispatch.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class RDFLiteralDatatype : OWLDatatype, IRDFLiteralDatatype
  {
    public RDFLiteralDatatype(Iri iri)
      : base(iri)
    {
    }

    /// <summary>
    /// Visit(this) binds to the visitor overload for this exact type.
    /// </summary>
    public override void Accept(IDatatypeVisitor datatypeVisitor)
    {
      datatypeVisitor.Visit(this);
    }
  }
}
