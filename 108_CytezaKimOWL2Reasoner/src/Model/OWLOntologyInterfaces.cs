/*
 * The ontology as the reasoner and the parser's callers query it, its identity, and the reasoner
 * services.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLOntologyIdentity : IEquatable<IOWLOntologyIdentity>
    {
        Iri? OntologyIRI { get; }

        Iri? VersionIRI { get; }

        Iri? DefaultDocumentIRI { get; }

        bool IsAnonymous { get; }

        bool IsNamed { get; }

        bool Matches(Iri? iri);

        bool MatchesDocument(Iri? iri);

        bool MatchesOntology(Iri? iri);

        bool MatchesVersion(Iri? iri);
    }

    public interface IOWLObjectPropertyAxiomIndex
    {
        IReadOnlyCollection<IOWLObjectPropertyDomainAxiom> ObjectPropertyDomainAxioms { get; }

        IReadOnlyCollection<IOWLObjectPropertyRangeAxiom> ObjectPropertyRangeAxioms { get; }

        IReadOnlyCollection<IOWLSubObjectPropertyOfAxiom> SubObjectPropertyOfAxioms { get; }

        IEnumerable<IOWLObjectPropertyDomainAxiom> ObjectPropertyDomainAxiomsForProperty(IOWLObjectPropertyExpression objectProperty);

        IEnumerable<IOWLObjectPropertyRangeAxiom> ObjectPropertyRangeAxiomsForProperty(IOWLObjectPropertyExpression objectProperty);

        IEnumerable<IOWLObjectPropertyAssertionAxiom> ObjectPropertyAssertionAxioms(IOWLIndividual individual);

        IEnumerable<IOWLObjectPropertyAssertionAxiom> ObjectPropertyAssertionAxioms(IOWLIndividual individual, IOWLObjectProperty objectProperty);

        IEnumerable<IOWLObjectPropertyAssertionAxiom> ObjectPropertyAssertionAxioms(IOWLIndividual individual, Iri objectPropertyIri);

        IEnumerable<IOWLSubObjectPropertyOfAxiom> SubObjectPropertyAxiomsForSuperProperty(IOWLObjectProperty superProperty);

        IEnumerable<IOWLSubObjectPropertyOfAxiom> SubObjectPropertyAxiomsForSubProperty(IOWLObjectProperty subProperty);
    }

    public interface IOWLOntology : IOWLObject, IHasOntologyIdentity, IHasDataPropertiesInSignature, IHasAnnotationPropertiesInSignature,
        IOWLAssertionAxiomIndex, IOWLClassExpressionAxiomIndex, IOWLObjectPropertyAxiomIndex, IOWLDataPropertyAxiomIndex
    {
    }

    /// <summary>A reasoner over classes, object properties and individuals.</summary>
    public interface IOWLReasoner : IOWLClassReasoner, IOWLObjectPropertyReasoner, IOWLIndividualReasoner
    {
        string ReasonerName { get; }
    }

    public interface IOWLClassReasoner
    {
        IEnumerable<IOWLClass> GetSubClasses(IOWLClassExpression ce, bool direct = false);

        IEnumerable<IOWLClass> GetSuperClasses(IOWLClassExpression ce, bool direct = false);

        IEnumerable<IOWLClass> GetEquivalentClasses(IOWLClassExpression ce);
    }

    public interface IOWLObjectPropertyReasoner
    {
        IEnumerable<IOWLObjectProperty> GetSubObjectProperties(IOWLObjectPropertyExpression pe, bool direct = false);

        IEnumerable<IOWLObjectProperty> GetSuperObjectProperties(IOWLObjectPropertyExpression pe, bool direct = false);
    }

    public interface IOWLIndividualReasoner
    {
        IEnumerable<IOWLNamedIndividual> GetInstances(IOWLClassExpression classExpression, bool direct = false);

        IEnumerable<IOWLClass> GetTypesForNamedIndividual(IOWLNamedIndividual individual, bool direct = false);
    }

    public interface IOWLDatatypeReasoner
    {
        bool IsSubtype(IOWLDatatype subType, IOWLDatatype superType);
    }
}
