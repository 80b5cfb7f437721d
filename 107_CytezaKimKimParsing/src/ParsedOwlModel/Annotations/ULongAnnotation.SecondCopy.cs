/*
 * Wraps an OWL annotation whose literal holds an unsigned 64-bit integer. The literal text is
 * parsed once, at creation, so the numeric value is stored next to the original literal. The
 * constructor is private, so every instance comes from Create and so holds a value that parsed.
 * Accept passes the instance to the visitor's IULongAnnotation handler.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

using System;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations
{
	public class ULongAnnotation : ParsedTypedLiteralAnnotation<ulong>, IULongAnnotation
	{
		private ULongAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, ulong parsedLiteralValue)
			: base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
		{
		}

		public static ULongAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
		{
			// Negative, fractional or oversized text such as "-1", "1.5" or "18446744073709551616"
			// fails TryParse, and Create throws instead of returning a partial object.
			if (!ulong.TryParse(literalValue.Value, out ulong parsedValue))
				throw new InvalidCastException($"Could not cast the given literal value \"{literalValue.Value}\" to a ulong.");

			return new ULongAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedValue);
		}

		public override void Accept(IParsedAnnotationVisitor visitor)
		{
			// Casting to the interface makes overload resolution pick the Visit overload for
			// IULongAnnotation rather than one for a broader type.
			visitor.Visit((IULongAnnotation)this);
		}
	}
}
