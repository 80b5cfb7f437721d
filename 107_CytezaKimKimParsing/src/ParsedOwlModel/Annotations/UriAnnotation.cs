/*
 * Wraps an OWL annotation whose literal is an absolute URI. The literal is parsed into a
 * System.Uri once, at creation, and stored next to the original literal. Only Create can build an
 * instance, so an unparseable value never exists in an object. Accept passes the instance to the
 * visitor's IUriAnnotation handler.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

using System;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations
{
	public class UriAnnotation : ParsedTypedLiteralAnnotation<Uri>, IUriAnnotation
	{
		private UriAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, Uri parsedLiteralValue)
			: base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
		{
		}

		public static UriAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
		{
			// UriKind.Absolute rejects relative references such as "docs/page", so only text with
			// a scheme passes. Anything else throws InvalidCastException.
			if (!Uri.TryCreate(literalValue.Value, UriKind.Absolute, out Uri parsedValue))
				throw new InvalidCastException($"Could not cast the given literal value \"{literalValue.Value}\" to a Uri.");

			return new UriAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedValue);
		}

		public override void Accept(IParsedAnnotationVisitor visitor)
		{
			// The interface cast selects the IUriAnnotation overload of Visit at compile time.
			visitor.Visit((IUriAnnotation)this);
		}
	}
}
