using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

/// <summary>
/// An annotation with a string value specified in another language
/// </summary>
public class TaggedStringAnnotation : ParsedLiteralAnnotation, ITaggedStringAnnotation
{
    private TaggedStringAnnotation(
        Iri subjectIri, 
        IOWLAnnotationSubject annotationSubject, 
        IOWLAnnotationProperty annotationProperty, 
        IOWLAnnotationValue annotationValue, 
        IOWLLiteral literalValue,
        ILanguageTaggedString parsedLiteralValue) : base(literalValue, subjectIri, annotationSubject, annotationProperty, annotationValue)
    {
        ParsedLiteralValue = parsedLiteralValue;
    }

    /// <summary>
    /// The value as a language tagged string.
    /// </summary>
    public ILanguageTaggedString ParsedLiteralValue { get; }

    /// <summary>
    /// Crates a new typed annotation when given an owl subject and some values.
    /// </summary>
    public static TaggedStringAnnotation Create(
        Iri subjectIri, 
        IOWLAnnotationSubject annotationSubject, 
        IOWLAnnotationProperty annotationProperty, 
        IOWLAnnotationValue annotationValue, 
        IOWLLiteral literalValue)
    {
        var parsedLiteralValue = new LanguageTaggedString(literalValue.Value, literalValue.LanguageTag);
        return new TaggedStringAnnotation(subjectIri, annotationSubject, annotationProperty, annotationValue, literalValue, parsedLiteralValue);
    }

    public override void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
