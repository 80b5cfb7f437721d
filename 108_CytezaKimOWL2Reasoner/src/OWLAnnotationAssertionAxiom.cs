/*
 * Models an annotation assertion as a subject, a property and a value, plus the annotations handed
 * to the OWLAxiom base. The constructor rejects null for each of the three parts. It compares the
 * property IRI with the rdfs:comment and rdfs:label IRIs once, so the two flags are fixed for the
 * object's lifetime.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Represents an owl:AnnotationAssertion axiom for OWL 2.
	/// The owl:AnnotationAssertion() axiom asserts that individuals, IRIs, and literals can be annotated with annotations properties.
	/// </summary>
	internal class OWLAnnotationAssertionAxiom : OWLAxiom, IOWLAnnotationAssertionAxiom
	{
		public OWLAnnotationAssertionAxiom(
			IOWLAnnotationSubject subject,
			IOWLAnnotationProperty property,
			IOWLAnnotationValue value,
			IEnumerable<IOWLAnnotation> annotations) : base(annotations)
		{
			AnnotationSubject = subject ?? throw new ArgumentNullException(nameof(subject));
			AnnotationProperty = property ?? throw new ArgumentNullException(nameof(property));
			AnnotationValue = value ?? throw new ArgumentNullException(nameof(value));
			IsCommentAssertion = AnnotationProperty.Iri == Vocab.OWLAnnotationProperty.RDFSComment;
			IsLabelAssertion = AnnotationProperty.Iri == Vocab.OWLAnnotationProperty.RDFSLabel;
		}

		public IOWLAnnotationSubject AnnotationSubject { get; }

		public IOWLAnnotationProperty AnnotationProperty { get; }

		public IOWLAnnotationValue AnnotationValue { get; }

		public bool IsCommentAssertion { get; }

		public bool IsLabelAssertion { get; }

		/// <summary>
		/// Prints the type name, then the subject, property and value through their own ToString;
		/// the axiom's annotations are left out.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} {1} {2} {3}",
				nameof(OWLAnnotationAssertionAxiom),
				AnnotationSubject,
				AnnotationProperty,
				AnnotationValue
			);
		}
	}
}
