/*
 * An annotation pairs an annotation property with its value, and is itself an OWL object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLAnnotation : IOWLObject
    {
        IOWLAnnotationProperty AnnotationProperty { get; }
        IOWLAnnotationValue AnnotationValue { get; }
    }
}
