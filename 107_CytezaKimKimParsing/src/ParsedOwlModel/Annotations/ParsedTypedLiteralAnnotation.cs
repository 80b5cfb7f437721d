/*
 * Generic base that adds a parsed value of type TType to the raw literal data kept by
 * ParsedLiteralAnnotation. The typed annotation classes pass their parsed result through its
 * constructor, which puts the literal first when calling the base.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public abstract class ParsedTypedLiteralAnnotation<TType> : ParsedLiteralAnnotation, IParsedLiteralAnnotation<TType>
{
    protected ParsedTypedLiteralAnnotation(
        Iri subjectIri,
        IOWLAnnotationSubject subject,
        IOWLAnnotationProperty property,
        IOWLAnnotationValue value,
        IOWLLiteral literalValue,
        TType parsedLiteralValue) : base(literalValue, subjectIri, subject, property, value)
    {
        ParsedLiteralValue = parsedLiteralValue;
    }

    public TType ParsedLiteralValue { get; }
}
