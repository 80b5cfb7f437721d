/*
 * Builds mutable KIM entity objects by reflection from parsed OWL template instances. For a target
 * type it reads the type's ordered constructor properties and rejects any template restriction
 * naming a property the type lacks. It then fills one argument per property, trying in turn the
 * IRI property, a data-value restriction, an object-value restriction and finally a type default,
 * and passes the arguments to Activator.CreateInstance. Named template results are cached by class
 * IRI, while anonymous templates nested in object restrictions are built fresh on every call. Each
 * new instance is handed to the unfilled property collection so pending references to its class
 * IRI can be filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.LoggingMicrosoftExtension;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Helpers;
using Cyteza.Kim.KimGenerator.Config;
using Cyteza.Kim.KimParsing;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Values;
using Cyteza.Kim.Kim.Predefined;
using Microsoft.Extensions.Logging;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimClassesCore.Converters
{
    /// <summary>
    ///     Converter which converts one kind of information to another.
    /// </summary>
    public class ToKimEntityActingAsKimBakeableConverter
    {
        /// <summary>
        ///     The logger associated with this converter.
        /// </summary>
        private static readonly ILogger Logger = LibraryLogging.CreateLogger("ToKimEntityActingAsKimBakeableConverter");

        /// <summary>
        /// Collection of created kim bakeables.
        /// </summary>
        private readonly Dictionary<Iri, IKimBakeable> createdKimBakeablesWhichWillActAsCloneableInstance =
            new Dictionary<Iri, IKimBakeable>();

        /// <summary>
        /// ToKimEntityActingAsIndividualConverter to provide for creation of individuals.
        /// </summary>
        private readonly ToKimEntityActingAsIndividualConverter toKimEntityActingAsIndividualConverter;

        /// <summary>
        /// Collection of unfilled properties.
        /// </summary>
        private readonly UnfilledPropertyCollection unfilledPropertyCollection = new UnfilledPropertyCollection();


        /// <summary>
        /// Initializes a new instance of the <see cref="ToKimEntityActingAsKimBakeableConverter" /> class.
        /// </summary>
        /// <param name="toKimEntityActingAsIndividualConverter">The KimEntities which act as individuals.</param>
        public ToKimEntityActingAsKimBakeableConverter(
            ToKimEntityActingAsIndividualConverter toKimEntityActingAsIndividualConverter)
        {
            // The individual converter is kept so named individuals referenced by object
            // restrictions can be looked up by IRI in its CreatedIndividuals.
            this.toKimEntityActingAsIndividualConverter = toKimEntityActingAsIndividualConverter;
        }

        /// <summary>
        /// Create named/anonymous template instance.
        /// </summary>
        /// <param name="parsedTemplateInstance">Parsed template instance.</param>
        /// <param name="iriOfKimEntityToCreateCloneableInstanceFor">Iri of kim entity to create cloneable instance for.</param>
        /// <returns>Created class instance prototype.</returns>
        public IKimBakeable CreatePrototype(ParsedTemplateInstance parsedTemplateInstance,
            Iri iriOfKimEntityToCreateCloneableInstanceFor)
        {
            LogMessages.CreatingIKimBakeableElement(Logger, parsedTemplateInstance.ClassName);

            // The cache is keyed on the template's ClassIri, not on
            // iriOfKimEntityToCreateCloneableInstanceFor, so a repeated call for the same template
            // returns the first object regardless of the entity IRI passed.
            if (createdKimBakeablesWhichWillActAsCloneableInstance.TryGetValue(
                parsedTemplateInstance.ClassIri,
                out var createdKimBakeablesElement)
            )
            {
                return createdKimBakeablesElement;
            }

            // The runtime type comes from the entity IRI, while the template supplies only the
            // values for its properties.
            var typeOfKimEntityToCreateCloneableInstanceFor =
                ReflectionHelpers.DeriveMutableTypeOfKimEntityByIri(iriOfKimEntityToCreateCloneableInstanceFor);

            // Arguments are produced in the order returned by GetOrderedPropertiesOfType, and
            // Activator.CreateInstance looks for a constructor that accepts them in that order.
            var arguments = GetConstructorArguments(typeOfKimEntityToCreateCloneableInstanceFor,
                parsedTemplateInstance);
            var kimBakeableElement = (IKimBakeable) Activator.CreateInstance(
                typeOfKimEntityToCreateCloneableInstanceFor,
                arguments.ToArray());

            // The instance is cached before unfilled properties are resolved, so anything
            // triggered by that resolution already finds it in the cache.
            createdKimBakeablesWhichWillActAsCloneableInstance[parsedTemplateInstance.ClassIri] = kimBakeableElement;

            Logger.LogDebug("Checking unfilled properties.");
            // References that were waiting for an instance of this class IRI are now given this
            // object.
            unfilledPropertyCollection.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(
                parsedTemplateInstance.ClassIri,
                kimBakeableElement);

            return kimBakeableElement;
        }


        /// <summary>
        /// Shapes derived values to fit the C# property. A non-collection property takes the single
        /// value, so an empty list yields null and two or more values make SingleOrDefault throw
        /// InvalidOperationException. A collection property gets a new list of the property's
        /// element type holding every value; two individuals for a list property give a list of
        /// two.
        /// </summary>
        private static object ConvertDerivedValueToTypeOfCSharpProperty(
            PropertyInfo cSharpPropertyInfoForSingleProperty, List<object> derivedValueAsList)
        {
            if (!ReflectionHelpers.IsCollection(cSharpPropertyInfoForSingleProperty))
            {
                //There should only be one element, because we are not expecting a collection.
                return derivedValueAsList.SingleOrDefault();
            }

            var atomicTypeFromProperty =
                ReflectionHelpers.RetrievePropertyAtomicType(cSharpPropertyInfoForSingleProperty);
            // A typed list is created because an untyped List<object> would not match the
            // collection type the constructor parameter expects.
            var collectionWithValuesForAtomicType = ReflectionHelpers.CreateListOfType(atomicTypeFromProperty);

            derivedValueAsList.ForEach(derivedValue => { collectionWithValuesForAtomicType.Add(derivedValue); });

            return collectionWithValuesForAtomicType;
        }


        /// <summary>
        /// Builds an instance for an anonymous class restriction using the constraint dictionaries
        /// overload of GetConstructorArguments. The result is not cached, so every call creates a
        /// new object.
        /// </summary>
        private IThing InstantiateAnonymousTemplate(
            AnonymousTemplateConstraint.OwlClassWithObjectAndDataPropertyConstraint anonymousTemplateConstraint)
        {
            var typeOfThingToCreateAnInstanceFor =
                ReflectionHelpers.DeriveMutableTypeOfKimEntityByIri(anonymousTemplateConstraint.OwlClass.Iri);
            var arguments = GetConstructorArguments(typeOfThingToCreateAnInstanceFor,
                anonymousTemplateConstraint.DataPropertiesWithConstraint,
                anonymousTemplateConstraint.ObjectPropertiesWithConstraint);

            var thing = (IThing) Activator.CreateInstance(typeOfThingToCreateAnInstanceFor, arguments.ToArray());

            // Anonymous instances also resolve unfilled properties, keyed by the OWL class IRI of
            // the constraint.
            unfilledPropertyCollection.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(
                anonymousTemplateConstraint.OwlClass.Iri,
                thing);

            return thing;
        }


        /// <summary>
        /// Collects constructor arguments for a named template instance, where restrictions are
        /// looked up on the template by property IRI.
        /// </summary>
        private List<object> GetConstructorArguments(Type typeOfKimEntityToCreateCloneableInstanceFor,
            ParsedTemplateInstance parsedTemplateInstance)
        {
            LogMessages.DeterminingConstructorArgumentsType(Logger, typeOfKimEntityToCreateCloneableInstanceFor);

            var constructorProperties =
                ReflectionHelpers.GetOrderedPropertiesOfType(typeOfKimEntityToCreateCloneableInstanceFor).ToList();

            // IRIs of every data and object restriction in the template are gathered so each one
            // can be checked against the type's properties before any argument is built.
            var fundamentalisedParsedRestrictions = parsedTemplateInstance
                .ParsedDataRestrictions()
                .Select(r => r.ForPropertyExpression.Iri)
                .Concat(
                    parsedTemplateInstance.ParsedObjectRestrictions().Select(r => r.ForPropertyExpression.Iri));

            foreach (var parsedRestrictionSetIri in fundamentalisedParsedRestrictions)
            {
                // Item2 of each ordered property tuple is its IRI and Item1 its PropertyInfo.
                var isKnownProperty
                    = constructorProperties
                        .Any(t => t.Item2.Equals(parsedRestrictionSetIri));

                if (!isKnownProperty)
                {
                    // A restriction on a property the target type does not declare stops the
                    // conversion instead of being silently dropped.
                    throw new NotImplementedException(
                        "Please don't define properties in templates that are not known in the class they need to bake" +
                        $"case: {typeOfKimEntityToCreateCloneableInstanceFor} has no property {NamingExtractor.ExtractNameFromIri(parsedRestrictionSetIri)}");
                }
            }

            var arguments = new List<object>();
            // Each property's value comes from the first source that applies: the IRI property,
            // then a data restriction, then an object restriction, then a default.
            foreach (var constructorProperty in constructorProperties)
            {
                LogMessages.DeterminingPropertyValue(Logger, constructorProperty.Item1.Name);

                var iriConstructorProperty = constructorProperty.Item2;

                // The property whose IRI equals IriConfig.IriPropertyIri ignores any template
                // restriction and receives IriConfig.GenerateIriProperty converted to a string.
                if (iriConstructorProperty == IriConfig.IriPropertyIri)
                {
                    arguments.Add(IriConfig.GenerateIriProperty.ToString());
                    continue;
                }

                var dataPropertyRestriction = parsedTemplateInstance
                    .AllRestrictionsForDataProperty(iriConstructorProperty);
                if (dataPropertyRestriction != null)
                {
                    // Argument order selects the overload: the constraint first means the literal
                    // conversion.
                    arguments.Add(ToCSharpValues(dataPropertyRestriction.ValueConstraint, constructorProperty.Item1));
                    continue;
                }

                var objectPropertyRestriction = parsedTemplateInstance
                    .AllRestrictionsForObjectProperty(iriConstructorProperty);
                if (objectPropertyRestriction != null)
                {
                    // PropertyInfo first selects the object property conversion, which also builds
                    // nested anonymous templates.
                    arguments.Add(ToCSharpValues(constructorProperty.Item1, objectPropertyRestriction));
                    continue;
                }

                LogMessages.DeterminingPropertyValueNoInformationNullValue(Logger, constructorProperty.Item1.Name);
                // A property with no information gets the default value the individual converter
                // creates for its type.
                arguments.Add(ToKimEntityActingAsIndividualConverter.CreateDefaultValueForTypeOfProperty(
                    constructorProperty.Item1));
            }

            return arguments;
        }


        /// <summary>
        /// Same argument building as the template overload, but restrictions come from dictionaries
        /// keyed by OWL property, as used for anonymous templates.
        /// </summary>
        private List<object> GetConstructorArguments(
            Type typeOfIThingToCreateAnInstanceFor,
            IReadOnlyDictionary<IOWLDataProperty, LiteralValueConstraint> dataPropertyValueConstraints,
            IReadOnlyDictionary<IOWLObjectProperty, NamedIndividualValueConstraint> objectPropertyValueConstraints)
        {
            LogMessages.DeterminingConstructorArgumentsType(Logger, typeOfIThingToCreateAnInstanceFor);

            var constructorProperties =
                ReflectionHelpers.GetOrderedPropertiesOfType(typeOfIThingToCreateAnInstanceFor).ToList();

            // The same known-property check runs over the dictionary keys' IRIs.
            var fundamentalisedParsedRestrictions = dataPropertyValueConstraints.Keys.Select(r => r.Iri)
                .Concat(objectPropertyValueConstraints.Keys.Select(r => r.Iri));
            foreach (var parsedRestrictionSetIri in fundamentalisedParsedRestrictions)
            {
                var isKnownProperty = constructorProperties
                    .Any(t => t.Item2.Equals(parsedRestrictionSetIri));

                if (!isKnownProperty)
                {
                    throw new NotImplementedException(
                        "Please don't define properties in templates that are not known in the class they need to bake" +
                        $"case: {typeOfIThingToCreateAnInstanceFor} has no property {NamingExtractor.ExtractNameFromIri(parsedRestrictionSetIri)}");
                }
            }

            var arguments = new List<object>();
            foreach (var constructorProperty in constructorProperties)
            {
                LogMessages.DeterminingPropertyValue(Logger,
                    constructorProperty.Item1.Name);

                // Unlike the other overload, the IRI is read from the PropertyInfo through
                // GetIriFromPropertyInfo rather than taken from the tuple.
                var name = ReflectionHelpers.GetIriFromPropertyInfo(constructorProperty.Item1);

                if (name == IriConfig.IriPropertyIri)
                {
                    arguments.Add(IriConfig.GenerateIriProperty.ToString());
                    continue;
                }

                // Dictionary entries are matched by IRI, not by key identity. If two keys share an
                // IRI, SingleOrDefault throws; no match yields null and falls through.
                var dataPropertyValueConstraint =
                    dataPropertyValueConstraints.Where(x => x.Key.Iri == name)
                        .Select(x => x.Value)
                        .SingleOrDefault();
                if (dataPropertyValueConstraint != null)
                {
                    arguments.Add(ToCSharpValues(dataPropertyValueConstraint, constructorProperty.Item1));
                    continue;
                }

                // Object constraints are matched the same way, yielding only named individuals
                // because this overload takes no anonymous templates.
                var objectPropertyValueConstraint =
                    objectPropertyValueConstraints.Where(x => x.Key.Iri == name)
                        .Select(x => x.Value)
                        .SingleOrDefault();
                if (objectPropertyValueConstraint != null)
                {
                    arguments.Add(ToCSharpValues(objectPropertyValueConstraint, constructorProperty.Item1));
                    continue;
                }

                LogMessages.DeterminingPropertyValueNoInformationDefaultValue(Logger,
                    constructorProperty.Item1.Name);
                // With no constraint for the property, the type default is used, as in the
                // template overload.
                arguments.Add(ToKimEntityActingAsIndividualConverter.CreateDefaultValueForTypeOfProperty(
                    constructorProperty.Item1));
            }


            return arguments;
        }


        /// <summary>
        /// Combines named individuals and anonymous template instances from one object restriction
        /// into a single value list. Individuals come first, then the anonymous instances in their
        /// listed order.
        /// </summary>
        private object ToCSharpValues(PropertyInfo cSharpPropertyInfoForSingleProperty, ObjectProperty objectProperty)
        {
            var derivedValueAsList = new List<object>();

            var kimEntitiesWhichActAsIndividual = GetKimEntitiesWhichActAsIndividual(objectProperty.ValueConstraint);
            derivedValueAsList.AddRange(kimEntitiesWhichActAsIndividual);

            derivedValueAsList.AddRange(
                objectProperty.ParsedAnonymousTemplateInstances.PropertyValueConstraints.ToList()
                    .Select(InstantiateAnonymousTemplate));

            // With nothing derived, the property gets its type default instead of null or an empty
            // list.
            if (!derivedValueAsList.Any())
            {
                return ToKimEntityActingAsIndividualConverter.CreateDefaultValueForTypeOfProperty(
                    cSharpPropertyInfoForSingleProperty);
            }

            return ConvertDerivedValueToTypeOfCSharpProperty(cSharpPropertyInfoForSingleProperty,
                derivedValueAsList);
        }


        /// <summary>
        /// Unwraps each parsed literal of a data restriction into its CLR value, boxed as object,
        /// then shapes the list for the property.
        /// </summary>
        private object ToCSharpValues(LiteralValueConstraint literalValueConstraint,
            PropertyInfo cSharpPropertyInfoForSingleProperty)
        {
            List<object> derivedValueAsList = literalValueConstraint.ParsedHasValueRestrictions
                .Select(
                    parsedHasValueRestriction =>
                    {
                        object derivedValueFromParsedLiteral;
                        // Each pattern reads ParsedLiteralValue from its own concrete type, so
                        // every literal kind needs its own case.
                        switch (parsedHasValueRestriction)
                        {
                            case ParsedStringValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            case ParsedLongValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            case ParsedULongValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            case ParsedFloatValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            case ParsedDoubleValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            case ParsedBooleanValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            case ParsedDateTimeValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            case ParsedTaggedStringValue literal:
                                derivedValueFromParsedLiteral = literal.ParsedLiteralValue;
                                break;
                            default:
                                // A literal kind outside these cases aborts conversion and names
                                // the unsupported runtime type in the message.
                                throw new Exception(
                                    $"The given {nameof(IParsedLiteral)} type is not supported {parsedHasValueRestriction.GetType()}");
                        }

                        return derivedValueFromParsedLiteral;
                    }).ToList();

            return ConvertDerivedValueToTypeOfCSharpProperty(cSharpPropertyInfoForSingleProperty, derivedValueAsList);
        }


        /// <summary>
        /// Only IndividualAsIri restrictions are kept by OfType, and each is resolved through the
        /// CreatedIndividuals indexer by the individual's IRI, so the individual converter must
        /// already have created it.
        /// </summary>
        private List<object> GetKimEntitiesWhichActAsIndividual(
            NamedIndividualValueConstraint namedIndividualValueConstraint)
        {
            return namedIndividualValueConstraint.ParsedHasValueRestrictions.OfType<IndividualAsIri>()
                .Select(hasNamedIndividualRestriction =>
                    toKimEntityActingAsIndividualConverter.CreatedIndividuals[
                        hasNamedIndividualRestriction.Individual.Iri]).ToList<object>();
        }


        /// <summary>
        /// Resolves named individuals for an anonymous template's object constraint. Unlike the
        /// object property overload, an empty result is not replaced by a default: a single-valued
        /// property gets null and a collection property gets an empty list.
        /// </summary>
        private object ToCSharpValues(NamedIndividualValueConstraint namedIndividualValueConstraint,
            PropertyInfo cSharpPropertyInfoForSingleProperty)
        {
            var kimEntitiesWhichActAsIndividual = GetKimEntitiesWhichActAsIndividual(namedIndividualValueConstraint);

            return ConvertDerivedValueToTypeOfCSharpProperty(cSharpPropertyInfoForSingleProperty,
                kimEntitiesWhichActAsIndividual);
        }
    }
}
