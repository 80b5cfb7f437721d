/*
 * Holds one parsed OWL class: its class expression, asserted superclasses, raw restrictions,
 * individuals and annotations, plus object and data property restrictions derived from the raw
 * restrictions at construction. Parsed super and sub class links start empty and are wired in
 * later through AddParsedSuperClass and AddParsedSubClass, so every inherited query depends on
 * them being filled first. Inherited restrictions for one property are found by recursing through
 * direct parents, joining their results with the class's own restriction, and memoising non-null
 * parent results. Annotation queries filter the stored collections by subject and annotation
 * property IRI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract
{
    /// <summary>
    /// Abstract base for parsed classes. AllRestrictionsFor only descends into parents that are
    /// themselves OwlClassParseResult instances, so any other IParsedClassResult added as a
    /// superclass still appears in ParsedSuperClasses but is skipped when restrictions for one
    /// property are merged.
    /// </summary>
    public abstract class OwlClassParseResult : IParsedClassResult
    {
        #region Private fields
        
        /// <summary>
        /// Direct parsed parents. The list is empty after construction and only grows through
        /// AddParsedSuperClass. ParsedSuperClasses and both AllRestrictionsFor overloads walk
        /// upward through this list.
        /// </summary>
        private readonly ICollection<IParsedClassResult> parsedSuperClasses;
        /// <summary>
        /// Direct parsed children. The list only grows through AddParsedSubClass, and
        /// GetIndividuals(false) walks downward through it.
        /// </summary>
        private readonly ICollection<IParsedClassResult> parsedSubClasses;
        /// <summary>
        /// Restrictions declared on this class itself, built once in the constructor. They never
        /// contain inherited restrictions, which are merged on demand instead.
        /// </summary>
        private readonly ICollection<ObjectProperty> parsedObjectRestrictions;
        private readonly ICollection<DataProperty> parsedDataRestrictions;
        private readonly ICollection<IParsedAnnotation> parsedAnnotationsForClass;
        private readonly ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties;
        private readonly ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties;
        private readonly ImmutableOntology immutableOntology;
        private readonly BasicKimLibReasoner basicKimLibReasoner;
        
        /// <summary>
        /// Memo of merged data property restrictions, kept per direct parent class. An entry is
        /// added only after a lookup with the same filter found no match, so repeated lookups for
        /// one property reuse a single entry. Null results are not stored, so a parent with nothing
        /// for a property is searched again on every call.
        /// </summary>
        private readonly IDictionary<IOWLClass, List<DataProperty>> rawDataPropertyRestrictions = new Dictionary<IOWLClass, List<DataProperty>>();
        /// <summary>
        /// Same memo for object property restrictions. It lives on the child, so each child class
        /// keeps its own copy of its parents' merged results.
        /// </summary>
        private readonly IDictionary<IOWLClass, List<ObjectProperty>> rawObjectPropertyRestrictions = new Dictionary<IOWLClass, List<ObjectProperty>>();
        
        #endregion

        protected OwlClassParseResult(IOWLClass owlClass, 
                                    ICollection<IOWLClass> superClasses, 
                                    ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions, 
                                    ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions, 
                                    ICollection<IOWLNamedIndividualParseResult>? individuals, 
                                    ICollection<IParsedAnnotation> parsedAnnotationsForClass,
                                    ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties,
                                    ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties,
                                    ImmutableOntology immutableOntology,
                                    BasicKimLibReasoner basicKimLibReasoner)
        {
            // The ontology, reasoner, class and empty link lists are assigned before the From
            // calls below, which receive this partly built instance. Keeping this order means
            // those fields are already set when the instance is handed over.
            this.immutableOntology = immutableOntology;
            this.basicKimLibReasoner = basicKimLibReasoner;
            this.OWLClass = owlClass;
            
            this.parsedSuperClasses = new List<IParsedClassResult>();
            this.parsedSubClasses = new List<IParsedClassResult>();
                        
            this.SuperClasses = superClasses;
            this.QuantifiedRestrictions = quantifiedRestrictions;
            this.HasValueRestrictions = hasValueRestrictions;
            // Both restriction sets are derived from the same two raw restriction collections.
            // ObjectProperty.From also receives the logical combination built from this class
            // expression.
            this.parsedObjectRestrictions = ObjectProperty.From(this, quantifiedRestrictions, hasValueRestrictions, this.immutableOntology, this.basicKimLibReasoner, LogicalCombinationOfUtil.FromClassExpression(owlClass));
            this.parsedDataRestrictions = DataProperty.From(this, quantifiedRestrictions, hasValueRestrictions, this.immutableOntology, this.basicKimLibReasoner);
            // This may be null, since the parameter allows it. GetIndividuals(true) returns it
            // unchanged.
            this.Individuals = individuals;
            this.parsedAnnotationsForClass = parsedAnnotationsForClass;
            this.parsedAnnotationsForDataProperties = parsedAnnotationsForDataProperties;
            this.parsedAnnotationsForObjectProperties = parsedAnnotationsForObjectProperties;
        }
        
        /// <summary>
        /// Recomputed from the IRI on every access rather than stored.
        /// </summary>
        public string ClassName => NamingExtractor.ExtractNameFromIri(ClassIri);
        public Iri ClassIri => OWLClass.Iri;
        
        public IOWLClass OWLClass { get; }
        
        public ICollection<IOWLClass> SuperClasses { get; }
        
        public ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> QuantifiedRestrictions { get; }

        public ICollection<IOWLHasValueRestriction<IOWLObject>> HasValueRestrictions { get; }

        public ICollection<IOWLNamedIndividualParseResult> Individuals { get; }
        
        /// <summary>
        /// Builds a new list on every access, ordered as class annotations, then data property
        /// annotations, then object property annotations. Changing the list does not affect the
        /// stored collections.
        /// </summary>
        public ICollection<IParsedAnnotation> AllParsedAnnotations => parsedAnnotationsForClass.Concat(parsedAnnotationsForDataProperties).Concat(parsedAnnotationsForObjectProperties).ToList();
        
        public IReadOnlyCollection<IParsedAnnotation> AnnotationsForClass()
        {
            // Returns a copy, so callers cannot alter the stored class annotations through it.
            return parsedAnnotationsForClass.ToList();
        }
        
        public IReadOnlyCollection<IParsedAnnotation> AnnotationsForClass(Iri annotationPropertyIri)
        {
            // Keeps only the class annotations whose annotation property IRI equals the given one.
            // The result is an empty list when none match.
            return parsedAnnotationsForClass.Where(parsedAnnotation => parsedAnnotation.Property.Iri == annotationPropertyIri).ToList();
        }

        public IReadOnlyCollection<IParsedAnnotation> AnnotationsForObjectProperty(IOWLObjectProperty owlObjectProperty)
        {
            // Selects annotations whose subject IRI is the given object property. The data
            // property variants below work the same way over their own collection.
            return parsedAnnotationsForObjectProperties.Where(parsedAnnotation => parsedAnnotation.SubjectIri == owlObjectProperty.Iri).ToList();
        }

        public IReadOnlyCollection<IParsedAnnotation> AnnotationsForObjectProperty(IOWLObjectProperty owlObjectProperty, Iri annotationPropertyIri)
        {
            // Both the subject IRI and the annotation property IRI must match.
            return parsedAnnotationsForObjectProperties.Where(parsedAnnotation => parsedAnnotation.SubjectIri == owlObjectProperty.Iri && parsedAnnotation.Property.Iri == annotationPropertyIri).ToList();
        }
        
        public IReadOnlyCollection<IParsedAnnotation> AnnotationsForDataProperty(IOWLDataProperty owlDataProperty)
        {
            return parsedAnnotationsForDataProperties.Where(parsedAnnotation => parsedAnnotation.SubjectIri == owlDataProperty.Iri).ToList();
        }

        public IReadOnlyCollection<IParsedAnnotation> AnnotationsForDataProperty(IOWLDataProperty owlDataProperty, Iri annotationPropertyIri)
        {
            return parsedAnnotationsForDataProperties.Where(parsedAnnotation => parsedAnnotation.SubjectIri == owlDataProperty.Iri && parsedAnnotation.Property.Iri == annotationPropertyIri).ToList();
        }
        
        public ICollection<IOWLNamedIndividualParseResult> GetIndividuals(bool searchDirectDeclarations = true)
        {
            // With true, only this class's own individuals are returned, as the stored collection
            // itself. With false, subclasses are searched recursively first and this class's own
            // individuals are appended last. For example, if A owns a1 and its subclass B owns b1,
            // A.GetIndividuals(false) yields b1 then a1. No deduplication is done, so an
            // individual reached through two subclass paths appears twice.
            return searchDirectDeclarations ? Individuals : parsedSubClasses.SelectMany((psc) => psc.GetIndividuals(false)).Concat(Individuals).ToList();
        }
        
        public void AddParsedSuperClass(IParsedClassResult parsedSuperClass)
        {
            // No duplicate check is made here. The matching AddParsedSubClass call on the parent
            // is not made here either, so both sides must be wired by the caller.
            parsedSuperClasses.Add(parsedSuperClass);
        }
        public void AddParsedSubClass(IParsedClassResult parsedSubClass)
        {
            parsedSubClasses.Add(parsedSubClass);
        }
        
        public ICollection<IParsedClassResult> ParsedSuperClasses(bool directProperties = true)
        {
            // Direct mode returns the internal list itself, not a copy. Otherwise each parent's
            // full ancestry is appended after the direct parents, and Distinct drops classes
            // reached by several paths. For A with parents B and C that share parent D, the list
            // [B, C, D, D] becomes [B, C, D].
            return directProperties ? parsedSuperClasses : parsedSuperClasses.Concat(parsedSuperClasses.SelectMany(parsedSuperclass => parsedSuperclass.ParsedSuperClasses(false))).Distinct().ToList();
        }
        
        public ICollection<ObjectProperty> ParsedObjectRestrictions(bool directProperties = false, bool includeSubProperties = false)
        {
            ICollection<ObjectProperty> result;
            if(directProperties)
            {
                // Direct mode copies only the restrictions declared on this class.
                result = parsedObjectRestrictions.ToList();
            }
            else
            {
                // Each own restriction is replaced by its form merged across the ancestry, and
                // restrictions gathered recursively from superclasses are appended. OfType drops
                // the nulls that AllRestrictionsForObjectProperty returns for properties outside
                // the ontology signature. Grouping by property IRI then keeps the first entry of
                // each group. Because own properties come first, their merged version wins over a
                // superclass entry for the same IRI.
                result = 
                    parsedObjectRestrictions.Select(parsedRestriction => {
                        return parsedRestriction.ForPropertyExpression;
                    })
                    .Select(AllRestrictionsForObjectProperty)
                    .Concat(ParsedSuperClasses(true).SelectMany(parsedSuperClass => parsedSuperClass.ParsedObjectRestrictions(false, false)))
                    .OfType<ObjectProperty>()
                    .GroupBy(p => p.ForPropertyExpression.Iri)
                    .Select((g) => g.First()).ToList();
            }

            if (includeSubProperties)
            {
                // Sub-properties of every collected restriction are appended. The same first-wins
                // grouping by IRI keeps an already collected restriction over a sub-property entry
                // with the same IRI.
                result =
                    result.Concat(result.SelectMany(p => p.GetSubProperties(false)))
                        .GroupBy(p => p.ForPropertyExpression.Iri)
                        .Select((g) => g.First()).ToList();
            }
            
            return result;
        }
        
        public ICollection<DataProperty> ParsedDataRestrictions(bool directProperties = false, bool includeSubProperties = false)
        {
            ICollection<DataProperty> result;
            if(directProperties)
            {
                result = parsedDataRestrictions.ToList();
            }
            else
            {
                // Mirrors the object property version: own restrictions are merged across the
                // ancestry, superclass results are appended, nulls are dropped, and the first
                // entry per property IRI wins.
                result =
                    parsedDataRestrictions.Select(parsedRestriction => {
                        return parsedRestriction.ForPropertyExpression;
                    })
                    .Select(AllRestrictionsForDataProperty)
                    .Concat(ParsedSuperClasses(true).SelectMany(parsedSuperClass => parsedSuperClass.ParsedDataRestrictions(false, false)))
                    .OfType<DataProperty>()
                    .GroupBy(p => p.ForPropertyExpression.Iri)
                    .Select((g) => g.First()).ToList();
            }

            if (includeSubProperties)
            {
                result =
                    result.Concat(result.SelectMany(p => p.GetSubProperties(false)))
                        .GroupBy(p => p.ForPropertyExpression.Iri)
                        .Select((g) => g.First()).ToList();
            }
            
            return result;
        }
        
        public ObjectProperty? AllRestrictionsForObjectProperty(IOWLObjectProperty property)
        {
            return AllRestrictionsForObjectProperty(property.Iri);
        }
        
        /// <summary>
        /// Returns object property restrictions for a given property. Null if no such restriction exicts.
        /// </summary>
        /// <param name="objectPropertyIri"></param>
        /// <returns></returns>
        public ObjectProperty? AllRestrictionsForObjectProperty(Iri objectPropertyIri)
        {            
            // A property unknown to the ontology yields null without searching the class
            // hierarchy.
            if (immutableOntology.GetObjectPropertyInSignature(objectPropertyIri) == null)
            {
                return null;
            }

            // Check that all parsed restrictions from our ontology classes (can be for no property)
            // have the required defined property:
            Func<ObjectProperty, bool> filter = (ObjectProperty parsedRestriction) => 
                                                {
                                                    var restrictionProperty = parsedRestriction.ForPropertyExpression;
                                                    return restrictionProperty != null && restrictionProperty.Iri == objectPropertyIri;
                                                };
            
            // The filter's parameter type selects the ObjectProperty overload of
            // AllRestrictionsFor.
            return AllRestrictionsFor(filter);
        }
        
        public DataProperty? AllRestrictionsForDataProperty(IOWLDataProperty property)
        {
            return AllRestrictionsForDataProperty(property.Iri);
        }
        
        public DataProperty? AllRestrictionsForDataProperty(Iri dataPropertyIri)
        {
            // Same signature check as for object properties, made against data properties.
            if (immutableOntology.GetDataPropertyInSignature(dataPropertyIri) is null)
            {
                return null;
            }

            Func<DataProperty, bool> filter = (DataProperty parsedRestriction) => 
                                                {
                                                    var restrictionProperty = parsedRestriction.ForPropertyExpression;
                                                    return restrictionProperty != null && restrictionProperty.Iri == dataPropertyIri;
                                                };
            
            return AllRestrictionsFor(filter);
        }
        
        private ObjectProperty? AllRestrictionsFor(Func<ObjectProperty, bool> filter)
        {
            // Asks each direct parent of this type for its merged restriction, which recurses
            // further up the hierarchy. Parents with nothing matching return null and are dropped
            // by OfType.
            List<ObjectProperty> parentParsedProperties = 
                            ParsedSuperClasses(true)
                            .OfType<OwlClassParseResult>()
                            .Select((parsedParent) => {
                                // Creates an empty memo list for a parent the first time it is
                                // seen.
                                if (!rawObjectPropertyRestrictions.TryGetValue(parsedParent.OWLClass, out List<ObjectProperty>? cachedResults))
                                {
                                    rawObjectPropertyRestrictions.Add(parsedParent.OWLClass, new List<ObjectProperty>());
                                    cachedResults = rawObjectPropertyRestrictions[parsedParent.OWLClass];
                                }
                                
                                // SingleOrDefault would throw on two matches. Entries are only
                                // added when this same lookup found none.
                                ObjectProperty? locallyCachedProperty = cachedResults.Where(filter).SingleOrDefault();
                                if (locallyCachedProperty != null)
                                {
                                    return locallyCachedProperty;
                                }
                                
                                // On a miss, recurse into the parent, which consults its own memo
                                // for its parents.
                                ObjectProperty? cachedProperty = parsedParent.AllRestrictionsFor(filter);
                                if (cachedProperty != null)
                                {
                                    rawObjectPropertyRestrictions[parsedParent.OWLClass].Add(cachedProperty);
                                }
                                return cachedProperty;
                            }).OfType<ObjectProperty>().ToList();

            // The class's own restriction is appended after all parent results, so it is joined
            // last.
            ObjectProperty? localProperty =
                ParsedObjectRestrictions(true, false).FirstOrDefault(filter);
            
            if (localProperty != null)
            {
                parentParsedProperties.Add(localProperty);
            }
            
            // The list is empty when neither this class nor any reached parent restricts the
            // property.
            if (parentParsedProperties.Count == 0)
            {
                // Nothing defined for this class nor its parents ... we are done here
                return null;
            }

            // With parent results r1 and r2 and a local restriction l, the result is
            // (r1.Join(r2)).Join(l). With only l, it is l unchanged.
            ObjectProperty? joinedProperty = JoinAsOne(parentParsedProperties);
            if (joinedProperty == null)
            {
                return null;
            }
            return joinedProperty;
        }

        private ObjectProperty? JoinAsOne(List<ObjectProperty> parentParsedProperties)
        {
            if (parentParsedProperties.Count == 0)
            {
                return null;
            }
            
            ObjectProperty seed = parentParsedProperties.First();
            // The list passed in is consumed: the seed is removed so that Aggregate joins it only
            // with the remaining items. Callers pass a list built just for this call.
            parentParsedProperties.RemoveAt(0);
            
            // Joins left to right, in list order, using ObjectProperty.Join.
            return parentParsedProperties.Aggregate(seed, (a, b) => a.Join(b));
        }
                
        /// <summary>
        /// Data property counterpart of the object overload above, with the same memo use and join
        /// order. Its recursive call resolves to this overload through the DataProperty filter
        /// type.
        /// </summary>
        private DataProperty? AllRestrictionsFor(Func<DataProperty, bool> filter, bool includeSubproperties = false)
        {
            List<DataProperty> parentParsedProperties = 
                ParsedSuperClasses(true)
                    .OfType<OwlClassParseResult>()
                    .Select((parsedParent) => {
                        if (!rawDataPropertyRestrictions.TryGetValue(parsedParent.OWLClass, out List<DataProperty>? cachedResults))
                        {
                            rawDataPropertyRestrictions.Add(parsedParent.OWLClass, new List<DataProperty>());
                            cachedResults = rawDataPropertyRestrictions[parsedParent.OWLClass];
                        }
                        
                        DataProperty? locallyCachedProperty = cachedResults.Where(filter).SingleOrDefault();
                        if (locallyCachedProperty != null)
                        {
                            return locallyCachedProperty;
                        }
                        
                        // On a miss, the parent's own merged result is computed recursively, and
                        // it is memoised below only if non-null.
                        DataProperty? cachedProperty = parsedParent.AllRestrictionsFor(filter);
                        if (cachedProperty != null)
                        {
                            rawDataPropertyRestrictions[parsedParent.OWLClass].Add(cachedProperty);
                        }
                        return cachedProperty;
                    }).OfType<DataProperty>().ToList();

            // The local restriction is appended last, so it is the final argument of the join
            // chain.
            DataProperty? localProperty = ParsedDataRestrictions(true, false).FirstOrDefault(filter);
            if (localProperty != null)
            {
                parentParsedProperties.Add(localProperty);
            }
            
            if (parentParsedProperties.Count == 0)
            {
                // Nothing defined for this class nor its parents ... we are done here
                return null;
            }
            
            DataProperty? joinedProperty = JoinAsOne(parentParsedProperties);
            if (joinedProperty == null)
            {
                return null;
            }
            return joinedProperty;
        }
        
        private DataProperty? JoinAsOne(List<DataProperty> parentParsedProperties)
        {
            if (parentParsedProperties.Count == 0)
            {
                return null;
            }
            
            DataProperty seed = parentParsedProperties.First();
            parentParsedProperties.RemoveAt(0);
            
            // Unlike the object version, joining goes through the static DataProperty.Join, which
            // also receives the ontology and reasoner.
            return parentParsedProperties.Aggregate(seed, (a, b) => DataProperty.Join(a, b, immutableOntology, basicKimLibReasoner));
        }
        
        /// <summary>
        /// Returns a set of restrictions for a property, recursively discovering its own property parents.
        /// </summary>
        /// <param name="parsedRestrictions"></param>
        /// <param name="property"></param>
        /// <param name="superPropertyRetrievalMethod"></param>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <typeparam name="T3"></typeparam>
        /// <typeparam name="T4"></typeparam>
        /// <typeparam name="T5"></typeparam>
        /// <typeparam name="T6"></typeparam>
        /// <returns></returns>
        private IOwlRestrictionSetParseResult<T1, T2, T3, T4, T5, T6>? RetrieveAncestorProperty<T1, T2, T3, T4, T5, T6>(
                IOWLProperty property, 
                Func<IOWLProperty, IOWLProperty?> superPropertyRetrievalMethod, 
                ICollection<IOwlRestrictionSetParseResult<T1, T2, T3, T4, T5, T6>> parsedRestrictions) 
                    // Function<IOWLObjectProperty, IOWLObjectProperty?> or Function<IOWLDataProperty, IOWLDataProperty?>
                    where T3: IOWLProperty
                    where T4: ITypeConstraint<T1, T2>
                    where T5: IValueConstraint
                    where T6: IOneOfConstraint
        {
            /*
             * Get ObjectProperty is it exists
             */
            IOwlRestrictionSetParseResult<T1, T2, T3, T4, T5, T6>? nonStandardRetrieval = 
                parsedRestrictions.SingleOrDefault(op => op.ForPropertyExpression.Equals(property));
            
            /*
             * If not exists try to look after inherited property
             */
            IOWLProperty? parentIowlObjectProperty = superPropertyRetrievalMethod(property);
            // Climbs one super-property per step until a restriction is found or the chain ends.
            // With p under q under r and a restriction only on r, the loop checks q, then r, and
            // stops with r's restriction. Each lookup uses SingleOrDefault, so two restrictions on
            // the same property throw.
            while(nonStandardRetrieval == null && parentIowlObjectProperty != null)
            {
                /*
                 * Select the top most property when no restrictions are found
                 */
                property = parentIowlObjectProperty;

                /*
                 * Get the objectProperty
                 */
                nonStandardRetrieval = 
                    parsedRestrictions.SingleOrDefault(op => op.ForPropertyExpression.Equals(parentIowlObjectProperty));

                //Go to the parent property
                parentIowlObjectProperty = superPropertyRetrievalMethod(property);
            }

            // Returns null when neither the property nor any ancestor reached through the
            // retrieval function has a restriction. The property's own restriction takes priority
            // over any ancestor's.
            return nonStandardRetrieval;

        }
    }
}
