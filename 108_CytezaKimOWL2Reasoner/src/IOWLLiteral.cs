/*
 * A literal holds a string value, a language tag and a datatype, and can serve as an annotation
 * value or an assertion object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLLiteral : IOWLAnnotationValue, IOWLPropertyAssertionObject
    {
        string Value { get; }
        string LanguageTag { get; }
        IOWLDatatype Datatype { get; }
    }
}
