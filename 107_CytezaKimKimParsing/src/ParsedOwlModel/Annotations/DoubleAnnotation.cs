/*
 * Wraps an annotation whose literal holds a double-precision number, parsing the text in Create
 * with culture-independent rules. Both the raw literal and the parsed value are kept. Text that
 * does not parse raises InvalidCastException, so no instance holds an unparsed value.
 */
using System;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using System.Globalization;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public class DoubleAnnotation : ParsedTypedLiteralAnnotation<double>, Interfaces.IDoubleAnnotation
{
    private DoubleAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, double parsedLiteralValue) : base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
    {
    }

    public static DoubleAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
    {
        // Float allows a sign, a decimal point, an exponent and surrounding white space, and
        // AllowThousands adds the invariant comma group separator. So "1,234.5" gives 1234.5 and
        // "2.5e3" gives 2500, whatever the machine's culture.
        if (!double.TryParse(literalValue.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var parsedLiteralValue))
            throw new InvalidCastException($"Could not cast the given literal value \"{literalValue.Value}\" to a double.");

        return new DoubleAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue);
    }

    public override void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
