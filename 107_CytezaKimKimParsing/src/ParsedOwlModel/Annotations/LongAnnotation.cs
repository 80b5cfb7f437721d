/*
 * Wraps an annotation whose integer literal fits a signed 64-bit value. The lookup table in
 * ParsedLiteralAnnotation sends the signed integer types, Byte and UInt16 here. Create parses the
 * text once and refuses anything that is not a whole number within range.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using System;
using Cyteza.Kim.KimParsing.Exceptions;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public class LongAnnotation : ParsedTypedLiteralAnnotation<long>, Interfaces.ILongAnnotation
{
    private LongAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, long parsedLiteralValue) : base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
    {
    }

    public static LongAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
    {
        // This overload uses the current culture and integer style, so "-42" parses. Text such as
        // "4.0", or "9223372036854775808" (one past long.MaxValue), fails and raises
        // InvalidCastException.
        if (!long.TryParse(literalValue.Value, out var parsedLiteralValue))
            throw new InvalidCastException($"Could not cast the given literal value \"{literalValue.Value}\" to a long.");

        return new LongAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue);
    }

    public override void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
