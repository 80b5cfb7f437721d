namespace Cyteza.Kim.OWL2Reasoner
{
	using System.Collections.Generic;

	/// <summary>
	/// A class axiom is an axiom that describes general relations between class expressions.
	/// </summary>
	internal abstract class OWLClassAxiom : OWLLogicalAxiom, IOWLClassAxiom
	{
		protected OWLClassAxiom(IEnumerable<IOWLAnnotation> annotations) : base(annotations)
		{
		}
	}
}
