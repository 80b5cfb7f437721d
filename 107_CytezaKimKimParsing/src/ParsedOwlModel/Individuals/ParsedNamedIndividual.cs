/*
 * A named individual of the ontology as the parser hands it on: its annotations, the literal and
 * individual values its property assertions give it, and the parsed classes it is an instance of.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Values;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Individuals;

public class ParsedNamedIndividual : IOWLNamedIndividualParseResult
{
    private readonly List<ParsedClass> parsedClasses = new();

    private ParsedNamedIndividual(
        IOWLNamedIndividual individual,
        ICollection<IParsedAnnotation> annotations,
        IReadOnlyDictionary<IOWLDataProperty, List<IParsedLiteral>> dataValues,
        IReadOnlyDictionary<IOWLObjectProperty, List<IParsedNamedIndividual>> objectValues)
    {
        Individual = individual;
        AllParsedAnnotations = annotations;
        DataValues = dataValues;
        ObjectValues = objectValues;
    }

    public Iri Iri => Individual.Iri;

    public IOWLNamedIndividual Individual { get; }

    public ICollection<IParsedAnnotation> AllParsedAnnotations { get; }

    public IReadOnlyCollection<ParsedClass> ParsedClasses => parsedClasses;

    public IReadOnlyDictionary<IOWLDataProperty, List<IParsedLiteral>> DataValues { get; }

    public IReadOnlyDictionary<IOWLObjectProperty, List<IParsedNamedIndividual>> ObjectValues { get; }

    public void Add(ParsedClass parsedClass)
    {
        if (!parsedClasses.Contains(parsedClass))
            parsedClasses.Add(parsedClass);
    }

    /// <summary>Reads the individual's data and object property assertions from the ontology.</summary>
    public static IOWLNamedIndividualParseResult From(
        IOWLNamedIndividual individual,
        ICollection<IParsedAnnotation> annotations,
        ImmutableOntology ontology)
    {
        var dataValues = ontology.DataPropertyAssertionAxioms(individual)
            .Where(axiom => axiom.Property is IOWLDataProperty)
            .GroupBy(axiom => (IOWLDataProperty)axiom.Property)
            .ToDictionary(group => group.Key, group => group.Select(axiom => LiteralValueConstraint.From(axiom.Object)).ToList());

        var objectValues = ontology.ObjectPropertyAssertionAxioms(individual)
            .Where(axiom => axiom.Property is IOWLObjectProperty && axiom.Object is IOWLNamedIndividual)
            .GroupBy(axiom => (IOWLObjectProperty)axiom.Property)
            .ToDictionary(group => group.Key,
                group => group.Select(axiom => (IParsedNamedIndividual)IndividualAsIri.Create((IOWLNamedIndividual)axiom.Object)).ToList());

        return new ParsedNamedIndividual(individual, annotations, dataValues, objectValues);
    }

    public override string ToString() => Iri.ToString();
}
