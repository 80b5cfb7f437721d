namespace Cyteza.Kim.OWL2Reasoner
{
	using System.Collections.Generic;

	/// <summary>
	/// OWLAnnotationPropertyRangeAxiom for OWL 2.
	/// The owl:AnnotationPropertyRange axiom declares an IRI to be the annotation property used in the owl:AnnotationPropertyRange axiom.
	/// </summary>
	internal class OWLAnnotationPropertyRangeAxiom : OWLAxiom, IOWLAnnotationPropertyRangeAxiom
	{
		public OWLAnnotationPropertyRangeAxiom(
			IOWLAnnotationProperty property,
			IOWLEntity range,
			IEnumerable<IOWLAnnotation> annotations) : base(annotations)
		{
			Property = property;
			Range = range;
		}

		public IOWLAnnotationProperty Property { get; }

		public IOWLEntity Range { get; }
	}
}
