/*
 * Precomputes, for each class that owns at least one superclass relation, the full set of its
 * direct and indirect superclasses, so a hierarchy query becomes a dictionary lookup plus a set
 * lookup. The constructor groups the relations by owning class IRI, then closes each set
 * transitively by following the other entries of the same dictionary.
 */
using System;
using System.Linq;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;

/// <summary>
/// Given a collection of already detected SuperClass relations we can build structures (lists / dictionaries)
/// that make it much easier to find out all "hierarchy" predecessors (direct superClass and those 
/// for that superclass).
/// </summary>
public class SuperClassReasoner
{
    public SuperClassReasoner(System.Collections.Generic.IEnumerable<SuperClass> detectedSuperClassRelations)
    {
        // This is only a null check: the parameter is reassigned, not stored.
        detectedSuperClassRelations = detectedSuperClassRelations ?? throw new ArgumentNullException(nameof(detectedSuperClassRelations));
        subclassToSuperclass = CreateSuperClassRetrievalStructure(detectedSuperClassRelations);
    }

    public bool IsSubclassHierarchyRelation(Iri subClassIri, Iri superClassIri)
    {
        // A class with no recorded superclass has no key, so it is reported as having none. A
        // class counts as its own superclass only when a cycle leads back to it.
        return subclassToSuperclass.ContainsKey(subClassIri)
               && subclassToSuperclass[subClassIri].Contains(superClassIri);
    }


    private static System.Collections.Generic.IDictionary<Iri, System.Collections.Generic.HashSet<Iri>>
        CreateSuperClassRetrievalStructure(System.Collections.Generic.IEnumerable<SuperClass> superClassRelations)
    {
        var result = new System.Collections.Generic.Dictionary<Iri, System.Collections.Generic.HashSet<Iri>>();
        foreach (SuperClass relation in superClassRelations)
        {
            if (!result.ContainsKey(relation.OwnerKimType.IRI))
            {
                result[relation.OwnerKimType.IRI] = new System.Collections.Generic.HashSet<Iri>();
            }

            result[relation.OwnerKimType.IRI].Add(relation.SuperType.IRI);
        }

        foreach (Iri classToTreat in result.Keys)
        {
            // The set is copied with ToList because AddRecursive adds to this same set while
            // walking the list. Example: A→B and B→C give A {B, C}.
            AddRecursive(classToTreat, result[classToTreat].ToList(), result);
        }

        return result;
    }

    private static void AddRecursive(Iri subclass, System.Collections.Generic.ICollection<Iri> superClasses,
        System.Collections.Generic.IDictionary<Iri, System.Collections.Generic.HashSet<Iri>> dict)
    {
        foreach (Iri superclassList in superClasses)
        {
            var otherSuperClassEntries = dict.TryGetValue(superclassList, out var otherSuperClasses)
                ? otherSuperClasses
                : new System.Collections.Generic.HashSet<Iri>();
            var newlyAdded = new System.Collections.Generic.List<Iri>();
            foreach (Iri currentOtherSuperClass in otherSuperClassEntries)
            {
                // Add returns false for entries already present, so only new superclasses are
                // followed further, which also ends the walk on cycles.
                if (dict[subclass].Add(currentOtherSuperClass))
                {
                    newlyAdded.Add(currentOtherSuperClass);
                }
            }

            AddRecursive(subclass, newlyAdded, dict);
        }
    }

    private readonly System.Collections.Generic.IDictionary<Iri, System.Collections.Generic.HashSet<Iri>> subclassToSuperclass;
}
