/*
 * Wraps an annotation whose literal holds a single-precision number: Create parses the text, and
 * the base class keeps the result beside the raw literal. It mirrors the double annotation, with
 * the same parse rules and the same InvalidCastException when the text is not a number.
 */
using System;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using System.Globalization;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public class FloatAnnotation : ParsedTypedLiteralAnnotation<float>, Interfaces.IFloatAnnotation
{
    private FloatAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, float parsedLiteralValue) : base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
    {
    }

    public static FloatAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
    {
        // With the invariant culture, a period is the decimal point and a comma only a group
        // separator, so "1,234.5" gives 1234.5. The result is rounded to the nearest float, so
        // long decimal fractions lose digits.
        if (!float.TryParse(literalValue.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var parsedLiteralValue))
            throw new InvalidCastException($"Could not cast the given literal value \"{literalValue.Value}\" to a float.");

        return new FloatAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue);
    }

    public override void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
