/*
 * Wraps an annotation whose literal holds a boolean, parsing the text once in Create and keeping
 * both the raw literal and the resulting bool. The constructor is private, so Create is the only
 * way to build one. Text that is not a boolean stops construction with an exception.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using System;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public class BoolAnnotation : ParsedTypedLiteralAnnotation<bool>, Interfaces.IBoolAnnotation
{
    private BoolAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, bool parsedLiteralValue) : base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
    {
    }

    public static BoolAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
    {
        // bool.TryParse ignores case and surrounding white space, so "true" or " False " parse.
        // Text such as "1" or "yes" fails and raises InvalidCastException.
        if (!bool.TryParse(literalValue.Value, out bool parsedLiteralValue))
            throw new InvalidCastException($"Could not cast the given literalValue value \"{literalValue.Value}\" to a bool.");

        return new BoolAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue);
    }

    public override void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
