/*
 * Decides which kind of parsed class an OWL class becomes. The Kim classes that hold templates
 * (KimParser.EntitiesWithTemplates) are template containers; a class below a container is a
 * template instance, or a template category when it is (or is restricted to) the class that
 * KimParser.CategoryIndicatingProperties names for its container; any other class is a plain Kim
 * class.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;

internal static class ParsedClassTypeHelper
{
    public static ParsedClass.ParsedClassType DetermineParsedClassType(
        this IOWLClass owlClass,
        BasicKimLibReasoner basicKimLibReasoner,
        ImmutableOntology ontology,
        ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>>? quantifiedRestrictions = null)
    {
        if (KimParser.EntitiesWithTemplates.Contains(owlClass.Iri))
            return ParsedClass.ParsedClassType.ParsedTemplateContainer;

        var superClassIris = basicKimLibReasoner.GetSuperClasses(owlClass, false).Select(c => c.Iri).ToList();
        if (!KimParser.EntitiesWithTemplates.Any(superClassIris.Contains))
            return ParsedClass.ParsedClassType.ParsedKimClass;

        var container = KimParser.EntitiesWithTemplates.First(superClassIris.Contains);

        if (KimParser.CategoryIndicatingProperties.TryGetValue(container, out var categoryIri)
            && IsCategory(owlClass, superClassIris, categoryIri, quantifiedRestrictions ?? RestrictionsOf(owlClass, ontology)))
            return ParsedClass.ParsedClassType.ParsedTemplateCategory;

        return ParsedClass.ParsedClassType.ParsedTemplateInstance;
    }

    private static bool IsCategory(
        IOWLClass owlClass,
        ICollection<Iri> superClassIris,
        Iri categoryIri,
        IEnumerable<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions) =>
        owlClass.Iri == categoryIri
        || superClassIris.Contains(categoryIri)
        || quantifiedRestrictions.Any(restriction => restriction.Filler is IOWLClass filler && filler.Iri == categoryIri);

    private static IEnumerable<IOWLQuantifiedRestriction<IOWLPropertyRange>> RestrictionsOf(IOWLClass owlClass, ImmutableOntology ontology) =>
        ontology.SubClassAxiomsForSubClass(owlClass)
            .Select(axiom => axiom.SuperClass)
            .SelectMany(superClass => superClass is IOWLObjectIntersectionOf intersection ? intersection.Operands : new[] { superClass })
            .OfType<IOWLQuantifiedRestriction<IOWLPropertyRange>>();
}
