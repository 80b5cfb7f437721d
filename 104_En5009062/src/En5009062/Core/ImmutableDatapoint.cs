/*
 * Holds one datapoint entity of an RDF-based model as a read-only object, with literal values and
 * links to other model entities fixed by the constructor or by a copy method. These are exposed
 * through getter-only public properties that carry Iri, Order and LiteralType attributes.
 * Collection getters and the _iri getter pass their field through
 * KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked, while the nullable scalars and the single
 * protocol link return the field directly. Each IDatapoint member is implemented explicitly by
 * forwarding to the matching typed property. Two copy paths build a new instance from this object
 * or from a mutable datapoint: each opens a CopyToEntityScope, registers the new target first,
 * rebuilds every literal list and routes every linked entity through the scope, then fills the
 * target through private setters.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using En5009062.Tag;
using VDS.RDF;

namespace En5009062.Core;

using Ontology.Cyteza;
using Unions;

/// <summary>
/// The class-level Iri attribute binds the type to one ontology class, as the property-level Iri
/// attributes bind members to predicates. The long interface list lets one instance be handed out
/// as a datapoint, a point, a thing in two namespaces, a code-generated entity or a bakeable
/// entity, in both the general and the immutable interface forms.
/// </summary>
[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Datapoint")]
public class ImmutableDatapoint : UniqueKimInstance, IImmutableDatapoint, IDatapoint, IPoint, IThing, IKimEntity,
    Cyteza.Kim.Kim.Predefined.Owl.IThing, ICodeGeneratedEntity, IKimEntityWithTemplates, IImmutablePoint, IImmutableThing,
    IImmutableKimEntity, Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, ICodeGeneratedImmutableEntity, IKimBakeable
{
    /// <summary>
    /// Untyped (string, INode?) pairs kept next to the typed fields. The INode half may be null,
    /// and the copy methods rebuild only the outer list, so copies share the same node objects.
    /// </summary>
    private IReadOnlyCollection<(string, INode?)>? additionalproperties;

    /// <summary>
    /// Backing store for _iri. Both copy methods carry the string over unchanged, so a copy has the
    /// same identifier text as its source.
    /// </summary>
    private string? iri;

    /// <summary>
    /// Plain string literals. A copy gets a new list that holds the same string instances.
    /// </summary>
    private IReadOnlyCollection<string>? comment;

    /// <summary>
    /// Language-tagged literals. A copy gets a new list, but the ILanguageTaggedString objects
    /// inside it are the same instances as the source's.
    /// </summary>
    private IReadOnlyCollection<ILanguageTaggedString>? description;

    /// <summary>
    /// Stored as long? while the property declares xsd:unsignedShort, so every value from 0 to
    /// 65535 fits. Null means no value was given.
    /// </summary>
    private long? interfaceObjectType;

    /// <summary>
    /// Nullable bound held as double although the property declares xsd:decimal. Null means the
    /// bound is absent, not zero.
    /// </summary>
    private double? maximum;

    private double? minimum;

    /// <summary>
    /// A collection of longs, so a datapoint may carry zero, one or several of these addresses. A
    /// copy receives a new list of the same numbers.
    /// </summary>
    private IReadOnlyCollection<long>? nonKNXmappingAddress;

    private IReadOnlyCollection<string>? pointName;

    /// <summary>
    /// Declared as xsd:unsignedByte (0 to 255) but held in a long?. Null is distinct from 0.
    /// </summary>
    private long? propertyIdentifier;

    /// <summary>
    /// Tri-state flag: null means unstated, which is not the same as false. Writable below follows
    /// the same rule.
    /// </summary>
    private bool? readable;

    private IReadOnlyCollection<ILanguageTaggedString>? title;

    private bool? writable;

    /// <summary>
    /// From here to overrides, every relation field holds immutable entity interfaces, so an
    /// instance only ever points at immutable objects. The copy methods rebuild each of these lists
    /// entry by entry through the copy scope.
    /// </summary>
    private IReadOnlyCollection<IImmutablePhenomenonQualityKind>? actsOnPhenomenonQualityKind;

    private IReadOnlyCollection<IImmutableEquipmentQualityKind>? adjustsEquipmentQualityKind;

    private IReadOnlyCollection<IImmutableFunctionalBlock>? composes;

    private IReadOnlyCollection<IImmutableFunctionalBlock>? composesInput;

    private IReadOnlyCollection<IImmutableFunctionalBlock>? composesOutput;

    private IReadOnlyCollection<IImmutableDatapointType>? datapointType;

    private IReadOnlyCollection<IImmutableOperationKind>? hasOperationKind;

    private IReadOnlyCollection<IImmutablePointInterface>? hasPointInterface;

    private IReadOnlyCollection<IImmutableQualityKind>? hasQualityKind;

    /// <summary>
    /// Datapoint-to-datapoint links such as this one (and influences, isChangedValueOf,
    /// isDescriptionOf, isHeartBeatOf, isMetaDataOf, isMinimalRepetitionTimeOf, overrides) can form
    /// cycles. For example, A influences B while B overrides A. This is why copying registers the
    /// target before walking links.
    /// </summary>
    private IReadOnlyCollection<IImmutableDatapoint>? hasStatus;

    /// <summary>
    /// Elements are union-typed wrappers over operation kinds or quality kinds, copied through
    /// their own union copy method.
    /// </summary>
    private IReadOnlyCollection<IImmutableOperationKindOrIImmutableQualityKind>? hasTagSet;

    private IReadOnlyCollection<IImmutableDatapoint>? influences;

    private IReadOnlyCollection<IImmutableDatapoint>? isChangedValueOf;

    private IReadOnlyCollection<IImmutableDatapoint>? isDescriptionOf;

    private IReadOnlyCollection<IImmutableDatapoint>? isHeartBeatOf;

    private IReadOnlyCollection<IImmutableDatapoint>? isMetaDataOf;

    private IReadOnlyCollection<IImmutableDatapoint>? isMinimalRepetitionTimeOf;

    private IReadOnlyCollection<IImmutableEquipmentQualityKind>? measuresEquipmentQualityKind;

    private IReadOnlyCollection<IImmutablePhenomenonQualityKind>? observesPhenomenonQualityKind;

    private IReadOnlyCollection<IImmutableTrade>? operatesForTrade;

    /// <summary>
    /// The only single-valued link; every other relation is a collection. The copy methods
    /// therefore test it for null instead of mapping over it.
    /// </summary>
    private IImmutableProtocol? operatesOnProtocol;

    private IReadOnlyCollection<IImmutableDatapoint>? overrides;

    /// <summary>
    /// Stores every argument exactly as passed, including nulls. It makes no copy of the
    /// collections and checks nothing, so the instance shares whatever collection objects the
    /// caller supplied.
    /// </summary>
    public ImmutableDatapoint(
        IReadOnlyCollection<(string, INode?)>? additionalproperties,
        string? iri,
        IReadOnlyCollection<string>? comment,
        IReadOnlyCollection<ILanguageTaggedString>? description,
        long? interfaceObjectType,
        double? maximum,
        double? minimum,
        IReadOnlyCollection<long>? nonKNXmappingAddress,
        IReadOnlyCollection<string>? pointName,
        long? propertyIdentifier,
        bool? readable,
        IReadOnlyCollection<ILanguageTaggedString>? title,
        bool? writable,
        IReadOnlyCollection<IImmutablePhenomenonQualityKind>? actsOnPhenomenonQualityKind,
        IReadOnlyCollection<IImmutableEquipmentQualityKind>? adjustsEquipmentQualityKind,
        IReadOnlyCollection<IImmutableFunctionalBlock>? composes,
        IReadOnlyCollection<IImmutableFunctionalBlock>? composesInput,
        IReadOnlyCollection<IImmutableFunctionalBlock>? composesOutput,
        IReadOnlyCollection<IImmutableDatapointType>? datapointType,
        IReadOnlyCollection<IImmutableOperationKind>? hasOperationKind,
        IReadOnlyCollection<IImmutablePointInterface>? hasPointInterface,
        IReadOnlyCollection<IImmutableQualityKind>? hasQualityKind,
        IReadOnlyCollection<IImmutableDatapoint>? hasStatus,
        IReadOnlyCollection<IImmutableOperationKindOrIImmutableQualityKind>? hasTagSet,
        IReadOnlyCollection<IImmutableDatapoint>? influences,
        IReadOnlyCollection<IImmutableDatapoint>? isChangedValueOf,
        IReadOnlyCollection<IImmutableDatapoint>? isDescriptionOf,
        IReadOnlyCollection<IImmutableDatapoint>? isHeartBeatOf,
        IReadOnlyCollection<IImmutableDatapoint>? isMetaDataOf,
        IReadOnlyCollection<IImmutableDatapoint>? isMinimalRepetitionTimeOf,
        IReadOnlyCollection<IImmutableEquipmentQualityKind>? measuresEquipmentQualityKind,
        IReadOnlyCollection<IImmutablePhenomenonQualityKind>? observesPhenomenonQualityKind,
        IReadOnlyCollection<IImmutableTrade>? operatesForTrade,
        IImmutableProtocol? operatesOnProtocol,
        IReadOnlyCollection<IImmutableDatapoint>? overrides
    )
    {
        this.additionalproperties = additionalproperties;
        this.iri = iri;
        this.comment = comment;
        this.description = description;
        this.interfaceObjectType = interfaceObjectType;
        this.maximum = maximum;
        this.minimum = minimum;
        this.nonKNXmappingAddress = nonKNXmappingAddress;
        this.pointName = pointName;
        this.propertyIdentifier = propertyIdentifier;
        this.readable = readable;
        this.title = title;
        this.writable = writable;
        this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
        this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
        this.composes = composes;
        this.composesInput = composesInput;
        this.composesOutput = composesOutput;
        this.datapointType = datapointType;
        this.hasOperationKind = hasOperationKind;
        this.hasPointInterface = hasPointInterface;
        this.hasQualityKind = hasQualityKind;
        this.hasStatus = hasStatus;
        this.hasTagSet = hasTagSet;
        this.influences = influences;
        this.isChangedValueOf = isChangedValueOf;
        this.isDescriptionOf = isDescriptionOf;
        this.isHeartBeatOf = isHeartBeatOf;
        this.isMetaDataOf = isMetaDataOf;
        this.isMinimalRepetitionTimeOf = isMinimalRepetitionTimeOf;
        this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
        this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
        this.operatesForTrade = operatesForTrade;
        this.operatesOnProtocol = operatesOnProtocol;
        this.overrides = overrides;
    }

#pragma warning disable CS8618
    private ImmutableDatapoint()
#pragma warning restore CS8618
    {
    }

    /// <summary>
    /// Order values rise in declaration order, from 178 here to 558 on Overrides, and Iri names the
    /// predicate each property maps to.
    /// </summary>
    [Order(178)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public IReadOnlyCollection<(string, INode?)>? _additionalProperties
    {
        // The getter routes the field through KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked.
        // The copy methods read through these getters, so whatever the helper returns is what gets
        // cloned.
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(additionalproperties);
        private set => additionalproperties = value;
    }

    /// <summary>
    /// Unlike the other scalar-like members, this single string also goes through the helper in its
    /// getter.
    /// </summary>
    [Order(187)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string? _iri
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(iri);
        private set => iri = value;
    }

    /// <summary>
    /// LiteralType records xsd:string as the datatype of each element; the property itself holds a
    /// collection of them.
    /// </summary>
    [Order(196)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public IReadOnlyCollection<string>? Comment
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(comment);
        private set => comment = value;
    }

    /// <summary>
    /// Typed as rdfs:Literal and held as language-tagged strings, so each entry keeps its language
    /// tag.
    /// </summary>
    [Order(206)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IReadOnlyCollection<ILanguageTaggedString>? Description
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(description);
        private set => description = value;
    }

    /// <summary>
    /// Nullable scalar properties (InterfaceObjectType, Maximum, Minimum, PropertyIdentifier,
    /// Readable, Writable) return their field directly, without the helper used by collections.
    /// </summary>
    [Order(216)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#unsignedShort")]
    public long? InterfaceObjectType
    {
        // Returns the stored value unchanged, null included.
        get => interfaceObjectType;
        private set => interfaceObjectType = value;
    }

    /// <summary>
    /// Declared xsd:decimal in LiteralType but exposed as double?.
    /// </summary>
    [Order(226)]
    [Iri("https://www.w3.org/2019/wot/json-schema#maximum")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#decimal")]
    public double? Maximum
    {
        get => maximum;
        private set => maximum = value;
    }

    /// <summary>
    /// No relation between Minimum and Maximum is checked here; each is stored and returned as
    /// given.
    /// </summary>
    [Order(236)]
    [Iri("https://www.w3.org/2019/wot/json-schema#minimum")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#decimal")]
    public double? Minimum
    {
        get => minimum;
        private set => minimum = value;
    }

    /// <summary>
    /// xsd:integer literals held as long values in a collection.
    /// </summary>
    [Order(246)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#integer")]
    public IReadOnlyCollection<long>? NonKNXmappingAddress
    {
        // Like the other collection getters, the result can only be used by the copy methods if it
        // is not null, because they call ToList on it.
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(nonKNXmappingAddress);
        private set => nonKNXmappingAddress = value;
    }

    /// <summary>
    /// Plain string literals under the pointName predicate; the collection may hold several names.
    /// </summary>
    [Order(256)]
    [Iri("http://schema.cyteza.org/2020/ontology/mac#pointName")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public IReadOnlyCollection<string>? PointName
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(pointName);
        private set => pointName = value;
    }

    /// <summary>
    /// PropertyIdentifier follows the same direct-return rule as InterfaceObjectType.
    /// </summary>
    [Order(266)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#propertyIdentifier")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#unsignedByte")]
    public long? PropertyIdentifier
    {
        get => propertyIdentifier;
        private set => propertyIdentifier = value;
    }

    /// <summary>
    /// Readable and Writable are independent nullable flags; nothing here ties one to the other.
    /// </summary>
    [Order(276)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#readable")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
    public bool? Readable
    {
        get => readable;
        private set => readable = value;
    }

    /// <summary>
    /// Same language-tagged form as Description, under a different predicate.
    /// </summary>
    [Order(286)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IReadOnlyCollection<ILanguageTaggedString>? Title
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(title);
        private set => title = value;
    }

    [Order(296)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#writable")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
    public bool? Writable
    {
        get => writable;
        private set => writable = value;
    }

    /// <summary>
    /// Relation properties from here on expose IReadOnlyCollection of the immutable element
    /// interface. The private setter is used only by the copy methods.
    /// </summary>
    [Order(306)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
    public IReadOnlyCollection<IImmutablePhenomenonQualityKind>? ActsOnPhenomenonQualityKind
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(actsOnPhenomenonQualityKind);
        private set => actsOnPhenomenonQualityKind = value;
    }

    /// <summary>
    /// The explicit IDatapoint member returns the same collection object. This compiles because
    /// IReadOnlyCollection&lt;T&gt; is covariant, so a collection of
    /// IImmutablePhenomenonQualityKind is usable as one of IPhenomenonQualityKind without copying.
    /// </summary>
    IReadOnlyCollection<IPhenomenonQualityKind>? IDatapoint.ActsOnPhenomenonQualityKind =>
        ActsOnPhenomenonQualityKind;

    /// <summary>
    /// Shares the element type with MeasuresEquipmentQualityKind but maps to a different predicate
    /// IRI.
    /// </summary>
    [Order(318)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
    public IReadOnlyCollection<IImmutableEquipmentQualityKind>? AdjustsEquipmentQualityKind
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(adjustsEquipmentQualityKind);
        private set => adjustsEquipmentQualityKind = value;
    }

    /// <summary>
    /// Same covariant pass-through as the other explicit IDatapoint members.
    /// </summary>
    IReadOnlyCollection<IEquipmentQualityKind>? IDatapoint.AdjustsEquipmentQualityKind => AdjustsEquipmentQualityKind;

    /// <summary>
    /// Composes, ComposesInput and ComposesOutput all hold functional blocks and differ only in
    /// predicate and Order.
    /// </summary>
    [Order(330)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#composes")]
    public IReadOnlyCollection<IImmutableFunctionalBlock>? Composes
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(composes);
        private set => composes = value;
    }

    /// <summary>
    /// Returns Composes through IReadOnlyCollection&lt;T&gt; covariance; no list is built.
    /// </summary>
    IReadOnlyCollection<IFunctionalBlock>? IDatapoint.Composes => Composes;

    [Order(342)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#composesInput")]
    public IReadOnlyCollection<IImmutableFunctionalBlock>? ComposesInput
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(composesInput);
        private set => composesInput = value;
    }

    IReadOnlyCollection<IFunctionalBlock>? IDatapoint.ComposesInput => ComposesInput;

    [Order(354)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#composesOutput")]
    public IReadOnlyCollection<IImmutableFunctionalBlock>? ComposesOutput
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(composesOutput);
        private set => composesOutput = value;
    }

    IReadOnlyCollection<IFunctionalBlock>? IDatapoint.ComposesOutput => ComposesOutput;

    /// <summary>
    /// Datapoint types linked to this point, copied through CopyToIImmutableDatapointType during
    /// cloning.
    /// </summary>
    [Order(366)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#datapointType")]
    public IReadOnlyCollection<IImmutableDatapointType>? DatapointType
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(datapointType);
        private set => datapointType = value;
    }

    /// <summary>
    /// Covariant pass-through of DatapointType.
    /// </summary>
    IReadOnlyCollection<IDatapointType>? IDatapoint.DatapointType =>
        DatapointType;

    /// <summary>
    /// Operation kinds; HasTagSet below can also hold operation kinds, but through a union wrapper.
    /// </summary>
    [Order(378)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasOperationKind")]
    public IReadOnlyCollection<IImmutableOperationKind>? HasOperationKind
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasOperationKind);
        private set => hasOperationKind = value;
    }

    IReadOnlyCollection<IOperationKind>? IDatapoint.HasOperationKind => HasOperationKind;

    /// <summary>
    /// Its Iri is under the tag namespace, unlike the core-namespace predicates around it.
    /// </summary>
    [Order(390)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointInterface")]
    public IReadOnlyCollection<IImmutablePointInterface>? HasPointInterface
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasPointInterface);
        private set => hasPointInterface = value;
    }

    IReadOnlyCollection<IPointInterface>? IDatapoint.HasPointInterface => HasPointInterface;

    /// <summary>
    /// Quality kinds in their general form; the phenomenon and equipment variants have their own
    /// properties.
    /// </summary>
    [Order(402)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
    public IReadOnlyCollection<IImmutableQualityKind>? HasQualityKind
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasQualityKind);
        private set => hasQualityKind = value;
    }

    IReadOnlyCollection<IQualityKind>? IDatapoint.HasQualityKind => HasQualityKind;

    /// <summary>
    /// Links to other datapoints. When copying, each entry goes through a datapoint copy method, so
    /// cloning one datapoint can reach every datapoint connected through these links.
    /// </summary>
    [Order(414)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasStatus")]
    public IReadOnlyCollection<IImmutableDatapoint>? HasStatus
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasStatus);
        private set => hasStatus = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.HasStatus => HasStatus;

    /// <summary>
    /// Each element may wrap either an operation kind or a quality kind.
    /// </summary>
    [Order(426)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet")]
    public IReadOnlyCollection<IImmutableOperationKindOrIImmutableQualityKind>? HasTagSet
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasTagSet);
        private set => hasTagSet = value;
    }

    /// <summary>
    /// Covariance again lets the immutable union interface stand in for
    /// IOperationKindOrIQualityKind.
    /// </summary>
    IReadOnlyCollection<IOperationKindOrIQualityKind>? IDatapoint.HasTagSet => HasTagSet;

    /// <summary>
    /// Datapoint-valued; see HasStatus for how copying follows these links.
    /// </summary>
    [Order(438)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#influences")]
    public IReadOnlyCollection<IImmutableDatapoint>? Influences
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(influences);
        private set => influences = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.Influences => Influences;

    /// <summary>
    /// Datapoint-valued link with the same copy treatment as HasStatus.
    /// </summary>
    [Order(450)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isChangedValueOf")]
    public IReadOnlyCollection<IImmutableDatapoint>? IsChangedValueOf
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isChangedValueOf);
        private set => isChangedValueOf = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.IsChangedValueOf => IsChangedValueOf;

    /// <summary>
    /// Datapoint-valued link with the same copy treatment as HasStatus.
    /// </summary>
    [Order(462)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isDescriptionOf")]
    public IReadOnlyCollection<IImmutableDatapoint>? IsDescriptionOf
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isDescriptionOf);
        private set => isDescriptionOf = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.IsDescriptionOf => IsDescriptionOf;

    /// <summary>
    /// Datapoint-valued link with the same copy treatment as HasStatus.
    /// </summary>
    [Order(474)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isHeartBeatOf")]
    public IReadOnlyCollection<IImmutableDatapoint>? IsHeartBeatOf
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isHeartBeatOf);
        private set => isHeartBeatOf = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.IsHeartBeatOf => IsHeartBeatOf;

    /// <summary>
    /// Datapoint-valued link with the same copy treatment as HasStatus.
    /// </summary>
    [Order(486)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isMetaDataOf")]
    public IReadOnlyCollection<IImmutableDatapoint>? IsMetaDataOf
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isMetaDataOf);
        private set => isMetaDataOf = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.IsMetaDataOf => IsMetaDataOf;

    /// <summary>
    /// Datapoint-valued link with the same copy treatment as HasStatus.
    /// </summary>
    [Order(498)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isMinimalRepetitionTimeOf")]
    public IReadOnlyCollection<IImmutableDatapoint>? IsMinimalRepetitionTimeOf
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isMinimalRepetitionTimeOf);
        private set => isMinimalRepetitionTimeOf = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.IsMinimalRepetitionTimeOf => IsMinimalRepetitionTimeOf;

    /// <summary>
    /// Equipment quality kinds under the measures predicate.
    /// </summary>
    [Order(510)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
    public IReadOnlyCollection<IImmutableEquipmentQualityKind>? MeasuresEquipmentQualityKind
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(measuresEquipmentQualityKind);
        private set => measuresEquipmentQualityKind = value;
    }

    IReadOnlyCollection<IEquipmentQualityKind>? IDatapoint.MeasuresEquipmentQualityKind => MeasuresEquipmentQualityKind;

    /// <summary>
    /// Phenomenon quality kinds under the observes predicate; ActsOnPhenomenonQualityKind uses the
    /// same element type.
    /// </summary>
    [Order(522)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
    public IReadOnlyCollection<IImmutablePhenomenonQualityKind>? ObservesPhenomenonQualityKind
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(observesPhenomenonQualityKind);
        private set => observesPhenomenonQualityKind = value;
    }

    IReadOnlyCollection<IPhenomenonQualityKind>? IDatapoint.ObservesPhenomenonQualityKind => ObservesPhenomenonQualityKind;

    /// <summary>
    /// Trades under the tag namespace.
    /// </summary>
    [Order(534)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
    public IReadOnlyCollection<IImmutableTrade>? OperatesForTrade
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(operatesForTrade);
        private set => operatesForTrade = value;
    }

    IReadOnlyCollection<ITrade>? IDatapoint.OperatesForTrade => OperatesForTrade;

    /// <summary>
    /// The single-valued link is returned directly, without the helper; null means no protocol.
    /// </summary>
    [Order(546)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol")]
    public IImmutableProtocol? OperatesOnProtocol
    {
        get => operatesOnProtocol;
        private set => operatesOnProtocol = value;
    }
    /// <summary>
    /// For a single reference, no covariance is needed; IImmutableProtocol converts to IProtocol by
    /// an implicit reference conversion.
    /// </summary>
    IProtocol? IDatapoint.OperatesOnProtocol => OperatesOnProtocol;

    /// <summary>
    /// Datapoint-valued link with the same copy treatment as HasStatus.
    /// </summary>
    [Order(558)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#overrides")]
    public IReadOnlyCollection<IImmutableDatapoint>? Overrides
    {
        get => KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(overrides);
        private set => overrides = value;
    }

    IReadOnlyCollection<IDatapoint>? IDatapoint.Overrides => Overrides;

    /// <summary>
    /// The only publicly settable member, so it can change after construction. Neither copy method
    /// sets it, so every copy starts with a null Template.
    /// </summary>
    public IKimTemplate? Template { get; set; }

    /// <summary>
    /// Builds a new immutable datapoint from this one. Each literal collection becomes a new
    /// read-only list, and each linked entity is replaced by whatever the copy scope returns for
    /// it. Other datapoints reached through links are cloned by their own
    /// CopyToIImmutableDatapoint, which calls GetOrCreateScope again.
    /// </summary>
    public IImmutableDatapoint CopyToIImmutableDatapoint()
    {
        // copy names the source and copyTo the target, so the body reads the same as
        // CopyFromIMutableDatapoint with copyFrom replaced by copy.
        var copy = this;
        // ReSharper disable once VariableHidesOuterVariable
        var copyTo = new ImmutableDatapoint();
        // The scope is disposed when the method exits, after every nested copy has run and the
        // result is ready. The using declaration ties its lifetime to the whole method body.
        using var ignored = CopyToEntityScope.GetOrCreateScope();
        // Registering the source-to-target pair before any linked entity is copied means that, if
        // a link leads back to this datapoint, the scope already holds copyTo while that nested
        // copy runs.
        ignored.RegisterCopy(copy, copyTo);
        // ToList builds a new list and AsReadOnly wraps it, so the copy never shares a collection
        // object with the source. If the getter returned null, ToList would throw
        // ArgumentNullException.
        var clonedAdditionalProperties = copy._additionalProperties.ToList().AsReadOnly();
        // Strings are immutable, so sharing the same reference is enough.
        var clonedIri = copy._iri;
        var clonedComment = copy.Comment.ToList().AsReadOnly();
        var clonedDescription = copy.Description.ToList().AsReadOnly();
        // Nullable value types copy by value, null included.
        var clonedInterfaceObjectType = copy.InterfaceObjectType;
        var clonedMaximum = copy.Maximum;
        var clonedMinimum = copy.Minimum;
        // A new read-only list holding the same long values.
        var clonedNonKNXmappingAddress = copy.NonKNXmappingAddress.ToList().AsReadOnly();
        var clonedPointName = copy.PointName.ToList().AsReadOnly();
        var clonedPropertyIdentifier = copy.PropertyIdentifier;
        var clonedReadable = copy.Readable;
        var clonedTitle = copy.Title.ToList().AsReadOnly();
        var clonedWritable = copy.Writable;
        // For each element, the element and its copy method group are handed to
        // CopyOrReturnExistingCopy, and the result is cast to the nullable element type. The
        // method group is passed, not called, here. The final ToList forces every nested copy to
        // run now, while the scope is open. For ActsOnPhenomenonQualityKind = [P, Q], the new list
        // holds the scope's results for P and then Q, in the same order.
        var clonedActsOnPhenomenonQualityKind = copy.ActsOnPhenomenonQualityKind
            .ToList().Select(propertyToCopy => (IImmutablePhenomenonQualityKind?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutablePhenomenonQualityKind)).ToList().AsReadOnly();
        // Same pattern as above, for adjusted equipment quality kinds.
        var clonedAdjustsEquipmentQualityKind = copy.AdjustsEquipmentQualityKind
            .ToList().Select(propertyToCopy => (IImmutableEquipmentQualityKind?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableEquipmentQualityKind)).ToList().AsReadOnly();
        // Composes, ComposesInput and ComposesOutput may list the same functional block. Each list
        // routes it through the same scope.
        var clonedComposes = copy.Composes
            .ToList().Select(propertyToCopy => (IImmutableFunctionalBlock?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableFunctionalBlock)).ToList().AsReadOnly();
        var clonedComposesInput = copy.ComposesInput
            .ToList().Select(propertyToCopy => (IImmutableFunctionalBlock?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableFunctionalBlock)).ToList().AsReadOnly();
        var clonedComposesOutput = copy.ComposesOutput
            .ToList().Select(propertyToCopy => (IImmutableFunctionalBlock?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableFunctionalBlock)).ToList().AsReadOnly();
        // Datapoint types go through CopyToIImmutableDatapointType, using the same scope.
        var clonedDatapointType = copy.DatapointType
            .ToList().Select(propertyToCopy => (IImmutableDatapointType?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapointType)).ToList().AsReadOnly();
        var clonedHasOperationKind = copy.HasOperationKind
            .ToList().Select(propertyToCopy => (IImmutableOperationKind?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableOperationKind)).ToList().AsReadOnly();
        // Point interfaces go through CopyToIImmutablePointInterface.
        var clonedHasPointInterface = copy.HasPointInterface
            .ToList().Select(propertyToCopy => (IImmutablePointInterface?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutablePointInterface)).ToList().AsReadOnly();
        var clonedHasQualityKind = copy.HasQualityKind
            .ToList().Select(propertyToCopy => (IImmutableQualityKind?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableQualityKind)).ToList().AsReadOnly();
        // Elements are datapoints, so CopyToIImmutableDatapoint recurses into them. A datapoint
        // listed in its own HasStatus meets the pair registered before any link was walked.
        var clonedHasStatus = copy.HasStatus
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        // The union wrapper supplies CopyToIImmutableOperationKindOrIImmutableQualityKind, so
        // either wrapped kind is copied through one method.
        var clonedHasTagSet = copy.HasTagSet
            .ToList().Select(propertyToCopy => (IImmutableOperationKindOrIImmutableQualityKind?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableOperationKindOrIImmutableQualityKind)).ToList().AsReadOnly();
        // Datapoint-valued links (Influences through IsMinimalRepetitionTimeOf, and Overrides) all
        // repeat the HasStatus recursion.
        var clonedInfluences = copy.Influences
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsChangedValueOf = copy.IsChangedValueOf
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsDescriptionOf = copy.IsDescriptionOf
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsHeartBeatOf = copy.IsHeartBeatOf
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsMetaDataOf = copy.IsMetaDataOf
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsMinimalRepetitionTimeOf = copy.IsMinimalRepetitionTimeOf
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        // Same pattern as above, for measured equipment quality kinds.
        var clonedMeasuresEquipmentQualityKind = copy.MeasuresEquipmentQualityKind
            .ToList().Select(propertyToCopy => (IImmutableEquipmentQualityKind?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableEquipmentQualityKind)).ToList().AsReadOnly();
        var clonedObservesPhenomenonQualityKind = copy.ObservesPhenomenonQualityKind
            .ToList().Select(propertyToCopy => (IImmutablePhenomenonQualityKind?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutablePhenomenonQualityKind)).ToList().AsReadOnly();
        // Trades go through CopyToIImmutableTrade.
        var clonedOperatesForTrade = copy.OperatesForTrade
            .ToList().Select(propertyToCopy => (IImmutableTrade?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableTrade)).ToList().AsReadOnly();
        // The single protocol link is tested for null first. Null stays null and never reaches the
        // scope; otherwise the protocol and its CopyToIImmutableProtocol go through the scope like
        // a collection element.
        var clonedOperatesOnProtocol = copy.OperatesOnProtocol == null
            ? null
            : (IImmutableProtocol?)ignored.CopyOrReturnExistingCopy(
                copy.OperatesOnProtocol, copy.OperatesOnProtocol.CopyToIImmutableProtocol);
        // The last relation clone; after it, every value the target needs is computed.
        var clonedOverrides = copy.Overrides
            .ToList().Select(propertyToCopy => (IImmutableDatapoint?)ignored.CopyOrReturnExistingCopy(
                propertyToCopy, propertyToCopy.CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        // Assignments come only after all clones exist. The private setters write the fields
        // directly, without going through the getter helper.
        copyTo._additionalProperties = clonedAdditionalProperties;
        copyTo._iri = clonedIri;
        copyTo.Comment = clonedComment;
        copyTo.Description = clonedDescription;
        copyTo.InterfaceObjectType = clonedInterfaceObjectType;
        copyTo.Maximum = clonedMaximum;
        copyTo.Minimum = clonedMinimum;
        copyTo.NonKNXmappingAddress = clonedNonKNXmappingAddress;
        copyTo.PointName = clonedPointName;
        copyTo.PropertyIdentifier = clonedPropertyIdentifier;
        copyTo.Readable = clonedReadable;
        copyTo.Title = clonedTitle;
        copyTo.Writable = clonedWritable;
        copyTo.ActsOnPhenomenonQualityKind = clonedActsOnPhenomenonQualityKind;
        copyTo.AdjustsEquipmentQualityKind = clonedAdjustsEquipmentQualityKind;
        copyTo.Composes = clonedComposes;
        copyTo.ComposesInput = clonedComposesInput;
        copyTo.ComposesOutput = clonedComposesOutput;
        copyTo.DatapointType = clonedDatapointType;
        copyTo.HasOperationKind = clonedHasOperationKind;
        copyTo.HasPointInterface = clonedHasPointInterface;
        copyTo.HasQualityKind = clonedHasQualityKind;
        copyTo.HasStatus = clonedHasStatus;
        copyTo.HasTagSet = clonedHasTagSet;
        copyTo.Influences = clonedInfluences;
        copyTo.IsChangedValueOf = clonedIsChangedValueOf;
        copyTo.IsDescriptionOf = clonedIsDescriptionOf;
        copyTo.IsHeartBeatOf = clonedIsHeartBeatOf;
        copyTo.IsMetaDataOf = clonedIsMetaDataOf;
        copyTo.IsMinimalRepetitionTimeOf = clonedIsMinimalRepetitionTimeOf;
        copyTo.MeasuresEquipmentQualityKind = clonedMeasuresEquipmentQualityKind;
        copyTo.ObservesPhenomenonQualityKind = clonedObservesPhenomenonQualityKind;
        copyTo.OperatesForTrade = clonedOperatesForTrade;
        // A null protocol from above is stored as null.
        copyTo.OperatesOnProtocol = clonedOperatesOnProtocol;
        copyTo.Overrides = clonedOverrides;
        // copyTo is the object registered in the scope, so any nested copy that reached this
        // datapoint points at this same instance.
        return copyTo;
    }

    /// <summary>
    /// Delegates the whole conversion to MutableDatapoint.CopyFromIImmutableDatapoint, passing this
    /// instance as the source.
    /// </summary>
    public IMutableDatapoint CopyToIMutableDatapoint()
    {
        return MutableDatapoint.CopyFromIImmutableDatapoint(this);
    }

    /// <summary>
    /// This and the following explicit interface methods forward to CopyToIImmutableDatapoint or
    /// CopyToIMutableDatapoint, so every copy request, however typed, runs one of those two paths.
    /// </summary>
    IImmutablePoint IImmutablePoint.CopyToIImmutablePoint()
    {
        return CopyToIImmutableDatapoint();
    }

    IMutablePoint IImmutablePoint.CopyToIMutablePoint()
    {
        return CopyToIMutableDatapoint();
    }

    /// <summary>
    /// Implements the IImmutableThing from the En5009062 namespaces imported at the top.
    /// </summary>
    IImmutableThing IImmutableThing.CopyToIImmutableThing()
    {
        return CopyToIImmutableDatapoint();
    }

    IMutableThing IImmutableThing.CopyToIMutableThing()
    {
        return CopyToIMutableDatapoint();
    }
    /// <summary>
    /// The Owl namespace has its own IImmutableThing with the same member names, so the fully
    /// qualified name keeps the two implementations apart.
    /// </summary>
    Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
    {
        return CopyToIImmutableDatapoint();
    }

    Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
    {
        return CopyToIMutableDatapoint();
    }

    /// <summary>
    /// The code-generated entity interface copies through the same two typed methods.
    /// </summary>
    Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.
        CopyToImmutableEntity()
    {
        return CopyToIImmutableDatapoint();
    }

    Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.
        CopyToMutableEntity()
    {
        return CopyToIMutableDatapoint();
    }

    /// <summary>
    /// Builds an immutable datapoint from a mutable one. The source's relation collections hold
    /// general interfaces, so each element may be mutable or already immutable and is converted
    /// through whichever copy method its runtime type offers.
    /// </summary>
    internal static IImmutableDatapoint CopyFromIMutableDatapoint(IMutableDatapoint copyFrom)
    {
        // ReSharper disable once VariableHidesOuterVariable
        var copyTo = new ImmutableDatapoint();
        using var ignored = CopyToEntityScope.GetOrCreateScope();
        // The mutable source is registered against the new target before any link is walked, the
        // same ordering as in CopyToIImmutableDatapoint.
        ignored.RegisterCopy(copyFrom, copyTo);
        // Literal collections and scalars are handled exactly as in CopyToIImmutableDatapoint.
        var clonedAdditionalProperties = copyFrom._additionalProperties.ToList().AsReadOnly();
        var clonedIri = copyFrom._iri;
        var clonedComment = copyFrom.Comment.ToList().AsReadOnly();
        var clonedDescription = copyFrom.Description.ToList().AsReadOnly();
        var clonedInterfaceObjectType = copyFrom.InterfaceObjectType;
        var clonedMaximum = copyFrom.Maximum;
        var clonedMinimum = copyFrom.Minimum;
        var clonedNonKNXmappingAddress = copyFrom.NonKNXmappingAddress.ToList().AsReadOnly();
        var clonedPointName = copyFrom.PointName.ToList().AsReadOnly();
        var clonedPropertyIdentifier = copyFrom.PropertyIdentifier;
        var clonedReadable = copyFrom.Readable;
        var clonedTitle = copyFrom.Title.ToList().AsReadOnly();
        var clonedWritable = copyFrom.Writable;
        // The element chooses the delegate: a mutable element supplies its own CopyToIImmutable
        // method. Any other element is cast with as to the immutable interface, and an element
        // implementing neither gives null to NullableHelper.InvalidOperationWhenNull. The cast and
        // that helper run before the scope is consulted, even if a copy of the element already
        // exists.
        var clonedActsOnPhenomenonQualityKind = copyFrom.ActsOnPhenomenonQualityKind
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IPhenomenonQualityKind, IImmutablePhenomenonQualityKind>(
                propertyToCopy,
                propertyToCopy is IMutablePhenomenonQualityKind mutable
                    ? mutable.CopyToIImmutablePhenomenonQualityKind
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePhenomenonQualityKind)
                        .CopyToIImmutablePhenomenonQualityKind)).ToList().AsReadOnly();
        // Same mutable-or-immutable dispatch, for adjusted equipment quality kinds.
        var clonedAdjustsEquipmentQualityKind = copyFrom.AdjustsEquipmentQualityKind
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IEquipmentQualityKind, IImmutableEquipmentQualityKind>(
                propertyToCopy,
                propertyToCopy is IMutableEquipmentQualityKind mutable
                    ? mutable.CopyToIImmutableEquipmentQualityKind
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEquipmentQualityKind)
                        .CopyToIImmutableEquipmentQualityKind)).ToList().AsReadOnly();
        // Functional blocks use IMutableFunctionalBlock or IImmutableFunctionalBlock to pick their
        // copy method.
        var clonedComposes = copyFrom.Composes
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IFunctionalBlock, IImmutableFunctionalBlock>(
                propertyToCopy,
                propertyToCopy is IMutableFunctionalBlock mutable
                    ? mutable.CopyToIImmutableFunctionalBlock
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock)
                        .CopyToIImmutableFunctionalBlock)).ToList().AsReadOnly();
        var clonedComposesInput = copyFrom.ComposesInput
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IFunctionalBlock, IImmutableFunctionalBlock>(
                propertyToCopy,
                propertyToCopy is IMutableFunctionalBlock mutable
                    ? mutable.CopyToIImmutableFunctionalBlock
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock)
                        .CopyToIImmutableFunctionalBlock)).ToList().AsReadOnly();
        var clonedComposesOutput = copyFrom.ComposesOutput
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IFunctionalBlock, IImmutableFunctionalBlock>(
                propertyToCopy,
                propertyToCopy is IMutableFunctionalBlock mutable
                    ? mutable.CopyToIImmutableFunctionalBlock
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock)
                        .CopyToIImmutableFunctionalBlock)).ToList().AsReadOnly();
        // Datapoint types pick between the mutable and immutable CopyToIImmutableDatapointType.
        var clonedDatapointType = copyFrom.DatapointType
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapointType, IImmutableDatapointType>(
                propertyToCopy,
                propertyToCopy is IMutableDatapointType mutable
                    ? mutable.CopyToIImmutableDatapointType
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapointType)
                        .CopyToIImmutableDatapointType)).ToList().AsReadOnly();
        var clonedHasOperationKind = copyFrom.HasOperationKind
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IOperationKind, IImmutableOperationKind>(
                propertyToCopy,
                propertyToCopy is IMutableOperationKind mutable
                    ? mutable.CopyToIImmutableOperationKind
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableOperationKind)
                        .CopyToIImmutableOperationKind)).ToList().AsReadOnly();
        // Point interfaces pick between the mutable and immutable CopyToIImmutablePointInterface.
        var clonedHasPointInterface = copyFrom.HasPointInterface
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IPointInterface, IImmutablePointInterface>(
                propertyToCopy,
                propertyToCopy is IMutablePointInterface mutable
                    ? mutable.CopyToIImmutablePointInterface
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePointInterface)
                        .CopyToIImmutablePointInterface)).ToList().AsReadOnly();
        var clonedHasQualityKind = copyFrom.HasQualityKind
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IQualityKind, IImmutableQualityKind>(
                propertyToCopy,
                propertyToCopy is IMutableQualityKind mutable
                    ? mutable.CopyToIImmutableQualityKind
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableQualityKind)
                        .CopyToIImmutableQualityKind)).ToList().AsReadOnly();
        // A mutable datapoint element copies through its own CopyToIImmutableDatapoint. An
        // immutable one goes through CopyToIImmutableDatapoint above, which registers in the scope
        // that GetOrCreateScope returns.
        var clonedHasStatus = copyFrom.HasStatus
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        // Union elements test for IMutableOperationKindOrIMutableQualityKind, else fall back to
        // the immutable union interface.
        var clonedHasTagSet = copyFrom.HasTagSet
            .ToList().Select(propertyToCopy => ignored
                .CopyOrReturnExistingCopy<IOperationKindOrIQualityKind, IImmutableOperationKindOrIImmutableQualityKind>(
                    propertyToCopy,
                    propertyToCopy is IMutableOperationKindOrIMutableQualityKind mutable
                        ? mutable.CopyToIImmutableOperationKindOrIImmutableQualityKind
                        : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableOperationKindOrIImmutableQualityKind)
                            .CopyToIImmutableOperationKindOrIImmutableQualityKind)).ToList().AsReadOnly();
        // The remaining datapoint-valued links repeat the HasStatus dispatch.
        var clonedInfluences = copyFrom.Influences
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsChangedValueOf = copyFrom.IsChangedValueOf
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsDescriptionOf = copyFrom.IsDescriptionOf
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsHeartBeatOf = copyFrom.IsHeartBeatOf
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsMetaDataOf = copyFrom.IsMetaDataOf
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedIsMinimalRepetitionTimeOf = copyFrom.IsMinimalRepetitionTimeOf
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        var clonedMeasuresEquipmentQualityKind = copyFrom.MeasuresEquipmentQualityKind
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IEquipmentQualityKind, IImmutableEquipmentQualityKind>(
                propertyToCopy,
                propertyToCopy is IMutableEquipmentQualityKind mutable
                    ? mutable.CopyToIImmutableEquipmentQualityKind
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEquipmentQualityKind)
                        .CopyToIImmutableEquipmentQualityKind)).ToList().AsReadOnly();
        var clonedObservesPhenomenonQualityKind = copyFrom.ObservesPhenomenonQualityKind
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IPhenomenonQualityKind, IImmutablePhenomenonQualityKind>(
                propertyToCopy,
                propertyToCopy is IMutablePhenomenonQualityKind mutable
                    ? mutable.CopyToIImmutablePhenomenonQualityKind
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePhenomenonQualityKind)
                        .CopyToIImmutablePhenomenonQualityKind)).ToList().AsReadOnly();
        // Trades test IMutableTrade first, then the immutable interface.
        var clonedOperatesForTrade = copyFrom.OperatesForTrade
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<ITrade, IImmutableTrade>(
                propertyToCopy,
                propertyToCopy is IMutableTrade mutable
                    ? mutable.CopyToIImmutableTrade
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableTrade)
                        .CopyToIImmutableTrade)).ToList().AsReadOnly();
        // A null protocol stays null. Otherwise the pattern variable mutableProtocol selects the
        // mutable copy method, and the as cast covers an already immutable protocol.
        var clonedOperatesOnProtocol = copyFrom.OperatesOnProtocol == null
            ? null
            : ignored.CopyOrReturnExistingCopy<IProtocol, IImmutableProtocol>(
                copyFrom.OperatesOnProtocol,
                copyFrom.OperatesOnProtocol is IMutableProtocol mutableProtocol
                    ? mutableProtocol.CopyToIImmutableProtocol
                    : NullableHelper.InvalidOperationWhenNull(copyFrom.OperatesOnProtocol as IImmutableProtocol)
                        .CopyToIImmutableProtocol);
        var clonedOverrides = copyFrom.Overrides
            .ToList().Select(propertyToCopy => ignored.CopyOrReturnExistingCopy<IDatapoint, IImmutableDatapoint>(
                propertyToCopy,
                propertyToCopy is IMutableDatapoint mutable
                    ? mutable.CopyToIImmutableDatapoint
                    : NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint)
                        .CopyToIImmutableDatapoint)).ToList().AsReadOnly();
        // As in the other copy path, fields are filled only after every nested copy has finished.
        copyTo._additionalProperties = clonedAdditionalProperties;
        copyTo._iri = clonedIri;
        copyTo.Comment = clonedComment;
        copyTo.Description = clonedDescription;
        copyTo.InterfaceObjectType = clonedInterfaceObjectType;
        copyTo.Maximum = clonedMaximum;
        copyTo.Minimum = clonedMinimum;
        copyTo.NonKNXmappingAddress = clonedNonKNXmappingAddress;
        copyTo.PointName = clonedPointName;
        copyTo.PropertyIdentifier = clonedPropertyIdentifier;
        copyTo.Readable = clonedReadable;
        copyTo.Title = clonedTitle;
        copyTo.Writable = clonedWritable;
        copyTo.ActsOnPhenomenonQualityKind = clonedActsOnPhenomenonQualityKind;
        copyTo.AdjustsEquipmentQualityKind = clonedAdjustsEquipmentQualityKind;
        copyTo.Composes = clonedComposes;
        copyTo.ComposesInput = clonedComposesInput;
        copyTo.ComposesOutput = clonedComposesOutput;
        copyTo.DatapointType = clonedDatapointType;
        copyTo.HasOperationKind = clonedHasOperationKind;
        copyTo.HasPointInterface = clonedHasPointInterface;
        copyTo.HasQualityKind = clonedHasQualityKind;
        copyTo.HasStatus = clonedHasStatus;
        copyTo.HasTagSet = clonedHasTagSet;
        copyTo.Influences = clonedInfluences;
        copyTo.IsChangedValueOf = clonedIsChangedValueOf;
        copyTo.IsDescriptionOf = clonedIsDescriptionOf;
        copyTo.IsHeartBeatOf = clonedIsHeartBeatOf;
        copyTo.IsMetaDataOf = clonedIsMetaDataOf;
        copyTo.IsMinimalRepetitionTimeOf = clonedIsMinimalRepetitionTimeOf;
        copyTo.MeasuresEquipmentQualityKind = clonedMeasuresEquipmentQualityKind;
        copyTo.ObservesPhenomenonQualityKind = clonedObservesPhenomenonQualityKind;
        copyTo.OperatesForTrade = clonedOperatesForTrade;
        copyTo.OperatesOnProtocol = clonedOperatesOnProtocol;
        copyTo.Overrides = clonedOverrides;
        // Returns the registered target; the scope is disposed on exit.
        return copyTo;
    }
}
