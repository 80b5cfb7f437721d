/*
 * Datatype for its Iri carrying the IRDFLangStringDatatype marker and its own visitor dispatch.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal class RDFLangStringDatatype : OWLDatatype, IRDFLangStringDatatype
  {
    public RDFLangStringDatatype(Iri iri)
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
