/*
 * Wraps an annotation whose literal holds a date and time. Create parses the text and stores the
 * result, normalised to UTC, next to the raw literal. Text that cannot be parsed raises
 * InvalidCastException, so no instance ever exists without a parsed value.
 */
using System;
using Cyteza.Kim.KimParsing.Exceptions;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public class DateTimeAnnotation : ParsedTypedLiteralAnnotation<DateTime>, Interfaces.IDateTimeAnnotation
{
    private DateTimeAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, DateTime parsedLiteralValue) : base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
    {
    }

    public static DateTimeAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
    {
        // The null provider means the current culture's formats are used. AssumeUniversal reads
        // text without an offset as UTC and hands the result back in local time.
        if (!DateTime.TryParse(literalValue.Value, null, System.Globalization.DateTimeStyles.AssumeUniversal, out var parsedLiteralValue))
            throw new InvalidCastException($"Could not cast the given literal value \"{literalValue.Value}\" to a dateTime.");
        // Converting back puts every stored value in UTC. Text ending in 10:00:00+02:00 is stored
        // as 08:00 UTC, and text with no offset keeps its clock time.
        parsedLiteralValue = parsedLiteralValue.ToUniversalTime();
        return new DateTimeAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue);
    }

    public override void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
