/*
 * Holds an annotation assertion exactly as read, with its value left unparsed, together with the
 * IRI of the subject it was found on. The constructor is private, so From is the only way to build
 * one; it copies the axiom's subject, property and value.
 */
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public class ParsedAnnotation : IParsedAnnotation
{
    private ParsedAnnotation(Iri subjectIri, IOWLAnnotationSubject subject, IOWLAnnotationProperty property, IOWLAnnotationValue value)
    {
        SubjectIri = subjectIri;
        Subject = subject;
        Property = property;
        Value = value;
    }

    public Iri SubjectIri { get; }
    public IOWLAnnotationSubject Subject { get; }
    public IOWLAnnotationProperty Property { get; }
    public IOWLAnnotationValue Value { get; }

    /// <summary>
    /// Initializes a new instance of an annotation.
    /// </summary>
    public static IParsedAnnotation From(Iri subjectIri,
                                         IOWLAnnotationAssertionAxiom owlAnnotationAssertionAxiom)
    {
        // Nothing is checked here, so any kind of annotation value, literal or not, is stored as
        // it is.
        return new ParsedAnnotation(
            subjectIri,
            owlAnnotationAssertionAxiom.AnnotationSubject,
            owlAnnotationAssertionAxiom.AnnotationProperty,
            owlAnnotationAssertionAxiom.AnnotationValue);
    }

    public void Accept(IParsedAnnotationVisitor visitor)
    {
        visitor.Visit(this);
    }
}
