/*
 * Wraps a parsed ontology to expose datapoint and functional-block templates, typed instances,
 * per-property comment and label annotations, and a text filter over datapoints. The constructor
 * sorts the templates once, so the template getters return the same cached lists on every call.
 * Filter walks each datapoint's linked objects through a chain of Check helpers that all end in
 * CheckAdditionalPropertiesIn. That method reads only the three IRIs in FilterProperties and tests
 * them with a case-sensitive substring match. A datapoint is kept as soon as any one linked object
 * matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyteza.Kim.Common.ProgressReporting;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.KimClassesCore;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;
using Cyteza.Kim.KimClassesCore.Templates;
using Cyteza.Kim.KimContentProvider;
using Unions;
using System.Collections.ObjectModel;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Vocabularies.Predefined;

namespace Cyteza.Kim.Ext
{
    /// <summary>
    /// Wraps a string value; a default Identifier holds null, so its ToString returns null.
    /// </summary>
    public readonly struct Identifier
    {
        public Identifier(string value)
        {
            Value = value;
        }

        public string Value { get; }

        /// <summary>
        /// Lets a plain string be passed wherever an Identifier is expected.
        /// </summary>
        public static implicit operator Identifier(string value) => new Identifier(value);

        public override string ToString() => Value;
    }

    public class KimUtilities : IKimUtilities
    {
        /// <summary>
        /// Full IRI strings for dcterms identifier, rdfs label and rdfs comment; keys of
        /// _additionalProperties must equal one of these exactly to be searched.
        /// </summary>
        private static readonly List<string> FilterProperties = new List<string>
            {
                Vocabularies.Predefined.Vocabularies.Iri<Vocabularies.Predefined.Vocabularies.DCTerms>(Vocabularies.Predefined.Vocabularies.DCTerms.IdentifierClass).ToString(),
                Vocabularies.Predefined.Vocabularies.Iri<Vocabularies.Predefined.Vocabularies.RDFS>(Vocabularies.Predefined.Vocabularies.RDFS.LabelClass).ToString(),
                Vocabularies.Predefined.Vocabularies.Iri<Vocabularies.Predefined.Vocabularies.RDFS>(Vocabularies.Predefined.Vocabularies.RDFS.CommentClass).ToString()
            };

        private readonly RuntimeKimClassManager runtimeKimClassManager;
        /// <summary>
        /// Templates whose baked runtime type is exactly MutableDatapoint, filled once in the
        /// constructor.
        /// </summary>
        private readonly List<KimTemplate> dpaTemplates;
        private readonly List<KimTemplate> fbTemplates;

        /// <summary>
        /// Parses the provider's ontology content into a RuntimeKimClassManager and hands it to the
        /// other constructor.
        /// </summary>
        public KimUtilities(KimContentProvider.KimContentProvider contentProvider) : this(
            RuntimeKimClassManager.CreateFromOntology(contentProvider.OntologyContent, null))
        {
        }

        public KimUtilities(RuntimeKimClassManager parsedOntology)
        {
            runtimeKimClassManager = parsedOntology;
            // Uses exact Type equality, so templates that bake a type derived from
            // MutableDatapoint or MutableFunctionalBlock land in neither list.
            dpaTemplates = runtimeKimClassManager.GetTemplates()
                .Where(template => template.RuntimeKimClassForKimClassItBakes.Type== typeof(En5009062.Core.MutableDatapoint)).ToList();
            fbTemplates = runtimeKimClassManager.GetTemplates()
                .Where(template => template.RuntimeKimClassForKimClassItBakes.Type == typeof(En5009062.Core.MutableFunctionalBlock)).ToList();
        }

        /// <summary>
        /// Returns the cached list itself, not a copy, so changes made through it are seen by later
        /// callers.
        /// </summary>
        public ICollection<KimTemplate> GetAllDpas() => dpaTemplates;

        public ICollection<KimTemplate> GetAllFunctionalBlocks() => fbTemplates;

        /// <summary>
        /// Builds a new list on each call from the manager's current instances.
        /// </summary>
        public ICollection<TInstance> GetInstancesOfType<TInstance>() => runtimeKimClassManager.GetInstances<TInstance>().ToList();

        public List<string> ObtainCommentFor(PropertyInfo property, string language = null)
        {
            // Single throws if the property carries no IriAttribute or more than one; the
            // attribute's URI is passed through Iris.GetOrAdd before the lookup, and language is
            // passed on unchanged.
            var iriAttribute = property.GetCustomAttributes(true).OfType<IriAttribute>().Single();
            return runtimeKimClassManager.KimPropertyAnnotationInformationManager.ObtainCommentFor(Iris.GetOrAdd(iriAttribute.URI), language);
        }

        public List<ILanguageTaggedString> ObtainLabelFor(PropertyInfo property, string language = null)
        {
            // Same attribute rule as ObtainCommentFor, but asks the annotation manager for labels
            // instead of comments.
            var iriAttribute = property.GetCustomAttributes(true).OfType<IriAttribute>().Single();
            return runtimeKimClassManager.KimPropertyAnnotationInformationManager.ObtainLabelFor(Iris.GetOrAdd(iriAttribute.URI), language);
        }

        /// <summary>
        /// Filters the incoming filterString and returns a filtered inputCollection. The filter consideres content of the
        /// following properties: label, comment, identifier, hasQuality, hasOp.
        /// </summary>
        public ICollection<En5009062.Core.IDatapoint> Filter(string filterString, ICollection<En5009062.Core.IDatapoint> inputCollection)
        {
            // A null, empty or whitespace filter yields an empty result rather than the whole
            // input.
            if (!string.IsNullOrWhiteSpace(filterString))
            {
                // The checks run in order and || stops at the first hit. For example, with filter
                // "Temp", a datapoint whose own rdfs label is "Room Temperature" matches in the
                // first check, and its linked kinds and types are never visited.
                return inputCollection.Where(datapoint =>
#pragma warning disable CA1062 // Validate arguments of public methods
                            CheckAdditionalPropertiesIn(filterString, datapoint) ||
#pragma warning restore CA1062 // Validate arguments of public methods
                            CheckPropertyHasTagSet(filterString, datapoint.HasTagSet) ||
                            CheckPropertiesInOperationKind(filterString, datapoint.HasOperationKind) ||
                            CheckPropertiesInQualityKind(filterString, datapoint.HasQualityKind) ||
                            CheckAdditionalPropertiesIn(filterString, datapoint.ActsOnPhenomenonQualityKind) ||
                            CheckAdditionalPropertiesIn(filterString, datapoint.AdjustsEquipmentQualityKind) ||
                            CheckAdditionalPropertiesIn(filterString, datapoint.MeasuresEquipmentQualityKind) ||
                            CheckAdditionalPropertiesIn(filterString, datapoint.ObservesPhenomenonQualityKind) ||
                            CheckPropertiesInDatapointType(filterString, datapoint.DatapointType) ||
                            CheckAdditionalPropertiesIn(filterString, datapoint.OperatesOnProtocol) ||
                            CheckAdditionalPropertiesIn(filterString, datapoint.OperatesForTrade) ||
                            CheckAdditionalPropertiesIn(filterString, datapoint.HasPointInterface))
                            .ToList();
            }
            else
            {
                // A new empty collection, not the caller's input.
                return new Collection<En5009062.Core.IDatapoint>();
            }
        }

        #region Datapoints

        /// <summary>
        /// Each tag-set element is a union; it is routed by runtime type to the operation-kind or
        /// quality-kind check, and any other type counts as no match.
        /// </summary>
        private bool CheckPropertyHasTagSet(string filterString, IReadOnlyCollection<IOperationKindOrIQualityKind> datapoint)
        {
            return datapoint.Any(operationKindOrQualityKind =>
                operationKindOrQualityKind switch
                {
                    En5009062.Tag.IOperationKind operationKind => CheckPropertiesInOperationKind(filterString, operationKind),
                    En5009062.Tag.IQualityKind qualityKind => CheckPropertiesInQualityKind(filterString, qualityKind),
                    _ => false
                });
        }

        /// <summary>
        /// Searches only the five linked collections of the operation kind, using any match in
        /// them.
        /// </summary>
        private bool CheckPropertiesInOperationKind(string filterString, En5009062.Tag.IOperationKind operationKind)
        {
            return CheckAdditionalPropertiesIn(filterString, operationKind.HasStateType) ||
                   CheckAdditionalPropertiesIn(filterString, operationKind.HasPointFunctionType) ||
                   CheckAdditionalPropertiesIn(filterString, operationKind.HasOrigin) ||
                   CheckAdditionalPropertiesIn(filterString, operationKind.HasPointOperation) ||
                   CheckAdditionalPropertiesIn(filterString, operationKind.RelatesToStateType);
        }

        /// <summary>
        /// An empty collection gives false.
        /// </summary>
        private bool CheckPropertiesInOperationKind(string filterString, IReadOnlyCollection<En5009062.Tag.IOperationKind> operationKindCollection)
        {
            return operationKindCollection.Any(operationKind =>
                    CheckPropertiesInOperationKind(filterString, operationKind));
        }

        /// <summary>
        /// Unlike the operation-kind check, this one tests the quality kind's own annotations
        /// first, then its HasTag union members, then four linked collections.
        /// </summary>
        private bool CheckPropertiesInQualityKind(string filterString, En5009062.Tag.IQualityKind qualityKind)
        {
            return CheckAdditionalPropertiesIn(filterString, qualityKind) ||
                   CheckPropertiesInEquipmentTypeOrLocalityOrQuantityKind(filterString, qualityKind.HasTag) ||
                   CheckAdditionalPropertiesIn(filterString, qualityKind.HasEquipmentType) ||
                   CheckAdditionalPropertiesIn(filterString, qualityKind.HasLocality) ||
                   CheckAdditionalPropertiesIn(filterString, qualityKind.HasPhenomenonType) ||
                   CheckAdditionalPropertiesIn(filterString, qualityKind.HasQuantityKind);
        }

        private bool CheckPropertiesInQualityKind(string filterString, IReadOnlyCollection<En5009062.Tag.IQualityKind> qualityKindCollection)
        {
            return qualityKindCollection.Any(qualityKind =>
                CheckPropertiesInQualityKind(filterString, qualityKind));
        }

        /// <summary>
        /// Each union member is checked through its own annotations only; members of none of the
        /// four listed types count as no match.
        /// </summary>
        private bool CheckPropertiesInEquipmentTypeOrLocalityOrQuantityKind(string filterString, IReadOnlyCollection<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> equipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKinds)
        {
            return equipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKinds.Any(unionInstance =>
                unionInstance switch
                {
                    En5009062.Tag.IEquipmentType equipmentType => CheckAdditionalPropertiesIn(filterString, equipmentType),
                    En5009062.Tag.ILocality locality => CheckAdditionalPropertiesIn(filterString, locality),
                    En5009062.Tag.IPhenomenonType phenomenonType => CheckAdditionalPropertiesIn(filterString, phenomenonType),
                    En5009062.Tag.IQuantityKind quantityKind => CheckAdditionalPropertiesIn(filterString, quantityKind),
                    _ => false
                });
        }

        /// <summary>
        /// Matches on the datapoint type's own annotations or on those of the things it
        /// IsAssembledWith, which are searched one level deep only.
        /// </summary>
        private bool CheckPropertiesInDatapointType(string filterString, IReadOnlyCollection<Ontology.Cyteza.IDatapointType> datapointType)
        {
            return datapointType.Any(dpt => CheckAdditionalPropertiesIn(filterString, dpt) ||
                                            CheckAdditionalPropertiesIn(filterString, dpt.IsAssembledWith));
        }
        #endregion

        /// <summary>
        /// Returns true at the first matching element; an empty collection gives false.
        /// </summary>
        private bool CheckAdditionalPropertiesIn<T>(string filterString, IReadOnlyCollection<T> kimThingCollection) where T : En5009062.Core.IThing
        {
            foreach (T kimThing in kimThingCollection)
            {
                if (CheckAdditionalPropertiesIn(filterString, kimThing))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null entity gives false. Otherwise each additional property whose key is one of the
        /// FilterProperties IRIs has its value turned into a string and searched; all other keys
        /// are ignored.
        /// </summary>
        private bool CheckAdditionalPropertiesIn<T>(string filterString, T entity) where T : En5009062.Core.IThing
        {
            if (entity != null)
            {
                foreach (var (key, value) in entity._additionalProperties)
                {
                    if (FilterProperties.Contains(key) && CheckProperty(filterString, value.ToString()!))
                        return true;
                }
            }
            return false;

        }

        /// <summary>
        /// string.Contains is ordinal and case-sensitive, so "temp" does not match "Temperature".
        /// Filter has already rejected blank filter strings before this is reached.
        /// </summary>
        private bool CheckProperty(string filterString, string property) =>
            property.Contains(filterString);
    }
}
