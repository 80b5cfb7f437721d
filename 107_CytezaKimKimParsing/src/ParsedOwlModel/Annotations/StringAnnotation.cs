/*
 * Wraps an annotation whose literal is a plain string, using the literal text itself as the parsed
 * value. Unlike the numeric annotations, Create does no parsing and never rejects the content.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public class StringAnnotation : ParsedTypedLiteralAnnotation<string>, Interfaces.IStringAnnotation
{
    private StringAnnotation(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue, string parsedLiteralValue) : base(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue)
    {
    }

    public static StringAnnotation Create(Iri subjectIri, IOWLAnnotationSubject annotationSubject, IOWLAnnotationProperty annotationProperty, IOWLAnnotationValue annotationValue, IOWLLiteral literalValue)
    {
        // ParsedLiteralValue is the text read from LiteralValue.Value at creation, with no
        // trimming or unescaping.
        return new StringAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, literalValue.Value);
    }

    public override void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
