/*
 * An empty IThing implementation that carries only its class-level IRI annotation.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace Cyteza.Kim.Kim.Predefined.Owl;

[Iri("http://www.w3.org/2002/07/owl#Thing")]
public class Thing : IThing
{
}
