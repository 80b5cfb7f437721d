namespace Cyteza.Kim.OWL2Reasoner
{
	using System.Collections.Generic;

	/// <summary>
	/// OWLAnnotationPropertyDomainAxiom for OWL 2.
	/// The owl:AnnotationPropertyDomain axiom declares an IRI  to be the annotation property used in the owl:AnnotationPropertyDomain axiom.
	/// </summary>
	internal class OWLAnnotationPropertyDomainAxiom : OWLAxiom, IOWLAnnotationPropertyDomainAxiom
	{
		public OWLAnnotationPropertyDomainAxiom(
			IOWLAnnotationProperty property,
			IOWLEntity domain,
			IEnumerable<IOWLAnnotation> annotations) : base(annotations)
		{
			Property = property;
			Domain = domain;
		}

		public IOWLAnnotationProperty Property { get; }

		public IOWLEntity Domain { get; }
	}
}
