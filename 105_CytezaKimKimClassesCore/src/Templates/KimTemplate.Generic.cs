/*
 * Bakes new entities from a fixed prototype. Each bake copies the immutable prototype into a
 * mutable entity, tags the copy with this template and with an ELI subject entry holding the
 * template IRI, and then fills properties from child templates or from the choices made. The
 * parameterless Bake builds a default setup, taking the first possible template for each relation
 * and the lower-bound number of options for each choice, and passes it to the configured Bake. The
 * configured Bake checks mandatory child relations, validates choices, bakes nested templates in
 * property order and finally runs PostBake. The non-generic overrides forward to the explicit
 * interface versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VDS.RDF;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimClassesCore.Abstract;
using static Cyteza.Kim.KimParsing.ParsedOwlModel.Properties.ObjectProperty;
using Cyteza.Kim.KimClassesCore.Exceptions;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;
using En5009062.Core;
using Cyteza.Kim.Kim.Predefined;
using static Cyteza.Kim.Kim.Predefined.IKimTemplate;
using Cyteza.Kim.Common.LoggingMicrosoftExtension;
using Cyteza.Kim.KimClassesCore.Helpers;
using Microsoft.Extensions.Logging;
using Cyteza.Kim.Common.Rfc3987;


namespace Cyteza.Kim.KimClassesCore.Templates
{
    /// <summary>
    /// TPrototype is the immutable generated type that is kept as the prototype, and TResult is the
    /// mutable type each bake returns, reached by casting the copy.
    /// </summary>
    public class KimTemplate<TPrototype, TResult> : KimTemplate, IKimTemplate<TPrototype, TResult>
        where TPrototype : IKimBakeable, IKimEntity, ICodeGeneratedImmutableEntity
        where TResult : IKimBakeable, IKimEntity, ICodeGeneratedMutableEntity
    {
        private static readonly ILogger Logger = LibraryLogging.CreateLogger("KimTemplate");
        /// <summary>
        /// Only read here: each bake works on a fresh mutable copy made from it, so one template
        /// can be baked many times.
        /// </summary>
        private readonly TPrototype instanceToClone;

        public KimTemplate(Iri classIri, string name, TPrototype instanceToClone, RuntimeKimClassWithTemplates targetClass, string urn, IReadOnlyCollection<ILanguageTaggedString> label, IReadOnlyCollection<string> searchTerms, IReadOnlyDictionary<PropertyInfo, IReadOnlyCollection<LinkedTemplate>> linkedTemplatesForProperty, IReadOnlyCollection<IChoice> choicesToMake) :
             base(classIri, name, targetClass, urn, label, searchTerms, linkedTemplatesForProperty, choicesToMake)
        {
            this.instanceToClone = instanceToClone;
        }

        /// <summary>
        /// Both properties expose the same prototype, one typed for the base class and one typed
        /// for the generic interface.
        /// </summary>
        public override IKimBakeable InstanceToClone => instanceToClone;

        TPrototype IKimTemplate<TPrototype, TResult>.InstanceToClone => instanceToClone;

        /// <summary>
        /// The cast to the interface is needed to reach the explicit implementation, since the
        /// generic Bake methods are not public members of this class.
        /// </summary>
        public override IKimEntity Bake()
        {
            return ((IKimTemplate<TPrototype, TResult>)this).Bake();
        }

        public override IKimEntity Bake(IReadOnlyDictionary<Iri, ICollection<(ITemplateRelation, IKimTemplate)>> childTemplateConfiguration, Dictionary<IChoice, IReadOnlyCollection<object>> choicesMade)
        {
            return ((IKimTemplate<TPrototype, TResult>)this).Bake(childTemplateConfiguration, choicesMade);
        }

        TResult IKimTemplate<TPrototype, TResult>.Bake()
        {
            // For each child property, one entry is added per relation, each using that relation's
            // first possible template; First throws if a relation lists no templates.
            var childConfigurationWithOneFromEachRelation = new Dictionary<Iri, ICollection<(ITemplateRelation, IKimTemplate)>>();
            foreach (var childProperty in ChildTemplates)
            {
                var childConfigurationOnOneTemplate = childProperty.Value
                    .Select(relation => (relation, relation.PossibleTemplates.First()))
                    .ToList();

                childConfigurationWithOneFromEachRelation.Add(childProperty.Key, childConfigurationOnOneTemplate);
            }

            // Choices whose Options is null get no entry, so their property keeps the prototype's
            // value. Otherwise the first Lowerbound options are taken, or none if there is no
            // lower bound; for example, a Lowerbound of 2 over options [a, b, c] yields [a, b].
            var defaultChoices = new Dictionary<IChoice, IReadOnlyCollection<object>>();
            foreach (var choice in ChoicesToMake)
            {
                if (choice.Options != null)
                {
                    defaultChoices.Add(choice, choice.Options.Take((int)(choice.Lowerbound.HasValue ? choice.Lowerbound.Value : 0)).ToList());
                }
            }

            return ((IKimTemplate<TPrototype, TResult>)this).Bake(childConfigurationWithOneFromEachRelation, defaultChoices);
        }

        TResult IKimTemplate<TPrototype, TResult>.Bake(IReadOnlyDictionary<Iri, ICollection<(ITemplateRelation, IKimTemplate)>> childTemplateConfiguration, Dictionary<IChoice, IReadOnlyCollection<object>> choicesMade)
        {
            // Only properties with at least one mandatory relation are checked. For each, the
            // configuration must have the key and a non-empty list, and that list must contain
            // every mandatory relation as one of its Item1 values, or the bake throws.
            foreach (var mandatoryChildTemplates in ChildTemplates.Where(ct => ct.Value.Any(v => v.Mandatory)))
            {
                if (childTemplateConfiguration.TryGetValue(mandatoryChildTemplates.Key, out var childValue))
                {
                    if (childValue == null || !childValue.Any())
                    {
                        throw new MandatoryChildTemplateNotPresentException(mandatoryChildTemplates.Key);
                    }
                    var childConfigurationTemplateValueRelations = childValue.Select(k => k.Item1).ToList();
                    //If there are any mandatory relations not contained in the child Configuration, then throw an exception.
                    if (!mandatoryChildTemplates.Value.Where(v => v.Mandatory).All(templateRelation => childConfigurationTemplateValueRelations.Contains(templateRelation)))
                    {
                        throw new MandatoryChildTemplateNotPresentException(mandatoryChildTemplates.Key);
                    }
                }
                else
                {
                    throw new MandatoryChildTemplateNotPresentException(mandatoryChildTemplates.Key);
                }
            }

            // Property writes below go to this copy, never to the prototype.
            var bakedInstance = NullableHelper
                .InvalidOperationWhenNull(((ICodeGeneratedImmutableEntity)InstanceToClone).CopyToMutableEntity() as IKimBakeable);
            // Setting Template here lets a parent bake check the type of this result against
            // Template.Type.
            bakedInstance.Template = this;

            var outputAdditionalProperties =
                ((bakedInstance as IMutableThing)?._additionalProperties) ??
                throw new FailedToSetInternalInstanceToCloneException(
                    $"Bug: failed to set internal instance to clone");
            // The ELI subject predicate IRI is paired with a URI node built from this template's
            // IRI.
            outputAdditionalProperties.Add((RDF.Eli_Subject.Iri().ToString(), new UriNode(new Uri((string)this.Iri))));

            // Choices are validated before any nested template is baked, so an invalid choice
            // fails before children are baked.
            ValidateChoices(choicesMade);
            BakeNestedChildTemplates(bakedInstance, childTemplateConfiguration, choicesMade);

            PostBake(bakedInstance);
            // The cast throws InvalidCastException if the copy is not a TResult.
            return (TResult)bakedInstance;
        }

        private void BakeNestedChildTemplates(IKimBakeable bakedInstance, IReadOnlyDictionary<Iri, ICollection<(ITemplateRelation, IKimTemplate)>> childTemplateConfiguration, Dictionary<IChoice, IReadOnlyCollection<object>> choicesMade)
        {
            // Child configuration takes precedence: a property with a configured child template is
            // never filled from a choice.
            var orderedPropertiesOfClass = bakedInstance.GetType().GetOrderedPropertiesOfType();
            foreach (var (prop, propertyIriTypeValue) in orderedPropertiesOfClass)
            {
                if (childTemplateConfiguration.TryGetValue(propertyIriTypeValue, out var childBakedTemplateConfigurations))
                {

                    // A single-valued property needs exactly one configured child. The child is
                    // baked through its parameterless Bake, so the configuration and choices of
                    // this call are not passed down.
                    if (!prop.IsCollection())
                    {
                        if (childBakedTemplateConfigurations.Count != 1)
                        {
                            throw new MultipleChildTemplatesDetectedException(
                                $"Could not bake KIM Template {Iri} - expected only a single chosen Child Template for property {propertyIriTypeValue}, but multiple were given.");
                        }
                        prop.SetValue(bakedInstance, childBakedTemplateConfigurations.Single().Item2.Bake());
                    }
                    else
                    {
                        // For collections, the prototype's list must be empty, so baked children
                        // make up the whole list and are never mixed with prototype values.
                        if (NullableHelper.InvalidOperationWhenNull(prop.GetValue(bakedInstance) as IEnumerable<IKimEntity>).Any())
                        {
                            throw new BakingProcessFailedException($"Expected prototype of {Iri} to be empty on property {propertyIriTypeValue} since it is linking to a child template.");
                        }

                        // Each child must be an instance of its own template's Type before it is
                        // added to a list typed by the property's element type.
                        var typedResultList = prop.RetrievePropertyAtomicType().CreateListOfType();
                        foreach (var childBakedTemplateConfiguration in childBakedTemplateConfigurations)
                        {
                            var childEntity = NullableHelper.InvalidOperationWhenNull(childBakedTemplateConfiguration.Item2.Bake() as IKimBakeable);
                            if (!NullableHelper.InvalidOperationWhenNull(childEntity.Template).Type.IsInstanceOfType(childEntity))
                            {
                                throw new BakingNestedTemplateWrongTypeException($"Baking nested template {childEntity.Template.Label} for template {Iri} resulted in a wrong type.");
                            }
                            typedResultList.Add(Convert.ChangeType(childEntity, NullableHelper.InvalidOperationWhenNull(childEntity.Template).Type));
                        }
                        prop.SetValue(bakedInstance, typedResultList);
                    }
                }
                else if (choicesMade.Any(c => c.Key.Property.Equals(prop)))
                {
                    // Single throws if more than one supplied choice targets the same property.
                    var choices = choicesMade.Single(c => c.Key.Property.Equals(prop)).Value;

                    // For a single-valued property, zero values leave the prototype's value and
                    // more than one throws. One IConvertible value is converted to the property
                    // type with any Nullable unwrapped; for example, "5" on an int? property
                    // becomes 5.
                    if (!prop.IsCollection())
                    {
                        if (choices.Count > 1)
                        {
                            throw new ArgumentException("Choice for property " + prop.Name + " could not be applied: multiple values for choice were provided, but target property is not a collection.");
                        }

                        if (choices.Count == 1)
                        {
                            var choice = choices.Single();
                            prop.SetValue(bakedInstance, choice is IConvertible ? Convert.ChangeType(choice, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType) : choice);
                        }
                    }
                    else
                    {
                        // The whole collection is replaced, with an empty list if no values were
                        // chosen. IConvertible values are converted to the element type and other
                        // values are added as they are.
                        var type = prop.RetrievePropertyAtomicType();
                        var list = type.CreateListOfType();
                        foreach (var choice in choices)
                        {
                            if (!(choice is IConvertible))
                            {
                                list.Add(choice);
                            }
                            else
                            {
                                list.Add(Convert.ChangeType(choice, type));
                            }
                        }

                        prop.SetValue(bakedInstance, list);
                    }
                }
            }
        }

        private void ValidateChoices(Dictionary<IChoice, IReadOnlyCollection<object>> choicesMade)
        {
            // Only supplied choices are checked; an entry of ChoicesToMake that was not supplied
            // is not required here.
            foreach(var choice in choicesMade.Keys)
            {
                if (!choicesMade.TryGetValue(choice, out var options))
                {
                    throw new InvalidChoiceException(this, "Unexpected error while processing the choices for baking: choice not found.");
                }

                if (!ChoicesToMake.Contains(choice))
                {
                    throw new InvalidChoiceException(this, "There is no choice to be made for property " + choice.Property.Name + ", although one was provided when baking.");
                }
                // A null Options list accepts any value.
                if (choice.Options == null)
                {
                    //it can be anything, so we don't need to check for validity
                    continue;
                }
                foreach(var option in options)
                {
                    // Values of primitive-typed choices are compared in their ToString form, so an
                    // int 3 is looked up in Options as "3".
                    var valueToCheck = choice.Type.IsPrimitive ? option.ToString() : option;
                    if (!choice.Options.Contains(valueToCheck))
                    {
                        throw new InvalidChoiceException(this, $"Could not apply option for {choice.Property.Name}: value mismatch. A value provided ({valueToCheck}) as an option was not defined as a valid choice." );
                    }
                } 
            }
        }
    }

    
}
