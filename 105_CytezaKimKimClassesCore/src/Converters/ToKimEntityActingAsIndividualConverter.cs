using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.KimClassesCore.Helpers;
using Cyteza.Kim.KimClassesCore.RuntimeAnnotations;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;
using Cyteza.Kim.KimGenerator.Config;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;
using VDS.RDF;

namespace Cyteza.Kim.KimClassesCore.Converters;

public class ToKimEntityActingAsIndividualConverter
{
    private readonly Dictionary<Iri, IKimEntity> createdKimEntitiesWhichActAsAnIndividual = new Dictionary<Iri, IKimEntity>();
    private readonly Dictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> createdAnnotationsForAnIndividual = new Dictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>>();

    private readonly HashSet<Iri> irisOfNamedIndividualsSeen = new HashSet<Iri>();

    private readonly UnfilledPropertyCollection unfilledPropertyCollection = new UnfilledPropertyCollection();

    /// <summary>
    /// A ToKimEntityActingAsIndividualConverter created  KimEntities.
    /// The Iri of the KimEntity and the KimEntity itself is added to the collection of individuals.
    /// </summary>
    public IReadOnlyDictionary<Iri, IKimEntity> CreatedIndividuals => this.createdKimEntitiesWhichActAsAnIndividual;

    /// <summary>
    /// Creates a default value, either an empty list for a collection type or null otherwise.
    /// </summary>
    /// <param name="cSharpPropertyInfoForProperty">
    /// The property info for which a default value is created. In case the type is a collection, a list
    /// type which can contain all the atomic types of the collection is created.
    /// </param>
    /// <returns>The default value</returns>
    public static object? CreateDefaultValueForTypeOfProperty(PropertyInfo cSharpPropertyInfoForProperty)
    {
        // Retrieve either the atomic type of a collection type, or the type itself.
        Type atomicTypeOfProperty = ReflectionHelpers.RetrievePropertyAtomicType(cSharpPropertyInfoForProperty);

        // Create either an empty list for a collection type, otherwise null.
        if (ReflectionHelpers.IsCollection(cSharpPropertyInfoForProperty))
        {
            return ReflectionHelpers.CreateListOfType(atomicTypeOfProperty);
        }
        else
        {
            if (cSharpPropertyInfoForProperty.PropertyType.IsGenericType &&
                cSharpPropertyInfoForProperty.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                return Activator.CreateInstance(atomicTypeOfProperty);
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Returns the <see cref="IKimEntity"/> which has been created for each provided <see cref="IOWLNamedIndividual"/>.
    /// If an <see cref="IKimEntity"/> hasn't been created before hand, that <see cref="IKimEntity"/> gets created
    /// by invoking the constructor of <paramref name="typeOfKimEntity"/> with the values of the individual.
    /// The annotations of each individual are converted to runtime annotations once and cached as well.
    /// </summary>
    /// <param name="typeOfKimEntity">The <see cref="Type"/> of type <see cref="IKimEntity"/> which provides the constructor parameters</param>
    /// <param name="allNamedIndividualsForTypeOfKimEntity">The <see cref="IOWLNamedIndividual"/> which should be initialized with the correct type of <see cref="IKimEntity"/>"/></param>
    /// <param name="transitivePropertiesForTypeOfKimEntity">The transitive properties the KimEntity hierarchy provides.</param>
    /// <returns>
    /// A tuple containing all created named individuals with the individuals iri as key. The IKimEntity
    /// is created for each <see cref="IOWLNamedIndividual"/> in the given <paramref name="allNamedIndividualsForTypeOfKimEntity"/>.
    /// Additionally a collection of all annotations is returned, with the individual Iri as Key.
    /// </returns>
    public (Dictionary<Iri, IKimEntity> CreatedIndividuals, Dictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> AnnotationsForIndividuals) CreateKimEntityForEachNamedIndividual(
        Type typeOfKimEntity,
        List<IOWLNamedIndividualParseResult> allNamedIndividualsForTypeOfKimEntity,
        IReadOnlyCollection<RuntimeKimProperty> transitivePropertiesForTypeOfKimEntity)
    {
        Dictionary<Iri, IKimEntity> createdIndividuals = new Dictionary<Iri, IKimEntity>();
        Dictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>> annotations = new Dictionary<Iri, IReadOnlyCollection<IRuntimeKimAnnotation>>();

        foreach (IOWLNamedIndividualParseResult owlNamedIndividual in allNamedIndividualsForTypeOfKimEntity)
        {
            if (!createdKimEntitiesWhichActAsAnIndividual.TryGetValue(owlNamedIndividual.Iri, out IKimEntity? createdIndividual))
            {
                createdIndividual = CreateKimEntityForNamedIndividual(typeOfKimEntity, owlNamedIndividual, transitivePropertiesForTypeOfKimEntity);
                createdKimEntitiesWhichActAsAnIndividual.Add(owlNamedIndividual.Iri, createdIndividual);
            }

            createdIndividuals.Add(owlNamedIndividual.Iri, createdIndividual);

            if (!createdAnnotationsForAnIndividual.TryGetValue(owlNamedIndividual.Iri, out IReadOnlyCollection<IRuntimeKimAnnotation>? annotation))
            {
                ParsedAnnotationVisitor parsedAnnotationVisitor = new ParsedAnnotationVisitor();
                foreach (IParsedAnnotation parsedAnnotation in owlNamedIndividual.AllParsedAnnotations)
                {
                    parsedAnnotation.Accept(parsedAnnotationVisitor);
                }

                annotation = parsedAnnotationVisitor.RuntimeKimAnnotations;
                createdAnnotationsForAnIndividual.Add(owlNamedIndividual.Iri, annotation);
            }

            annotations.Add(owlNamedIndividual.Iri, annotation);
        }

        return (createdIndividuals, annotations);
    }

    /// <summary>
    /// Create the correct literal for the given <see cref="IOWLLiteral"/>.
    /// </summary>
    /// <param name="rdfLiteralValue">The raw rdf/xml value of a literal</param>
    /// <returns>The correctly generated object for the given <see cref="IOWLLiteral"/>.</returns>
    private static LiteralNode CreateLiteralNode(IOWLLiteral rdfLiteralValue)
    {
        return new LiteralNode(rdfLiteralValue.Value, new Uri(rdfLiteralValue.Datatype.Iri), true);
    }

    /// <summary>
    /// Create the correct UriNode for the given Uri.
    /// </summary>
    /// <param name="uri">The uri to create a Uri for.</param>
    /// <returns>The correctly generated Uri for the given Uri.</returns>
    private static UriNode CreateUriNode(Uri uri)
    {
        return new UriNode(uri);
    }

    /// <summary>
    /// Creates the correct value for the given <see cref="IParsedHasValueRestriction"/> and the given <see cref="PropertyInfo"/>.
    /// </summary>
    /// <param name="parsedHasValueRestriction">The has value restriction to parse the literal from.</param>
    /// <param name="cSharpPropertyInfoOfProperty">
    /// The Property info for which the corresponding value is now returned. This property info is requried to decide if the
    /// value belongs to a collection or not.
    /// </param>
    /// <returns>
    /// Returns the parsed literal of the parsed <see cref="IParsedHasValueRestriction"/>.
    /// </returns>
    private static dynamic GetParsedLiteralValueForParsedHasValueRestrictionOnLiteral(IParsedHasValueRestriction parsedHasValueRestriction, PropertyInfo cSharpPropertyInfoOfProperty)
    {
        dynamic parsedLiteralValue = parsedHasValueRestriction switch
        {
            IParsedBooleanValue parsedBooleanRestriction => parsedBooleanRestriction.ParsedLiteralValue,
            IParsedDateTimeValue parsedDate => parsedDate.ParsedLiteralValue,
            IParsedDoubleValue parsedDoubleRestriction => parsedDoubleRestriction.ParsedLiteralValue,
            IParsedFloatValue parsedFloatRestriction => parsedFloatRestriction.ParsedLiteralValue,
            IParsedLongValue parsedLongRestriction => parsedLongRestriction.ParsedLiteralValue,
            IParsedStringValue parsedStringRestriction => parsedStringRestriction.ParsedLiteralValue,
            IParsedULongValue parsedULongRestriction => parsedULongRestriction.ParsedLiteralValue,
            IParsedTaggedStringValue parsedTaggedStringRestriction => parsedTaggedStringRestriction.ParsedLiteralValue,
            _ => throw new NotSupportedException($"The given {parsedHasValueRestriction.GetType()} is not supported.")
        };

        // Determine the actual datatype.
        Type atomicTypeOfProperty = ReflectionHelpers.IsCollection(cSharpPropertyInfoOfProperty)
            ? ReflectionHelpers.RetrievePropertyAtomicType(cSharpPropertyInfoOfProperty)
            : cSharpPropertyInfoOfProperty.PropertyType;

        if (parsedLiteralValue.GetType() != atomicTypeOfProperty)
        {
            // If we have a nullable type, convert to the underlying type.
            Type? nullableType = Nullable.GetUnderlyingType(atomicTypeOfProperty);
            if (nullableType != null)
            {
                return Convert.ChangeType(parsedLiteralValue, nullableType);
            }

            return Convert.ChangeType(parsedLiteralValue, atomicTypeOfProperty);
        }

        return parsedLiteralValue;
    }

    /// <summary>
    /// Creates the <see cref="IKimEntity"/> for the given <see cref="IOWLNamedIndividual"/>
    /// </summary>
    /// <param name="typeOfKimEntity">The <see cref="Type"/> of type <see cref="IKimEntity"/> which provides which constructor should be invoked</param>
    /// <param name="owlNamedIndividual">The <see cref="IOWLNamedIndividual"/> wrapped by the KimEntity which should be initialized with the correct type of <see cref="IKimEntity"/>"/></param>
    /// <param name="transitivePropertiesForTypeOfKimEntity">A collection of the possible transitive properties for the type of the given KimEntity</param>
    /// <returns>A new <see cref="IKimEntity"/> of the given type</returns>
    private IKimEntity CreateKimEntityForNamedIndividual(
        Type typeOfKimEntity,
        IOWLNamedIndividualParseResult owlNamedIndividual,
        IReadOnlyCollection<RuntimeKimProperty> transitivePropertiesForTypeOfKimEntity)
    {
        this.irisOfNamedIndividualsSeen.Add(owlNamedIndividual.Iri);

        // Retrieve the expressions for all the owlNamedIndividuals.
        SortedList<int, dynamic?> constructorArgumentsForAnonymousIndividual =
            this.DeterminedValueForEachProperty(typeOfKimEntity, owlNamedIndividual, transitivePropertiesForTypeOfKimEntity);

        // Invoke the constructor.
        IKimEntity individualKimEntity = (IKimEntity)Activator.CreateInstance(typeOfKimEntity, constructorArgumentsForAnonymousIndividual.Select(kvp => kvp.Value).ToArray())!;

        // Provide the KimEntity for properties, which still need their KimEntity for an owl individual.
        // Set the instance for all the classes which implemented the property, but did not have access to the actual individualKimEntity instance.
        this.unfilledPropertyCollection.ProvideClassInstanceForUnfilledPropertiesWhichRequireTheProvidedClassInstance(owlNamedIndividual.Iri, individualKimEntity);

        return individualKimEntity;
    }

    /// <summary>
    /// Determines the values for each property for the given owl named individual.
    /// </summary>
    /// <param name="typeOfKimEntity">The name of type pof the <see cref="IOWLNamedIndividual"/></param>
    /// <param name="owlNamedIndividual">The <see cref="IOWLNamedIndividual"/></param>
    /// <param name="transitivePropertiesForTypeOfKimEntity">The transitive properties of the type of the kim entity.</param>
    /// <returns>
    /// A sorted list, the key is the order of a property, the value is the value for that property.
    /// </returns>
    private SortedList<int, dynamic?> DeterminedValueForEachProperty(
        Type typeOfKimEntity,
        IOWLNamedIndividualParseResult owlNamedIndividual,
        IReadOnlyCollection<RuntimeKimProperty> transitivePropertiesForTypeOfKimEntity)
    {
        // Retrieve the ordered properties of the type.
        List<ValueTuple<PropertyInfo, Iri>> orderedPropertiesOfType = ReflectionHelpers.GetOrderedPropertiesOfType(typeOfKimEntity);

        // Initializing this dictionary with ToDictionary seems to be weird, but this saves iterations over each combination of the property collections.
        Dictionary<Iri, IriWithPropertyInfoValueAndOrder> iriWithPropertyInfoAndValueCollection =
            orderedPropertiesOfType
                .Select((t, order) => new IriWithPropertyInfoValueAndOrder(t.Item2, t.Item1, order))
                .ToDictionary(iriWithPropertyInfoAndValue => iriWithPropertyInfoAndValue.Iri, iriWithPropertyInfoAndValue => iriWithPropertyInfoAndValue);

        // Make the kimEntity also understand the iriString.
        // This is required, since the generated IKimEntities also have a property for the Iri of an owl:NamedIndividual.
        if (iriWithPropertyInfoAndValueCollection.TryGetValue(IriConfig.IriPropertyIri, out IriWithPropertyInfoValueAndOrder iriWithPropertyInfoValueAndOrder))
        {
            iriWithPropertyInfoValueAndOrder.PropertyValue = owlNamedIndividual.Iri.IriString;
        }

        foreach (KeyValuePair<IOWLDataProperty, List<IParsedLiteral>> kvp in owlNamedIndividual.DataValues)
        {
            MapRestrictions(kvp.Key, kvp.Value);
        }

        foreach (KeyValuePair<IOWLObjectProperty, List<IParsedNamedIndividual>> kvp in owlNamedIndividual.ObjectValues)
        {
            MapRestrictions(kvp.Key, kvp.Value);
        }

        // Set the default value for properties of KimEntity, for which no values where given in the ontology.
        foreach (KeyValuePair<Iri, IriWithPropertyInfoValueAndOrder> iriWithPropertyInfoAndValue in iriWithPropertyInfoAndValueCollection
                     .Where(iriWithPropertyValue => iriWithPropertyValue.Value.PropertyValue == null).ToList())
        {
            iriWithPropertyInfoAndValue.Value.PropertyValue = ToKimEntityActingAsIndividualConverter.CreateDefaultValueForTypeOfProperty(iriWithPropertyInfoAndValue.Value.PropertyInfo);
        }

        SortedList<int, dynamic?> retVal = new SortedList<int, dynamic?>();

        foreach (KeyValuePair<Iri, IriWithPropertyInfoValueAndOrder> iriWithPropertyValue in iriWithPropertyInfoAndValueCollection)
        {
            retVal.Add(iriWithPropertyValue.Value.Order, iriWithPropertyValue.Value.PropertyValue);
        }

        return retVal;

        void MapRestrictions<TRestriction>(IOWLProperty property, IEnumerable<TRestriction> values)
            where TRestriction : IParsedHasValueRestriction
        {
            bool isDataProperty = property is IOWLDataProperty;

            var iriOfProperty = property.Iri;

            // Locate the transitive property corresponding to the Iri of the given property.
            RuntimeKimProperty? transitiveProperty = transitivePropertiesForTypeOfKimEntity.SingleOrDefault(p => p.Iri.Equals(property.Iri));

            // If no transitive property was found, the values are stored as open ended properties.
            if (transitiveProperty == null)
            {
                // Store the open ended property initializer
                if (!iriWithPropertyInfoAndValueCollection.TryGetValue(AdditionalPropertiesConfig.AdditionalPropertiesPropertyIri,
                        out IriWithPropertyInfoValueAndOrder? openEndedProp))
                {
                    return;
                }

                // Initialize the list to store our open ended properties:
                if (openEndedProp.PropertyValue == null)
                {
                    openEndedProp.PropertyValue = new List<(string dataValueInRdfXmlFormat, INode dataValueInGraphNodeFormat)>();
                }

                // These properties are open ended, meaning we only have a list of values, meaning we create a key value collection.
                // First we retrieve the list we will add things to.
                NullableHelper.Required(openEndedProp.PropertyValue as List<(string dataValueInRdfXmlFormat, INode dataValueInGraphNodeFormat)>).AddRange(isDataProperty
                    ? from hasValueRestrictionOnLiteral in (List<IParsedLiteral>)(object)values
                        select (iriOfProperty.ToString(), (INode)CreateLiteralNode(hasValueRestrictionOnLiteral.Literal))
                    : from hasNamedIndividualRestriction in (List<IParsedNamedIndividual>)(object)values
                        select (iriOfProperty.ToString(), (INode)CreateUriNode(new Uri(hasNamedIndividualRestriction.Individual.Iri))));

                return;
            }

            if (!iriWithPropertyInfoAndValueCollection.TryGetValue(iriOfProperty, out IriWithPropertyInfoValueAndOrder? forProperty))
            {
                return;
            }

            // Create either a collection or a single value and retrieve the value for the parsed restriction on the individual.
            if (!ReflectionHelpers.IsCollection(forProperty.PropertyInfo))
            {
                iriWithPropertyInfoAndValueCollection[iriOfProperty].PropertyValue = isDataProperty
                    ? ToKimEntityActingAsIndividualConverter.GetParsedLiteralValueForParsedHasValueRestrictionOnLiteral(((List<IParsedLiteral>)(object)values!).Single(),
                        forProperty.PropertyInfo)
                    : this.GetKimEntityWhichActsAsIndividualForHasNamedIndividualRestriction(((List<IParsedNamedIndividual>)(object)values!).Single(), forProperty.PropertyInfo,
                        owlNamedIndividual.Iri);
            }
            else
            {
                Type atomicTypeOfProperty = ReflectionHelpers.RetrievePropertyAtomicType(forProperty.PropertyInfo);
                var listForAtomicType = ReflectionHelpers.CreateListOfType(atomicTypeOfProperty);

                if (isDataProperty)
                {
                    ((List<IParsedLiteral>)(object)values!).ForEach(singleRestriction =>
                        listForAtomicType.Add(ToKimEntityActingAsIndividualConverter.GetParsedLiteralValueForParsedHasValueRestrictionOnLiteral(singleRestriction, forProperty.PropertyInfo)));
                }
                else
                {
                    ((List<IParsedNamedIndividual>)(object)values!).ForEach(singleRestriction =>
                    {
                        IKimEntity? hasHumanResourceAttributes = this.GetKimEntityWhichActsAsIndividualForHasNamedIndividualRestriction(singleRestriction,
                            forProperty.PropertyInfo, owlNamedIndividual.Iri);

                        if (hasHumanResourceAttributes != null)
                        {
                            listForAtomicType.Add(hasHumanResourceAttributes);
                        }
                    });
                }

                iriWithPropertyInfoAndValueCollection[iriOfProperty].PropertyValue = listForAtomicType;
            }
        }
    }

    /// <summary>
    /// Retrieves the <see cref="IKimEntity"/> corresponding to the <see cref="IParsedHasValueRestriction"/> of the <see cref="Iri"/> which is part
    /// of an object property restriction - in owl the following owl construct:
    /// owl:NamedIndividual owl:hasValueRestriction [
    ///     owl:someValueRestriction some:Individual
    /// ]
    /// </summary>
    /// <param name="parsedNamedIndividual">The parsed <see cref="IOWLNamedIndividual"/> which assoicates this <see cref="Iri"/></param>
    /// <param name="cSharpPropertyInfoOfProperty">
    /// The corresponding propertyInfo of the property. This might belong to a collection or a single entry, depending
    /// the owl:cardinality IParsedHasValueRestriction
    /// </param>
    /// <param name="iriOfNamedIndividualToWhichPropertyBelongs">
    /// The iri of the named individual to which the propery info value belongs.
    /// Required when the IKimEntity is not created yet and the creation of the property is postponed.
    /// Later on the reference to the KimEntity can be set, when the owning KimEntity has been created.
    /// </param>
    /// <returns>
    /// The IKimEntity which has been created for an Individual, which is the child of a object restiction on a property,
    /// or null if it has not been created yet.
    /// </returns>
    private IKimEntity? GetKimEntityWhichActsAsIndividualForHasNamedIndividualRestriction(IParsedNamedIndividual parsedNamedIndividual, PropertyInfo cSharpPropertyInfoOfProperty,
        Iri iriOfNamedIndividualToWhichPropertyBelongs)
    {
        // If the KimEntity has already been created, return it.
        if (this.irisOfNamedIndividualsSeen.Contains(parsedNamedIndividual.Individual.Iri))
        {
            if (this.createdKimEntitiesWhichActAsAnIndividual.TryGetValue(parsedNamedIndividual.Individual.Iri, out IKimEntity? createdIndividual))
            {
                return createdIndividual;
            }
            else
            {
                this.unfilledPropertyCollection.AddUnfilledProperty(parsedNamedIndividual.Individual.Iri, cSharpPropertyInfoOfProperty, iriOfNamedIndividualToWhichPropertyBelongs);
                return null;
            }
        }

        this.unfilledPropertyCollection.AddUnfilledProperty(parsedNamedIndividual.Individual.Iri, cSharpPropertyInfoOfProperty, iriOfNamedIndividualToWhichPropertyBelongs);

        return null;
    }

    /// <summary>
    /// Helper record with info about the order of the property, the property info for the property and a dynamic value storing the
    /// value which has been set for an property.
    /// </summary>
    /// <param name="Iri">The iri with which the following properties are associated</param>
    /// <param name="PropertyInfo">The reflection type of a property</param>
    /// <param name="Order">The order of the property</param>
    private record IriWithPropertyInfoValueAndOrder(Iri Iri, PropertyInfo PropertyInfo, int Order)
    {
        /// <summary>
        /// The parsed owl value which has been set for a property
        /// </summary>
        public dynamic? PropertyValue { get; set; }
    }
}
