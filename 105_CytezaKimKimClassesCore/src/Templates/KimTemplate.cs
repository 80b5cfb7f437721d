/*
 * Defines the abstract base for templates that bake entity instances of a target runtime class,
 * and the post-bake pass that wires the baked object graph together. The constructor stores the
 * template's metadata and starts the child and referred maps empty. Assigning AllTemplates
 * rebuilds both maps from LinkedTemplatesForProperty, so that assignment must come before either
 * map is read. PostBake walks a baked instance by reflection and gives nested bakeables new IRIs.
 * It then collects one baked instance per template IRI and records properties that must point at
 * other baked templates. Only after the whole walk does it supply the collected instances to those
 * recorded properties.
 */
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimClassesCore.Abstract;
using Cyteza.Kim.KimClassesCore.Exceptions;
using Cyteza.Kim.KimClassesCore.Helpers;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;
using Cyteza.Kim.KimGenerator.Config;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;
using static Cyteza.Kim.KimParsing.ParsedOwlModel.Properties.ObjectProperty;
using Cyteza.Kim.OWL2Reasoner;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static Cyteza.Kim.Kim.Predefined.IKimTemplate;
using LinkedTemplate = Cyteza.Kim.KimParsing.ParsedOwlModel.Properties.ObjectProperty.LinkedTemplate;
using IKimEntity = Cyteza.Kim.Kim.Predefined.IKimEntity;
using IKimBakeable = Cyteza.Kim.Kim.Predefined.IKimBakeable;
using Interned = Cyteza.Kim.Common.Interned;

namespace Cyteza.Kim.KimClassesCore.Templates;

public abstract class KimTemplate : KimDagNode, Kim.Predefined.IKimTemplate
{
    /// <summary>
    /// The baked instance this template produces copies from; subclasses decide how it is built.
    /// </summary>
    public abstract IKimBakeable InstanceToClone { get; }

    public abstract IKimEntity Bake();
    /// <summary>
    /// Bakes using caller-chosen child templates per property IRI and optional choices; a null
    /// choicesMade is allowed by the signature.
    /// </summary>
    public abstract IKimEntity Bake(
        IReadOnlyDictionary<Iri, ICollection<(ITemplateRelation templateRelationToUse, Kim.Predefined.IKimTemplate templateToUseType)>> childTemplateConfiguration,
        Dictionary<Kim.Predefined.IChoice, IReadOnlyCollection<object>>? choicesMade);

    /// <summary>
    /// Stays an empty list until AllTemplates is assigned, so lookups through From or
    /// GetReferredTemplates before then find no template.
    /// </summary>
    private ICollection<KimTemplate> allTemplates = new List<KimTemplate>();
    protected KimTemplate(
        Iri classIri,
        string name,
        RuntimeKimClassWithTemplates targetClass,
        string urn,
        IReadOnlyCollection<ILanguageTaggedString> label,
        IReadOnlyCollection<string> searchTerms,
        IReadOnlyDictionary<PropertyInfo, IReadOnlyCollection<LinkedTemplate>> linkedTemplatesForProperty,
        IReadOnlyCollection<Kim.Predefined.IChoice> choicesToMake) : base(classIri, name)
    {
        // The baked CLR type is taken from the target runtime class, not passed separately.
        Type = targetClass.Type;
        RuntimeKimClassForKimClassItBakes = targetClass;
        Urn = urn;
        Label = label;
        SearchTerms = searchTerms;
        LinkedTemplatesForProperty = linkedTemplatesForProperty;
        // Both maps start empty and are replaced when AllTemplates is set, because resolving them
        // needs the full template list.
        ChildTemplates = new Dictionary<Iri, ICollection<ITemplateRelation>>();
        ReferredTemplates = new Dictionary<Iri, ICollection<Kim.Predefined.IKimTemplate>>();
        ChoicesToMake = choicesToMake;
    }

    public Type Type { get; }

    public string Urn { get; }

    public IReadOnlyCollection<ILanguageTaggedString> Label { get; }

    public IReadOnlyCollection<string> SearchTerms { get; }

    public IReadOnlyCollection<Kim.Predefined.IChoice> ChoicesToMake { get; }

    public IReadOnlyDictionary<Iri, ICollection<ITemplateRelation>> ChildTemplates { get; protected set; }

    public IReadOnlyDictionary<Iri, ICollection<Kim.Predefined.IKimTemplate>> ReferredTemplates { get; protected set; }

    public RuntimeKimClassWithTemplates RuntimeKimClassForKimClassItBakes { get; }

    public IReadOnlyDictionary<PropertyInfo, IReadOnlyCollection<LinkedTemplate>> LinkedTemplatesForProperty { get; }
    internal ICollection<KimTemplate> AllTemplates
    {
        get => allTemplates;
        // The field is stored first because GetChildInfo and GetReferredTemplates resolve IRIs
        // against AllTemplates; each assignment rebuilds both maps from scratch.
        set
        {
            allTemplates = value;
            ChildTemplates = GetChildInfo();
            ReferredTemplates = GetReferredTemplates();
        }
    }
    /// <summary>
    /// Immutable description of one child slot: the templates allowed to fill it, whether it must
    /// be filled, and its cardinalities.
    /// </summary>
    public class TemplateRelation : Kim.Predefined.IKimTemplate.ITemplateRelation
    {
        public TemplateRelation(
            bool mandatory,
            ICollection<Kim.Predefined.IKimTemplate> possibleTemplates,
            string name,
            ITemplateRelation.CardinalityOptions? cardinality,
            ITemplateRelation.CardinalityOptions? incomingCardinality,
            ITemplateRelation.CardinalityOptions? outgoingCardinality)
        {
            Mandatory = mandatory;
            PossibleTemplates = possibleTemplates;
            Name = name;
            Cardinality = cardinality;
            IncomingCardinality = incomingCardinality;
            OutgoingCardinality = outgoingCardinality;
        }

        public string Name { get; }

        public ITemplateRelation.CardinalityOptions? Cardinality { get; }

        public ITemplateRelation.CardinalityOptions? IncomingCardinality { get; }

        public ITemplateRelation.CardinalityOptions? OutgoingCardinality { get; }

        /// <summary>
        /// True only for MandatoryNew links; OptionalNew links produce false in GetChildInfo.
        /// </summary>
        public bool Mandatory { get; }

        public ICollection<Kim.Predefined.IKimTemplate> PossibleTemplates { get; }
    }

    /// <summary>
    /// Runs three kinds of action during one recursive walk of bakedTemplate, then resolves
    /// references once every baked instance has been seen. The root object is never passed to the
    /// value-level actions, so its own IRI is not regenerated and it is not registered as a
    /// provider.
    /// </summary>
    protected static void PostBake(IKimBakeable bakedTemplate)
    {
        var allBakedTemplates = new Dictionary<Iri, IKimBakeable>();
        var propertiesWhichRequireAReferenceToABakedTemplate = new UnfilledPropertyCollection();

        void HandleProperty(PropertyInfo _, object? propertyValue)
        {
            // Reached only when the condition has already checked the value is IKimBakeable.
            var bakedNestedTemplate = (propertyValue as IKimBakeable).InvalidOperationWhenNull();
            SetUniqueIriForBakedNestedTemplate(bakedNestedTemplate);
        }

        var haveTheInstanceMarkedAsReferenced = new ConditionedActionForProperty(
            (_, propertyValue) => propertyValue is IKimBakeable,
            (propertyInfo, propertyValue) => HandleProperty(propertyInfo, propertyValue));

        void HandleNestedTemplate(PropertyInfo _, object? propertyValue)
        {
            var customTemplate = (propertyValue as IKimBakeable).InvalidOperationWhenNull();
            var runtimeTemplate = (customTemplate.Template as KimTemplate).InvalidOperationWhenNull();
            // Keyed by template IRI, so the first baked instance met for a template is the one
            // later supplied to referring properties; later instances of the same template are
            // ignored.
            if (!allBakedTemplates.ContainsKey(runtimeTemplate.Iri))
            {
                allBakedTemplates.Add(runtimeTemplate.Iri, customTemplate);
            }
        }

        // Listed after the IRI reset in the value actions, so instances are registered after their
        // IRI has been replaced.
        var collectActualBakedTemplates = new ConditionedActionForProperty(
            (_, propertyValue) => propertyValue is IKimBakeable bakeable && bakeable.Template is KimTemplate _,
            (propertyInfo, propertyValue) => HandleNestedTemplate(propertyInfo, propertyValue));

        // Records one unfilled property entry per class IRI in the referred combination, keyed by
        // the referring instance's current IRI. For a nested referring instance that IRI is
        // already the regenerated one, because value actions run on an object before the walk
        // descends into it.
        void AddUnfilledPropertiesForReferredTemplates(
            PropertyInfo propertyInfoOfPropertyWhichContainsTheTemplateReferringAnotherBakedTemplate,
            object? templateWhichRefersAnotherBakedTemplate,
            LogicalCombinationOf<IOWLClass> iriOfReferredTemplate)
        {
            var referringTemplate = (templateWhichRefersAnotherBakedTemplate as IKimBakeable).InvalidOperationWhenNull();
            // And and Or combinations are both flattened, so every leaf class becomes a separate
            // pending reference.
            foreach (var iri in GetIrisForLogicalCombination(iriOfReferredTemplate))
            {
                propertiesWhichRequireAReferenceToABakedTemplate.AddUnfilledProperty(
                    iri,
                    propertyInfoOfPropertyWhichContainsTheTemplateReferringAnotherBakedTemplate,
                    Interned.Iris.GetOrAdd(((IThing)referringTemplate)._iri),
                    referringTemplate);
            }
        }

        // Called with the object that owns the property, not the property's value, because the
        // property-level actions receive the walked object itself.
        void HandleReferredTemplates(PropertyInfo propertyInfo, object? templateHoldingTheProperty)
        {
            var castTemplate = (templateHoldingTheProperty as IKimBakeable).InvalidOperationWhenNull();
            var nestedLinkedTemplates = (castTemplate.Template as KimTemplate).InvalidOperationWhenNull();
            // If TryGetSingle reports no match, the property has no link information on this
            // template and nothing is recorded.
            if (!(nestedLinkedTemplates.LinkedTemplatesForProperty.TryGetSingle(propertyWithNestedTemplateInformationPredicate => propertyWithNestedTemplateInformationPredicate.Key.Equals(propertyInfo), out var linkedTemplates)))
            {
                return;
            }
            foreach (var linkedTemplate in linkedTemplates.Value)
            {
                switch (linkedTemplate.Requirement)
                {
                    // Only references to existing baked instances need filling after the walk;
                    // new-child links were already produced by baking.
                    case LinkedTemplate.LinkedTemplateRequirement.MandatoryReference:
                        AddUnfilledPropertiesForReferredTemplates(
                            propertyInfo,
                            castTemplate,
                            linkedTemplate.LogicalCombinationOf);
                        break;

                    case LinkedTemplate.LinkedTemplateRequirement.MandatoryNew:
                    case LinkedTemplate.LinkedTemplateRequirement.OptionalNew:
                        break;

                    // Any requirement value beyond the three handled here stops the post-bake pass
                    // with an exception.
                    default:
                        throw new LinkedTemplateRequirementNotSupportedException(
                            "The given linked template requirement is not supported.");
                }
            }
        }

        // Applies only when the property's atomic type supports templates and the owning object
        // was baked from a KimTemplate.
        var collectTemplatesWithReferenceForLinkedTemplates = new ConditionedActionForProperty(
            (propertyInfo, propertyValue) =>
            {
                var propertyType = propertyInfo.RetrievePropertyAtomicType();
                if (!typeof(Kim.Predefined.IKimEntityWithTemplates).IsAssignableFrom(propertyType))
                {
                    return false;
                }
                var bakeable = propertyValue as IKimBakeable;
                return bakeable is { Template: KimTemplate };

            },
            (propertyInfo, propertyValue) => HandleReferredTemplates(propertyInfo, propertyValue));

        var conditionedActionsForProperties = new List<ConditionedActionForProperty>
        {
            collectTemplatesWithReferenceForLinkedTemplates
        };

        var conditionedActionsForPropertyValues = new List<ConditionedActionForProperty>
        {
            haveTheInstanceMarkedAsReferenced,
            collectActualBakedTemplates
        };

        // The walk must finish before the loop below, because providers and pending properties can
        // be found in any order.
        DoARecursivePropertyWalkAndInvokeConditionalActionOnEachPropertyEncountered(
            bakedTemplate,
            conditionedActionsForProperties,
            conditionedActionsForPropertyValues);

        // Each collected instance is offered to every pending property waiting for its template
        // IRI.
        foreach (var bakedTemplatesInformation in allBakedTemplates)
        {
            propertiesWhichRequireAReferenceToABakedTemplate.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(
                bakedTemplatesInformation.Key,
                bakedTemplatesInformation.Value);
        }
    }

    /// <summary>
    /// Pairs a predicate with the action to run when it holds; both receive the property and either
    /// its owner or its value, depending on which list the record is in.
    /// </summary>
    protected record ConditionedActionForProperty(
        Func<PropertyInfo, object?, bool> ConditionToSatisfy,
        Action<PropertyInfo, object?> ActionToInvokeWhenConditionIsSatisfied);

    /// <summary>
    /// Objects that are not IMutableThing keep their IRI unchanged.
    /// </summary>
    private static void SetUniqueIriForBakedNestedTemplate(IKimBakeable bakedNestedTemplate)
    {
        if (bakedNestedTemplate is not IMutableThing mutableThing)
        {
            return;
        }
        // The new IRI is the string form of IriConfig.GenerateIriProperty.
        mutableThing._iri = IriConfig.GenerateIriProperty.ToString();
    }

    /// <summary>
    /// Depth-first walk over properties in the order GetOrderedPropertiesOfType gives. For each
    /// property, the property-level actions get the owning object, and the value-level actions get
    /// the value or each collection element. Only bakeable values are descended into. There is no
    /// visited set, so an instance reachable through two paths is visited and acted on twice.
    /// </summary>
    private static void DoARecursivePropertyWalkAndInvokeConditionalActionOnEachPropertyEncountered(
        object objectToDoRecursiveWalkOn,
        IReadOnlyCollection<ConditionedActionForProperty> conditionedActionsForProperties,
        IReadOnlyCollection<ConditionedActionForProperty> conditionedActionsForPropertyValues)
    {
        foreach (var propertyInfo in objectToDoRecursiveWalkOn.GetType().GetOrderedPropertiesOfType().Select(t => t.Item1))
        {
            foreach (var conditionedActionForProperty in conditionedActionsForProperties.Where(
                         conditionedActionForProperty => conditionedActionForProperty.ConditionToSatisfy.Invoke(propertyInfo, objectToDoRecursiveWalkOn)))
            {
                conditionedActionForProperty.ActionToInvokeWhenConditionIsSatisfied.Invoke(propertyInfo, objectToDoRecursiveWalkOn);
            }

            // Collections are handled element by element, so value actions and recursion apply to
            // each item rather than to the collection object.
            if (propertyInfo.IsCollection())
            {
                var propertiesOfTemplate = propertyInfo.GetValue(objectToDoRecursiveWalkOn) as IEnumerable;
                // The collection value is passed through InvalidOperationWhenNull before it is
                // enumerated.
                foreach (var property in propertiesOfTemplate.InvalidOperationWhenNull())
                {
                    foreach (var conditionedActionForProperty in conditionedActionsForPropertyValues.Where(
                                 conditionedActionForProperty => conditionedActionForProperty.ConditionToSatisfy.Invoke(propertyInfo, property)))
                    {
                        conditionedActionForProperty.ActionToInvokeWhenConditionIsSatisfied.Invoke(propertyInfo, property);
                    }

                    if (property is IKimBakeable)
                    {
                        DoARecursivePropertyWalkAndInvokeConditionalActionOnEachPropertyEncountered(
                            property,
                            conditionedActionsForProperties,
                            conditionedActionsForPropertyValues);
                    }
                }
            }
            else
            {
                // Non-collection values may be null; the value conditions then see null, and no
                // recursion happens.
                var propertyValue = propertyInfo.GetValue(objectToDoRecursiveWalkOn);

                foreach (var conditionedActionForProperty in conditionedActionsForPropertyValues.Where(
                             conditionedActionForProperty => conditionedActionForProperty.ConditionToSatisfy.Invoke(propertyInfo, propertyValue)))
                {
                    conditionedActionForProperty.ActionToInvokeWhenConditionIsSatisfied.Invoke(propertyInfo, propertyValue);
                }

                if (propertyValue is IKimBakeable)
                {
                    DoARecursivePropertyWalkAndInvokeConditionalActionOnEachPropertyEncountered(
                        propertyValue,
                        conditionedActionsForProperties,
                        conditionedActionsForPropertyValues);
                }
            }
        }
    }

    /// <summary>
    /// Returns every leaf class IRI, treating And and Or the same way; for example, Or(A, And(B,
    /// C)) yields [A, B, C].
    /// </summary>
    private static Iri[] GetIrisForLogicalCombination(LogicalCombinationOf<IOWLClass> logicalCombinationOf)
    {
        switch (logicalCombinationOf)
        {
            case SingleElement<IOWLClass> singleElement:
                return new[] { singleElement.Element.Iri};
            case AndLogicalCombinationOf<IOWLClass> andLogicalCombinationOf:
                return andLogicalCombinationOf.Operands.SelectMany(GetIrisForLogicalCombination).ToArray();
            case OrLogicalCombinationOf<IOWLClass> orLogicalCombinationOf:
                return orLogicalCombinationOf.Operands.SelectMany(GetIrisForLogicalCombination).ToArray();
            default:
                // Any other combination kind, for example a negation subclass if one exists,
                // aborts baking with the runtime type in the message.
                throw new BakingProcessFailedException(
                    $"The given {nameof(LogicalCombinationOf<IOWLClass>)} is not supported: {logicalCombinationOf.GetType()}");
        }
    }

    /// <summary>
    /// Builds one entry per linked property IRI, holding only MandatoryNew and OptionalNew links as
    /// relations; a property with only reference links still gets a key with an empty list.
    /// Dictionary.Add throws if two properties map to the same IRI.
    /// </summary>
    private IReadOnlyDictionary<Iri,ICollection<ITemplateRelation>> GetChildInfo()
    {
        bool HasChildRequirement(LinkedTemplate linkedTemplate)
        {
            var linkedTemplateRequirement = linkedTemplate.Requirement;
            switch (linkedTemplateRequirement)
            {
                case LinkedTemplate.LinkedTemplateRequirement.MandatoryNew:
                case LinkedTemplate.LinkedTemplateRequirement.OptionalNew:
                    return true;
                default:
                    return false;
            }
        }

        var toReturn = new Dictionary<Iri, ICollection<ITemplateRelation>>();
        foreach (var (propertyInfo, linkedTemplates) in LinkedTemplatesForProperty)
        {
            var iriForKimProperty = propertyInfo.GetIriForKimProperty();
            var templateRelations = linkedTemplates
                .Where(HasChildRequirement)
                .Select<LinkedTemplate, ITemplateRelation>(
                    linkedTemplate => new TemplateRelation(
                        linkedTemplate.Requirement == LinkedTemplate.LinkedTemplateRequirement.MandatoryNew,
                        From(linkedTemplate.LogicalCombinationOf),
                        linkedTemplate.Name,
                        linkedTemplate.Cardinality,
                        linkedTemplate.IncomingCardinality,
                        linkedTemplate.OutgoingCardinality))
                .ToList();

            toReturn.Add(iriForKimProperty, templateRelations);
        }

        return toReturn;
    }

    /// <summary>
    /// Collects, per property IRI, the templates targeted by MandatoryReference links; every other
    /// requirement is skipped. A property with no reference links gets an empty list.
    /// </summary>
    private IReadOnlyDictionary<Iri, ICollection<Kim.Predefined.IKimTemplate>> GetReferredTemplates()
    {
        var toReturn = new Dictionary<Iri, ICollection<Kim.Predefined.IKimTemplate>>();
        foreach (var (propertyInfo, linkedTemplates) in LinkedTemplatesForProperty)
        {
            var iriForKimProperty = propertyInfo.GetIriForKimProperty();
            var templateRelations = new List<Kim.Predefined.IKimTemplate>();

            foreach (var linkedTemplate in linkedTemplates)
            {
                var linkedTemplateRequirement = linkedTemplate.Requirement;
                switch (linkedTemplateRequirement)
                {
                    case LinkedTemplate.LinkedTemplateRequirement.MandatoryReference:
                        var logicalCombinationOf = linkedTemplate.LogicalCombinationOf;
                        switch (logicalCombinationOf)
                        {
                            case SingleElement<IOWLClass> nestedElement:
                                // Single throws unless exactly one template in AllTemplates has
                                // the target IRI.
                                templateRelations.Add(AllTemplates.Single(
                                    template => nestedElement.Element.Iri == template.Iri));
                                // This continue moves on to the next linked template in the
                                // foreach, not out of the switch.
                                continue;
                            default:
                                // A reference link may name only one class; And or Or targets are
                                // rejected here, unlike in GetIrisForLogicalCombination.
                                throw new LinkedChildTemplateUnexpectedFormatException(
                                    "Unexpected format of target of referred template: not a single element");
                        }
                    default:
                        continue;
                }
            }
            toReturn.Add(iriForKimProperty, templateRelations);
        }

        return toReturn;
    }

    /// <summary>
    /// Accepts either one class or a flat Or of single classes; for example, Or(A, B) returns
    /// [template A, template B]. An And, or an Or containing a nested combination, throws.
    /// </summary>
    private ICollection<Kim.Predefined.IKimTemplate> From(
        LogicalCombinationOf<IOWLClass> logicalCombinationOf)
    {
        switch (logicalCombinationOf)
        {
            case SingleElement<IOWLClass> nestedElement:
                // Single throws if no template, or more than one template, in AllTemplates has the
                // element's IRI.
                return new[] { AllTemplates.Single(template => nestedElement.Element.Iri == template.Iri) };
            case OrLogicalCombinationOf<IOWLClass> orLogicalCombinationOf:
                var toReturn = new List<Kim.Predefined.IKimTemplate>();
                foreach (var operand in orLogicalCombinationOf.Operands)
                {
                    switch (operand)
                    {
                        case SingleElement<IOWLClass> nestedElement:
                            {
                                toReturn.Add(AllTemplates.Single(
                                    template => nestedElement.Element.Iri == template.Iri));
                                continue;
                            }
                        default:
                            throw new LinkedChildTemplateUnexpectedFormatException(
                                "Unexpected format of target of linked child templates: neither a single element, neither an 'or' containing single elements");
                    }
                }
                return toReturn;
            default:
                throw new LinkedChildTemplateUnexpectedFormatException("Unexpected format of target of linked child templates: neither a single element, neither an 'or' containing single elements");
        }
    }
}
