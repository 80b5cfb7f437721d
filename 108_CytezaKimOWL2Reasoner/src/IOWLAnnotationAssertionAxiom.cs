/*
 * An annotation assertion axiom links a subject to a value through an annotation property. Two
 * flags tell whether that property is the label property or the comment property.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLAnnotationAssertionAxiom : IOWLAnnotationAxiom, IOWLAnnotationObject, IHasAnnotationValue
    {
        IOWLAnnotationSubject AnnotationSubject { get; }
        IOWLAnnotationProperty AnnotationProperty { get; }
        IOWLAnnotationValue AnnotationValue { get; }

        bool IsLabelAssertion { get; }
        bool IsCommentAssertion { get; }
    }
}
