using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.InformationExtractors.OntologyInformation;

/// <summary>
/// Answers questions about the individuals of an ontology: the classes an individual belongs to and the individuals of a class.
/// </summary>
public class OntologyReasoningHelper
{
    public OntologyReasoningHelper(ImmutableOntology ontology, BasicKimLibReasoner reasoner)
    {
        Ontology = ontology ?? throw new ArgumentNullException(nameof(ontology));
        Reasoner = reasoner ?? throw new ArgumentNullException(nameof(reasoner));
    }

    public ImmutableOntology Ontology { get; }

    public BasicKimLibReasoner Reasoner { get; }

    /// <summary>Every class the individual belongs to, its asserted classes and their super classes.</summary>
    public IEnumerable<IOWLClass> GetTypes(IOWLNamedIndividual individual) => Reasoner.GetTypesForNamedIndividual(individual, false);

    /// <summary>The individuals of the class (and of its sub classes); none when the ontology does not know the class.</summary>
    public IEnumerable<IOWLNamedIndividual> GetIndividuals(Iri classIri) =>
        Ontology.GetClassInSignature(classIri) is { } owlClass
            ? Reasoner.GetInstances(owlClass, false)
            : Enumerable.Empty<IOWLNamedIndividual>();
}
