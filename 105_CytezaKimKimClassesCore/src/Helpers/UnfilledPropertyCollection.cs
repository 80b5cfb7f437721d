/*
 * Defers object-valued property assignments until both the owner instance and the value instance
 * exist. Pending entries are grouped by the value's IRI; each holds the C# property, the owner's
 * IRI and, once attached, the owner object. Each provide call attaches the new instance as owner
 * where its IRI matches, then writes values into every entry whose owner is known. Values with
 * entries still waiting are cached and retried on later provide calls.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Rfc3987;
using System.Linq;
using System.Reflection;

namespace Cyteza.Kim.KimClassesCore.Helpers;

public class UnfilledPropertyCollection
{
    /// <summary>
    /// A key is removed only when its last entry has been filled, so this stays true until every
    /// pending list is empty.
    /// </summary>
    public bool ContainsUnfilledProperties => allIrisWithUnfilledProperties.Any();

    /// <summary>
    /// Example: AddUnfilledProperty(B, P, A) stores (P, A, no owner) under B. Providing b for B
    /// sets nothing, because no owner is known yet, and caches b. Providing a for A attaches a as
    /// owner of that entry; the retry of cached b then sets P on a to b and removes B from both
    /// dictionaries.
    /// </summary>
    public void ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance<TClassInstanceType>(Iri iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, TClassInstanceType classInstanceToBeSetAsValueOfAnUnfilledProperty) where TClassInstanceType : class
    {
        foreach(var unfilledPropertyForIri in allIrisWithUnfilledProperties)
        {
            foreach(var unfilledProperty in unfilledPropertyForIri.Value.Where(unfilledProperty => unfilledProperty.ClassInstanceForWhichToSetTheProperty == null && unfilledProperty.IriOfClassInstanceForWhichToSetTheProperty == iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty))
            {
                unfilledProperty.ClassInstanceForWhichToSetTheProperty = classInstanceToBeSetAsValueOfAnUnfilledProperty;
            }            
        }

        FillUnfilledPropertiesWhoseOwnerIsKnown(iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, classInstanceToBeSetAsValueOfAnUnfilledProperty);

        // ToList snapshots the cache because the fill step adds to it and removes from it inside
        // this loop.
        foreach (var classInstanceProvidedBeforeItsOwner in classInstancesProvidedBeforeTheirOwners.Where(provided => provided.Key != iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty).ToList())
        {
            FillUnfilledPropertiesWhoseOwnerIsKnown(classInstanceProvidedBeforeItsOwner.Key, classInstanceProvidedBeforeItsOwner.Value);
        }
    }

    private void FillUnfilledPropertiesWhoseOwnerIsKnown(Iri iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, object classInstanceToBeSetAsValueOfAnUnfilledProperty)
    {
        // When nothing waits under this IRI, nothing is set and nothing is cached, so an instance
        // provided before any property refers to it is not remembered.
        if(allIrisWithUnfilledProperties.TryGetValue(iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, out var propertiesForIri))
        {
            foreach(var unfilledProperty in propertiesForIri.Where(unfilledProperty => unfilledProperty.ClassInstanceForWhichToSetTheProperty != null))
            {
                // Collection values are appended through an Add method found by reflection, so the
                // owner must already hold a non-null collection. If no Add method is found,
                // nothing is added, but the entry is still removed below.
                if (unfilledProperty.UnfilledPropertyInfo.IsCollection())
                {
                    var collection = unfilledProperty.UnfilledPropertyInfo.GetValue(unfilledProperty.ClassInstanceForWhichToSetTheProperty);
                    collection.GetType().GetMethod("Add")?.Invoke(collection, [classInstanceToBeSetAsValueOfAnUnfilledProperty.Required()]);                    
                }
                else
                {                    
                    unfilledProperty.UnfilledPropertyInfo.SetValue(unfilledProperty.ClassInstanceForWhichToSetTheProperty, classInstanceToBeSetAsValueOfAnUnfilledProperty);
                }
            }
            // Entries without an owner stay pending. If any remain, the value is cached for later
            // provide calls; otherwise its list and cache entry are dropped.
            propertiesForIri.RemoveAll(unfilledProperty => unfilledProperty.ClassInstanceForWhichToSetTheProperty != null);
            if (propertiesForIri.Count == 0)
            {
                allIrisWithUnfilledProperties.Remove(iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty);
                classInstancesProvidedBeforeTheirOwners.Remove(iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty);
            }
            else
            {
                classInstancesProvidedBeforeTheirOwners[iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty] = classInstanceToBeSetAsValueOfAnUnfilledProperty;
            }
        }
    }

    public void AddUnfilledProperty(Iri iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, PropertyInfo cSharpPropertyInfoOfUnfilledProperty, Iri iriOfClassInstanceToWhichTheUnfilledPropertyBelongs)
    {
        var unfilledPropertyForClassInstance = new UnfilledPropertyForClassInstance(cSharpPropertyInfoOfUnfilledProperty, iriOfClassInstanceToWhichTheUnfilledPropertyBelongs);
        AddUnfilledProperty(iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, unfilledPropertyForClassInstance);
    }

    /// <summary>
    /// The given instance becomes the owner object, so this entry is filled as soon as a value is
    /// provided for the first IRI.
    /// </summary>
    public void AddUnfilledProperty<TClassInstanceType>(Iri iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, PropertyInfo cSharpPropertyInfoOfUnfilledProperty, Iri iriOfClassInstanceToWhichTheUnfilledPropertyBelongs, TClassInstanceType classInstanceToBeSetAsValueOfAnUnfilledProperty) where TClassInstanceType : class
    {
        var unfilledPropertyForClassInstance = new UnfilledPropertyForClassInstance(cSharpPropertyInfoOfUnfilledProperty, iriOfClassInstanceToWhichTheUnfilledPropertyBelongs)
        {
            ClassInstanceForWhichToSetTheProperty = classInstanceToBeSetAsValueOfAnUnfilledProperty,
        };
        AddUnfilledProperty(iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, unfilledPropertyForClassInstance);
    }

    private void AddUnfilledProperty(Iri iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty, UnfilledPropertyForClassInstance unfilledPropertyForClassInstance)
    {
        if (!allIrisWithUnfilledProperties.ContainsKey(iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty))
        {
            allIrisWithUnfilledProperties[iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty] = [];
        }

        // An entry with the same PropertyInfo and owner IRI under this value IRI counts as a
        // duplicate and is ignored, even if the new entry carries an owner object and the stored
        // one does not.
        if (!allIrisWithUnfilledProperties[iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty].Exists(propertyForClassInstance => propertyForClassInstance.UnfilledPropertyInfo == unfilledPropertyForClassInstance.UnfilledPropertyInfo && propertyForClassInstance.IriOfClassInstanceForWhichToSetTheProperty == unfilledPropertyForClassInstance.IriOfClassInstanceForWhichToSetTheProperty))
        {
            allIrisWithUnfilledProperties[iriOfClassInstanceToBeSetAsValueOfAnUnfilledProperty].Add(unfilledPropertyForClassInstance);
        }
    }

    private record UnfilledPropertyForClassInstance(PropertyInfo UnfilledPropertyInfo, Iri IriOfClassInstanceForWhichToSetTheProperty)
    {
        public object ClassInstanceForWhichToSetTheProperty { get; set; } = null!;
    }

    private readonly Dictionary<Iri, List<UnfilledPropertyForClassInstance>> allIrisWithUnfilledProperties = [];

    /// <summary>
    /// Value instances, keyed by IRI, whose pending entries could not all be filled yet.
    /// </summary>
    private readonly Dictionary<Iri, object> classInstancesProvidedBeforeTheirOwners = [];
}
