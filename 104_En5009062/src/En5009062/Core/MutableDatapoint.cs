/*
 * Holds one datapoint of the ontology as a set of nullable backing fields that can be changed in
 * place, and turns it into new mutable or immutable copies. Each property is exposed twice: a
 * public read-write member, and an explicit read-only interface member. The list getters of the
 * public members pass their field through KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked, and
 * the read-only members hand out a new list built from that getter. CopyToIMutableDatapoint and
 * the internal CopyFromIImmutableDatapoint both start from the private empty constructor and
 * register the source-to-copy pair in a CopyToEntityScope. They then fill every backing field,
 * copying literal lists shallowly and passing each related instance through that scope. The
 * explicitly implemented copy methods of the point, thing and entity interfaces forward to the two
 * datapoint copy methods.
 */
#nullable enable
#pragma warning disable
#pragma warning disable IDE1006
namespace En5009062.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Cyteza.Kim.Kim.Predefined;



    /// <summary>
    /// This interface contains methods to mutate its properties but does not contain any methods to read its properties.
    /// Instances of type IMutableDatapoint will be obtained when the ontology is read, and only IMutableDatapoint
    /// instances can be changed. Changes are possible within the read-callback.
    /// If you need to read values stored in the ontology, use the interface IDatapoint.
    /// Hint: if you write an extension method, you might work with IMutableDatapoint to change instances and
    /// need to compute an output value, additionally implement an extension method to IDatapoint (the immutable
    /// interface) to implement the method again (just to create nice APIs without having to convert the input
    /// value from immutable to mutable).
    /// </summary>
    [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Datapoint")]
    public class MutableDatapoint : global::Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IMutableDatapoint 
    {
        
        /// <summary>
        /// Extra property values are kept as (string, INode) pairs. The public getter and both copy
        /// methods treat this like the other literal lists. A copy gets its own list and its own
        /// tuple values, but the INode objects inside the tuples are the same instances as in the
        /// source.
        /// </summary>
        private IList<global::System.ValueTuple<string, global::VDS.RDF.INode>>? additionalproperties;
        
        
        /// <summary>
        /// Backs _iri. Both copy methods hand the same string to the copy, so a source and its copy
        /// carry an identical identifier unless one of them is changed afterwards.
        /// </summary>
        private string? iri;
        
        
        /// <summary>
        /// List-valued fields like this one hold whatever IList the constructor or setter was
        /// given, and no copy is taken on the way in. The caller's list and this instance therefore
        /// stay linked: items added to that list later are seen here too.
        /// </summary>
        private IList<string>? comment;
        
        
        /// <summary>
        /// The ILanguageTaggedString entries keep the order in which they were supplied. The List
        /// constructors used by the read-only view and by the copy methods enumerate in that same
        /// order.
        /// </summary>
        private IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? description;
        
        
        /// <summary>
        /// Annotated below as xsd:unsignedShort but stored as Int64?. Nothing in this class limits
        /// the value to 0..65535, and null means no value was set.
        /// </summary>
        private Int64? interfaceObjectType;
        
        
        /// <summary>
        /// Annotated as xsd:decimal but held as a Double?. No code in this class compares it with
        /// minimum, so a stored maximum below the stored minimum is kept as it is.
        /// </summary>
        private Double? maximum;
        
        
        /// <summary>
        /// Counterpart of maximum, with the same Double? storage. It is read, set and copied
        /// independently of maximum.
        /// </summary>
        private Double? minimum;
        
        
        /// <summary>
        /// Can hold several address values at once. The copy methods duplicate the list of Int64
        /// values, so the copy's list and the source's list can afterwards be changed separately.
        /// </summary>
        private IList<Int64>? nonKNXmappingAddress;
        
        
        /// <summary>
        /// Several names can be held. Their order is kept, and duplicates are not removed anywhere
        /// in this class.
        /// </summary>
        private IList<string>? pointName;
        
        
        /// <summary>
        /// Annotated as xsd:unsignedByte, so the intended range is 0..255. The Int64? storage and
        /// the plain setter accept any 64-bit value or null.
        /// </summary>
        private Int64? propertyIdentifier;
        
        
        /// <summary>
        /// Three states are possible: null (unset), true or false. Code reading it must not treat
        /// null as false unless that is what it intends.
        /// </summary>
        private bool? readable;
        
        
        /// <summary>
        /// Same storage and copy rules as description: the list is the caller's, and the tagged
        /// strings are shared by reference when copied.
        /// </summary>
        private IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? title;
        
        
        /// <summary>
        /// Independent of readable. Any combination of null, true and false for the two fields can
        /// be stored, and none is rejected here.
        /// </summary>
        private bool? writable;
        
        
        /// <summary>
        /// From here on, the list fields hold references to other ontology instances rather than
        /// literal values. The copy methods do not copy these lists plainly: each element is passed
        /// to the copy scope, which is given the element's own copy method.
        /// </summary>
        private IList<En5009062.Tag.IPhenomenonQualityKind>? actsOnPhenomenonQualityKind;
        
        
        private IList<En5009062.Tag.IEquipmentQualityKind>? adjustsEquipmentQualityKind;
        
        
        /// <summary>
        /// The three functional-block lists are unrelated fields. The same block may appear in more
        /// than one of them, and nothing in this class keeps them consistent with one another.
        /// </summary>
        private IList<IFunctionalBlock>? composes;
        
        
        private IList<IFunctionalBlock>? composesInput;
        
        
        private IList<IFunctionalBlock>? composesOutput;
        
        
        /// <summary>
        /// Element type comes from the Ontology.Cyteza namespace rather than En5009062.Tag. Its
        /// copy path therefore calls CopyToIMutableDatapointType on those elements.
        /// </summary>
        private IList<Ontology.Cyteza.IDatapointType>? datapointType;
        
        
        private IList<En5009062.Tag.IOperationKind>? hasOperationKind;
        
        
        private IList<En5009062.Tag.IPointInterface>? hasPointInterface;
        
        
        private IList<En5009062.Tag.IQualityKind>? hasQualityKind;
        
        
        /// <summary>
        /// Holds other IDatapoint instances, like the other datapoint-to-datapoint lists below.
        /// Copying such a list can call CopyToIMutableDatapoint on further datapoints while an
        /// outer datapoint copy is still running.
        /// </summary>
        private IList<IDatapoint>? hasStatus;
        
        
        /// <summary>
        /// Elements have the union type IOperationKindOrIQualityKind. The copy methods test and
        /// convert them through the union's own mutable and immutable interfaces, not through the
        /// separate operation-kind or quality-kind interfaces.
        /// </summary>
        private IList<Unions.IOperationKindOrIQualityKind>? hasTagSet;
        
        
        private IList<IDatapoint>? influences;
        
        
        private IList<IDatapoint>? isChangedValueOf;
        
        
        private IList<IDatapoint>? isDescriptionOf;
        
        
        private IList<IDatapoint>? isHeartBeatOf;
        
        
        private IList<IDatapoint>? isMetaDataOf;
        
        
        private IList<IDatapoint>? isMinimalRepetitionTimeOf;
        
        
        private IList<En5009062.Tag.IEquipmentQualityKind>? measuresEquipmentQualityKind;
        
        
        private IList<En5009062.Tag.IPhenomenonQualityKind>? observesPhenomenonQualityKind;
        
        
        private IList<En5009062.Tag.ITrade>? operatesForTrade;
        
        
        /// <summary>
        /// The only single-valued reference field: it holds one protocol or null. Unlike the lists,
        /// it needs an explicit null check when copied.
        /// </summary>
        private En5009062.Tag.IProtocol? operatesOnProtocol;
        
        
        private IList<IDatapoint>? overrides;
        
        
        /// <summary>
        /// Stores every argument exactly as passed, without copying lists or checking ranges, and
        /// any argument may be null. Many parameters share a type (eleven are
        /// IList&lt;IDatapoint&gt;, for example), so passing two of them in swapped order still
        /// compiles and silently puts values in the wrong relation.
        /// </summary>
        public MutableDatapoint(
                IList<global::System.ValueTuple<string, global::VDS.RDF.INode>>? additionalproperties, 
                string? iri, 
                IList<string>? comment, 
                IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? description, 
                Int64? interfaceObjectType, 
                Double? maximum, 
                Double? minimum, 
                IList<Int64>? nonKNXmappingAddress, 
                IList<string>? pointName, 
                Int64? propertyIdentifier, 
                bool? readable, 
                IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? title, 
                bool? writable, 
                IList<En5009062.Tag.IPhenomenonQualityKind>? actsOnPhenomenonQualityKind, 
                IList<En5009062.Tag.IEquipmentQualityKind>? adjustsEquipmentQualityKind, 
                IList<IFunctionalBlock>? composes, 
                IList<IFunctionalBlock>? composesInput, 
                IList<IFunctionalBlock>? composesOutput, 
                IList<Ontology.Cyteza.IDatapointType>? datapointType, 
                IList<En5009062.Tag.IOperationKind>? hasOperationKind, 
                IList<En5009062.Tag.IPointInterface>? hasPointInterface, 
                IList<En5009062.Tag.IQualityKind>? hasQualityKind, 
                IList<IDatapoint>? hasStatus, 
                IList<Unions.IOperationKindOrIQualityKind>? hasTagSet, 
                IList<IDatapoint>? influences, 
                IList<IDatapoint>? isChangedValueOf, 
                IList<IDatapoint>? isDescriptionOf, 
                IList<IDatapoint>? isHeartBeatOf, 
                IList<IDatapoint>? isMetaDataOf, 
                IList<IDatapoint>? isMinimalRepetitionTimeOf, 
                IList<En5009062.Tag.IEquipmentQualityKind>? measuresEquipmentQualityKind, 
                IList<En5009062.Tag.IPhenomenonQualityKind>? observesPhenomenonQualityKind, 
                IList<En5009062.Tag.ITrade>? operatesForTrade, 
                En5009062.Tag.IProtocol? operatesOnProtocol, 
                IList<IDatapoint>? overrides) 
        {
            // Direct reference assignment: after construction, changes to a list passed in are
            // visible through this instance, and changes made through this instance's setters or
            // lists are visible to whoever still holds that list.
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

        /// <summary>
        /// Leaves every backing field and Template at their defaults. Being private, it is
        /// reachable only from this class, where the two copy methods use it and then assign each
        /// backing field before returning.
        /// </summary>
        private MutableDatapoint() 
        {
        }
        
        
        
        /// <summary>
        /// Gets or sets the iri associated with the current resource.
        ///
        /// For linked data, this corresponds to the @id identifier used to identify entities.
        /// It should be unique and use dereferenceable HTTP or HTTPS URLs where possible;
        /// in some cases such as blank nodes, however, this may be omitted.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(190)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_iri")]
        public string? _iri 
        {
            // Unlike the numeric, boolean and protocol getters, this one does not return its field
            // directly. It passes the field through
            // KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked, the same helper every list
            // getter uses.
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.iri);
            }
            // Any string is stored unchanged, including null or an identifier already used by
            // another instance. No uniqueness or format check happens here.
            set
            {
                this.iri = value;
            }
        }
        
        /// <summary>
        /// The IThing view forwards to the public getter, so it sees the helper-processed value
        /// rather than the raw field.
        /// </summary>
        string? IThing._iri => this._iri;

        /// <summary>
        /// Gets or sets additional property values, for values of additional properties.
        /// You decided that there is no type associated to a class? You believe that
        /// object properties can disjoint?
        /// If that's the case you are welcome to use this property to extend the instance.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(178)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<global::System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties 
        {
            // The property is declared non-nullable while the field is nullable, and the helper
            // call sits between the two. The value read here is fed straight into List
            // constructors by the read-only view and both copy methods, and those constructors
            // throw ArgumentNullException when given null.
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.additionalproperties);
            }
            // Stores the caller's list itself, so the same list object can be shared between
            // several instances if the caller hands it to each of them.
            set
            {
                this.additionalproperties = value;
            }
        }
        
        /// <summary>
        /// Each read through IThing builds a new list from the public getter, so the caller
        /// receives a snapshot. Items added to this instance later do not appear in it, and nothing
        /// done to the returned collection reaches this instance's field. Every call allocates a
        /// new list.
        /// </summary>
        IReadOnlyCollection<global::System.ValueTuple<string, global::VDS.RDF.INode>> IThing._additionalProperties => new List<(string, global::VDS.RDF.INode)>(this._additionalProperties);

        /// <summary>
        /// Gets or sets comment of objects.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(202)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> Comment 
        {
            // Same helper path as the other list getters. The List returned is the stored object
            // itself, so callers that add to it change this instance directly.
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.comment);
            }
            set
            {
                this.comment = value;
            }
        }
        /// <summary>
        /// This read-only view belongs to IPoint, whereas Description and Title are exposed through
        /// IThing. The snapshot behaviour is the same.
        /// </summary>
        IReadOnlyCollection<string> IPoint.Comment => new List<string>(this.Comment);


        /// <summary>
        /// Gets or sets description of objects.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(215)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/description")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description 
        {
            get
            {
                // Returns the stored list of tagged strings through the helper. The objects in it
                // are not duplicated by this getter.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.description);
            }
            set
            {
                this.description = value;
            }
        }
        /// <summary>
        /// Snapshot of the list only: the ILanguageTaggedString objects inside are the same ones
        /// this instance holds.
        /// </summary>
        IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Description => new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Description);


        /// <summary>
        /// Gets or sets interface object type of Datapoints.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(228)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#unsignedShort")]
        public Int64? InterfaceObjectType 
        {
            // Returns the field directly, with no helper involved, so a value set through the
            // setter is read back unchanged, null included.
            get
            {
                return this.interfaceObjectType;
            }
            set
            {
                this.interfaceObjectType = value;
            }
        }
        /// <summary>
        /// A nullable Int64 is a value type, so the read-only view needs no snapshot; the caller
        /// receives its own copy of the value.
        /// </summary>
        Int64? IDatapoint.InterfaceObjectType => this.InterfaceObjectType;

        /// <summary>
        /// Gets or sets maximum of objects.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(241)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("https://www.w3.org/2019/wot/json-schema#maximum")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#decimal")]
        public Double? Maximum 
        {
            get
            {
                // Read back as stored, with no clamping to the decimal range named in the
                // annotation.
                return this.maximum;
            }
            set
            {
                this.maximum = value;
            }
        }
        /// <summary>
        /// Forwarded as a value; a null maximum reaches IDatapoint readers as null.
        /// </summary>
        Double? IDatapoint.Maximum => this.Maximum;

        /// <summary>
        /// Gets or sets minimum of objects.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(254)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("https://www.w3.org/2019/wot/json-schema#minimum")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#decimal")]
        public Double? Minimum 
        {
            get
            {
                // Read back as stored, with no check that it does not exceed Maximum.
                return this.minimum;
            }
            set
            {
                this.minimum = value;
            }
        }
        /// <summary>
        /// Forwarded as a value in the same way as Maximum.
        /// </summary>
        Double? IDatapoint.Minimum => this.Minimum;

        /// <summary>
        /// Gets or sets non cyteza mapping address of datapoints.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(267)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#integer")]
        public IList<Int64> NonKNXmappingAddress 
        {
            get
            {
                // Passes through the same helper as the other list getters before the Int64 values
                // are handed out.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.nonKNXmappingAddress);
            }
            set
            {
                this.nonKNXmappingAddress = value;
            }
        }
        /// <summary>
        /// Because Int64 is a value type, this snapshot is fully independent of the instance:
        /// neither side can affect the other after the call.
        /// </summary>
        IReadOnlyCollection<Int64> IDatapoint.NonKNXmappingAddress => new List<Int64>(this.NonKNXmappingAddress);


        /// <summary>
        /// Gets or sets point name of point with label.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(280)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/mac#pointName")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> PointName 
        {
            get
            {
                // Returns the stored list of names through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.pointName);
            }
            set
            {
                this.pointName = value;
            }
        }
        /// <summary>
        /// A string snapshot is fully detached from this instance, since the strings themselves
        /// cannot be modified.
        /// </summary>
        IReadOnlyCollection<string> IDatapoint.PointName => new List<string>(this.PointName);


        /// <summary>
        /// Gets or sets property identifier of datapoints.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(293)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#propertyIdentifier")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#unsignedByte")]
        public Int64? PropertyIdentifier 
        {
            get
            {
                // Returns the field directly. A stored value such as 300 comes back as 300 even
                // though the annotation names an unsignedByte range.
                return this.propertyIdentifier;
            }
            set
            {
                this.propertyIdentifier = value;
            }
        }
        /// <summary>
        /// Forwarded as a nullable value; no snapshot is needed.
        /// </summary>
        Int64? IDatapoint.PropertyIdentifier => this.PropertyIdentifier;

        /// <summary>
        /// Gets or sets data point readable.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(306)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#readable")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public bool? Readable 
        {
            get
            {
                // Returns null, true or false exactly as stored.
                return this.readable;
            }
            set
            {
                this.readable = value;
            }
        }
        /// <summary>
        /// Forwarded unchanged to IDatapoint readers.
        /// </summary>
        bool? IDatapoint.Readable => this.Readable;

        /// <summary>
        /// Gets or sets title.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(319)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/title")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title 
        {
            get
            {
                // Same helper path as Description, and likewise a list of language-tagged strings.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.title);
            }
            set
            {
                this.title = value;
            }
        }
        /// <summary>
        /// New list on every read, sharing the tagged-string objects with this instance.
        /// </summary>
        IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Title => new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Title);


        /// <summary>
        /// Gets or sets data point writable.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(332)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#writable")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public bool? Writable 
        {
            get
            {
                // Returns the stored nullable flag unchanged.
                return this.writable;
            }
            set
            {
                this.writable = value;
            }
        }
        /// <summary>
        /// Forwarded unchanged; it has no link to the value of Readable.
        /// </summary>
        bool? IDatapoint.Writable => this.Writable;

        /// <summary>
        /// Gets or sets acts on phenomenon quality kind.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(345)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        public IList<En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind 
        {
            get
            {
                // Uses the same helper path as the literal lists. The elements are references to
                // other instances, and neither this getter nor the read-only view copies them.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.actsOnPhenomenonQualityKind);
            }
            set
            {
                this.actsOnPhenomenonQualityKind = value;
            }
        }
        /// <summary>
        /// The snapshot copies the list but not its elements. The IPhenomenonQualityKind objects in
        /// it are the same ones held here, so any change made to them through their own interfaces
        /// is seen from both sides.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IDatapoint.ActsOnPhenomenonQualityKind => new List<En5009062.Tag.IPhenomenonQualityKind>(this.ActsOnPhenomenonQualityKind);


        /// <summary>
        /// Gets or sets adjusts equipment quality kind.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(357)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        public IList<En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind 
        {
            get
            {
                // Returns the stored list of equipment quality kinds through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.adjustsEquipmentQualityKind);
            }
            set
            {
                this.adjustsEquipmentQualityKind = value;
            }
        }
        /// <summary>
        /// Snapshot list with shared element objects, as for the phenomenon quality kinds.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IDatapoint.AdjustsEquipmentQualityKind => new List<En5009062.Tag.IEquipmentQualityKind>(this.AdjustsEquipmentQualityKind);


        /// <summary>
        /// Gets or sets composes.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(369)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#composes")]
        public IList<IFunctionalBlock> Composes 
        {
            get
            {
                // Returns the stored functional-block list through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.composes);
            }
            set
            {
                this.composes = value;
            }
        }
        /// <summary>
        /// Each call yields a new list whose blocks are the same objects referenced by this
        /// datapoint.
        /// </summary>
        IReadOnlyCollection<IFunctionalBlock> IDatapoint.Composes => new List<IFunctionalBlock>(this.Composes);


        /// <summary>
        /// Gets or sets composes input.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(381)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#composesInput")]
        public IList<IFunctionalBlock> ComposesInput 
        {
            get
            {
                // Returns the stored input-side block list through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.composesInput);
            }
            set
            {
                this.composesInput = value;
            }
        }
        /// <summary>
        /// Snapshot of ComposesInput, with the same element sharing as Composes.
        /// </summary>
        IReadOnlyCollection<IFunctionalBlock> IDatapoint.ComposesInput => new List<IFunctionalBlock>(this.ComposesInput);


        /// <summary>
        /// Gets or sets composes output.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(393)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#composesOutput")]
        public IList<IFunctionalBlock> ComposesOutput 
        {
            get
            {
                // Returns the stored output-side block list through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.composesOutput);
            }
            set
            {
                this.composesOutput = value;
            }
        }
        /// <summary>
        /// Snapshot of ComposesOutput, with the same element sharing as Composes.
        /// </summary>
        IReadOnlyCollection<IFunctionalBlock> IDatapoint.ComposesOutput => new List<IFunctionalBlock>(this.ComposesOutput);


        /// <summary>
        /// Gets or sets datapoint type.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(405)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#datapointType")]
        public IList<Ontology.Cyteza.IDatapointType> DatapointType 
        {
            get
            {
                // Returns the stored list of datapoint types through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.datapointType);
            }
            set
            {
                this.datapointType = value;
            }
        }
        /// <summary>
        /// New list each read; the IDatapointType objects are shared with this instance.
        /// </summary>
        IReadOnlyCollection<Ontology.Cyteza.IDatapointType> IDatapoint.DatapointType => new List<Ontology.Cyteza.IDatapointType>(this.DatapointType);


        /// <summary>
        /// Gets or sets has operation kind.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(417)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasOperationKind")]
        public IList<En5009062.Tag.IOperationKind> HasOperationKind 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.hasOperationKind);
            }
            set
            {
                this.hasOperationKind = value;
            }
        }
        /// <summary>
        /// Snapshot list of operation kinds, with the element objects shared.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IOperationKind> IDatapoint.HasOperationKind => new List<En5009062.Tag.IOperationKind>(this.HasOperationKind);


        /// <summary>
        /// Gets or sets has point interface.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(429)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointInterface")]
        public IList<En5009062.Tag.IPointInterface> HasPointInterface 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.hasPointInterface);
            }
            set
            {
                this.hasPointInterface = value;
            }
        }
        /// <summary>
        /// Snapshot list of point interfaces, with the element objects shared.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IPointInterface> IDatapoint.HasPointInterface => new List<En5009062.Tag.IPointInterface>(this.HasPointInterface);


        /// <summary>
        /// Gets or sets has quality kind.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(441)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public IList<En5009062.Tag.IQualityKind> HasQualityKind 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.hasQualityKind);
            }
            set
            {
                this.hasQualityKind = value;
            }
        }
        /// <summary>
        /// Snapshot list of quality kinds, with the element objects shared.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IQualityKind> IDatapoint.HasQualityKind => new List<En5009062.Tag.IQualityKind>(this.HasQualityKind);


        /// <summary>
        /// Gets or sets has status.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(453)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasStatus")]
        public IList<IDatapoint> HasStatus 
        {
            get
            {
                // Returns the stored list of related datapoints through the helper. The list may
                // contain any IDatapoint, including mutable ones that other code is still
                // changing.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.hasStatus);
            }
            set
            {
                this.hasStatus = value;
            }
        }
        /// <summary>
        /// The snapshot holds references to the same datapoint objects. A caller walking these
        /// relations from datapoint to datapoint therefore sees the live instances, not frozen
        /// copies.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.HasStatus => new List<IDatapoint>(this.HasStatus);


        /// <summary>
        /// Gets or sets has tag set.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(465)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet")]
        public IList<Unions.IOperationKindOrIQualityKind> HasTagSet 
        {
            get
            {
                // Returns the stored union-typed tag list through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.hasTagSet);
            }
            set
            {
                this.hasTagSet = value;
            }
        }
        /// <summary>
        /// Snapshot of the tag set; its union-typed elements are shared with this instance.
        /// </summary>
        IReadOnlyCollection<Unions.IOperationKindOrIQualityKind> IDatapoint.HasTagSet => new List<Unions.IOperationKindOrIQualityKind>(this.HasTagSet);


        /// <summary>
        /// Gets or sets influences.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(477)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#influences")]
        public IList<IDatapoint> Influences 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.influences);
            }
            set
            {
                this.influences = value;
            }
        }
        /// <summary>
        /// Snapshot of the datapoints listed under Influences, with those datapoints shared rather
        /// than copied.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.Influences => new List<IDatapoint>(this.Influences);


        /// <summary>
        /// Gets or sets is changed value of.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(489)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isChangedValueOf")]
        public IList<IDatapoint> IsChangedValueOf 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.isChangedValueOf);
            }
            set
            {
                this.isChangedValueOf = value;
            }
        }
        /// <summary>
        /// Snapshot of IsChangedValueOf, with the element datapoints shared.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.IsChangedValueOf => new List<IDatapoint>(this.IsChangedValueOf);


        /// <summary>
        /// Gets or sets is description of.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(501)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isDescriptionOf")]
        public IList<IDatapoint> IsDescriptionOf 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.isDescriptionOf);
            }
            set
            {
                this.isDescriptionOf = value;
            }
        }
        /// <summary>
        /// Snapshot of IsDescriptionOf, with the element datapoints shared.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.IsDescriptionOf => new List<IDatapoint>(this.IsDescriptionOf);


        /// <summary>
        /// Gets or sets is heart beat of.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(513)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isHeartBeatOf")]
        public IList<IDatapoint> IsHeartBeatOf 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.isHeartBeatOf);
            }
            set
            {
                this.isHeartBeatOf = value;
            }
        }
        /// <summary>
        /// Snapshot of IsHeartBeatOf, with the element datapoints shared.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.IsHeartBeatOf => new List<IDatapoint>(this.IsHeartBeatOf);


        /// <summary>
        /// Gets or sets is meta data of.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(525)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isMetaDataOf")]
        public IList<IDatapoint> IsMetaDataOf 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.isMetaDataOf);
            }
            set
            {
                this.isMetaDataOf = value;
            }
        }
        /// <summary>
        /// Snapshot of IsMetaDataOf, with the element datapoints shared.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.IsMetaDataOf => new List<IDatapoint>(this.IsMetaDataOf);


        /// <summary>
        /// Gets or sets is minimal repetition time of.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(537)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isMinimalRepetitionTimeOf")]
        public IList<IDatapoint> IsMinimalRepetitionTimeOf 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.isMinimalRepetitionTimeOf);
            }
            set
            {
                this.isMinimalRepetitionTimeOf = value;
            }
        }
        /// <summary>
        /// Snapshot of IsMinimalRepetitionTimeOf, with the element datapoints shared.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.IsMinimalRepetitionTimeOf => new List<IDatapoint>(this.IsMinimalRepetitionTimeOf);


        /// <summary>
        /// Gets or sets measures equipment quality kind.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(549)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        public IList<En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.measuresEquipmentQualityKind);
            }
            set
            {
                this.measuresEquipmentQualityKind = value;
            }
        }
        /// <summary>
        /// Snapshot of the measured equipment quality kinds, with the element objects shared.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IDatapoint.MeasuresEquipmentQualityKind => new List<En5009062.Tag.IEquipmentQualityKind>(this.MeasuresEquipmentQualityKind);


        /// <summary>
        /// Gets or sets observes phenomenon quality kind.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(561)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        public IList<En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.observesPhenomenonQualityKind);
            }
            set
            {
                this.observesPhenomenonQualityKind = value;
            }
        }
        /// <summary>
        /// Snapshot of the observed phenomenon quality kinds, with the element objects shared.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IDatapoint.ObservesPhenomenonQualityKind => new List<En5009062.Tag.IPhenomenonQualityKind>(this.ObservesPhenomenonQualityKind);


        /// <summary>
        /// Gets or sets operates for trade.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(573)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
        public IList<En5009062.Tag.ITrade> OperatesForTrade 
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.operatesForTrade);
            }
            set
            {
                this.operatesForTrade = value;
            }
        }
        /// <summary>
        /// Snapshot of the trades, with the element objects shared.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.ITrade> IDatapoint.OperatesForTrade => new List<En5009062.Tag.ITrade>(this.OperatesForTrade);


        /// <summary>
        /// Gets or sets operates on protocol.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(585)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol")]
        public En5009062.Tag.IProtocol? OperatesOnProtocol 
        {
            get
            {
                // Returns the field directly, with no helper; null means no protocol is set.
                return this.operatesOnProtocol;
            }
            set
            {
                this.operatesOnProtocol = value;
            }
        }
        /// <summary>
        /// No snapshot here: the IDatapoint reader receives the very protocol object this instance
        /// holds.
        /// </summary>
        En5009062.Tag.IProtocol? IDatapoint.OperatesOnProtocol => this.OperatesOnProtocol;

        /// <summary>
        /// Gets or sets overrides.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(597)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#overrides")]
        public IList<IDatapoint> Overrides 
        {
            get
            {
                // Returns the stored list of overridden datapoints through the helper.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.overrides);
            }
            set
            {
                this.overrides = value;
            }
        }
        /// <summary>
        /// Snapshot of Overrides, with the element datapoints shared.
        /// </summary>
        IReadOnlyCollection<IDatapoint> IDatapoint.Overrides => new List<IDatapoint>(this.Overrides);

        /// <summary>
        /// An auto-property outside the set of backing fields. Neither constructor sets it, and
        /// neither copy method carries it over, so every copy made here starts with Template null.
        /// </summary>
        public IKimTemplate? Template { get; set; }


        /// <summary>
        /// Builds a new mutable datapoint from this one. Literal lists are copied shallowly and
        /// value fields by value. Each referenced instance is handed to the shared copy scope
        /// together with that instance's own copy-to-mutable method, and the scope decides what
        /// ends up in the new lists.
        /// </summary>
        public IMutableDatapoint CopyToIMutableDatapoint() 
        {
            // copyFrom is this instance. Every read below goes through the public getters, so list
            // values come through the helper rather than straight from the fields.
            var copyFrom = this;
            // Created through the private constructor, so all fields stay null until the blocks
            // below assign them.
            var result = new MutableDatapoint();
            // The using declaration disposes the scope when the method returns. Because each list
            // is materialized with ToList, every related copy has already been made by then.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // The pair is registered before any related instance is copied. A later
            // CopyOrReturnExistingCopy call in this scope that meets this same source object can
            // then be matched against it.
            scope.RegisterCopy(copyFrom, result);
            {
                // The new List duplicates the tuple values, since ValueTuple is a struct. The
                // INode inside each tuple remains the same object in source and copy.
                var propertyToCopy = copyFrom._additionalProperties;
                IList<global::System.ValueTuple<string, global::VDS.RDF.INode>>? resultingProperty;
                resultingProperty = new List<global::System.ValueTuple<string, global::VDS.RDF.INode>>(propertyToCopy);
                result._additionalProperties = resultingProperty;
            }
            {
                // Strings are reference-shared, but because they cannot change, the copy's
                // identifier is unaffected by later changes to the source's _iri.
                var propertyToCopy = copyFrom._iri;
                string? resultingProperty;
                resultingProperty = propertyToCopy;
                result._iri = resultingProperty;
            }
            {
                // Strings cannot change, so this shallow list copy fully separates the copy's
                // comments from the source's.
                var propertyToCopy = copyFrom.Comment;
                IList<string>? resultingProperty;
                resultingProperty = new List<string>(propertyToCopy);
                result.Comment = resultingProperty;
            }
            {
                // Only the list is new: the ILanguageTaggedString objects are shared between
                // source and copy.
                var propertyToCopy = copyFrom.Description;
                IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? resultingProperty;
                resultingProperty = new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(propertyToCopy);
                result.Description = resultingProperty;
            }
            {
                // Nullable value types are copied by value, and null stays null.
                var propertyToCopy = copyFrom.InterfaceObjectType;
                Int64? resultingProperty;
                resultingProperty = propertyToCopy;
                result.InterfaceObjectType = resultingProperty;
            }
            {
                // Copied without any range or ordering check. A source with Minimum 10 and Maximum
                // 5 yields a copy with exactly those two values.
                var propertyToCopy = copyFrom.Maximum;
                Double? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Maximum = resultingProperty;
            }
            {
                // Copied in the same way as Maximum, independently of it.
                var propertyToCopy = copyFrom.Minimum;
                Double? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Minimum = resultingProperty;
            }
            {
                // For a source list [1, 2], the copy gets its own list [1, 2]. Adding 3 to the
                // copy's list leaves the source at [1, 2].
                var propertyToCopy = copyFrom.NonKNXmappingAddress;
                IList<Int64>? resultingProperty;
                resultingProperty = new List<Int64>(propertyToCopy);
                result.NonKNXmappingAddress = resultingProperty;
            }
            {
                // The names and their order are carried over into a separate list.
                var propertyToCopy = copyFrom.PointName;
                IList<string>? resultingProperty;
                resultingProperty = new List<string>(propertyToCopy);
                result.PointName = resultingProperty;
            }
            {
                // Copied as is, with no narrowing to the unsignedByte range.
                var propertyToCopy = copyFrom.PropertyIdentifier;
                Int64? resultingProperty;
                resultingProperty = propertyToCopy;
                result.PropertyIdentifier = resultingProperty;
            }
            {
                // Null, true and false all carry over unchanged.
                var propertyToCopy = copyFrom.Readable;
                bool? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Readable = resultingProperty;
            }
            {
                // Same shallow copy as Description: new list, shared tagged-string objects.
                var propertyToCopy = copyFrom.Title;
                IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? resultingProperty;
                resultingProperty = new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(propertyToCopy);
                result.Title = resultingProperty;
            }
            {
                // Copied independently of Readable.
                var propertyToCopy = copyFrom.Writable;
                bool? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Writable = resultingProperty;
            }
            {
                // Select is lazy, so ToList forces every element copy now, while the scope opened
                // above is still alive; the outer new List then wraps that result. Inside the
                // lambda, propertyToCopy is the single element and shadows the list variable of
                // the same name.
                var propertyToCopy = copyFrom.ActsOnPhenomenonQualityKind;
                IList<En5009062.Tag.IPhenomenonQualityKind>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IPhenomenonQualityKind>(propertyToCopy.Select(propertyToCopy => {
                    // An element that is not IMutablePhenomenonQualityKind is taken to be
                    // IImmutablePhenomenonQualityKind. For anything else the as-cast gives null,
                    // and that null goes to NullableHelper.InvalidOperationWhenNull before the
                    // copy method is taken as a method group.
                    if (propertyToCopy is not En5009062.Tag.IMutablePhenomenonQualityKind propertyToCopyObjectAsMutableInstance) {
                         // The original element is passed as the key together with the method
                         // group CopyToIMutablePhenomenonQualityKind. That method is not invoked
                         // here; whether it runs is left to CopyOrReturnExistingCopy.
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).CopyToIMutablePhenomenonQualityKind);
                     } else {
                         // An element that is already mutable is not put into the result directly
                         // either. It goes through the scope with its own
                         // CopyToIMutablePhenomenonQualityKind, exactly like an immutable one.
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutablePhenomenonQualityKind);
                     }
                }).ToList());
                // The setter stores the freshly built list, which no other object references at
                // this point.
                result.ActsOnPhenomenonQualityKind = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.AdjustsEquipmentQualityKind;
                IList<En5009062.Tag.IEquipmentQualityKind>? resultingProperty;
                // Same branching as above, using the mutable and immutable equipment quality kind
                // interfaces.
                resultingProperty = new List<En5009062.Tag.IEquipmentQualityKind>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not En5009062.Tag.IMutableEquipmentQualityKind propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).CopyToIMutableEquipmentQualityKind);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableEquipmentQualityKind);
                     }
                }).ToList());
                // MeasuresEquipmentQualityKind further down uses the same copy method. An
                // equipment quality kind listed in both relations therefore reaches the scope
                // twice with the same source key.
                result.AdjustsEquipmentQualityKind = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.Composes;
                IList<IFunctionalBlock>? resultingProperty;
                // Functional blocks follow the same two branches, with IMutableFunctionalBlock and
                // IImmutableFunctionalBlock.
                resultingProperty = new List<IFunctionalBlock>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableFunctionalBlock propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock).CopyToIMutableFunctionalBlock);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableFunctionalBlock);
                     }
                }).ToList());
                // Composes, ComposesInput and ComposesOutput are copied in separate blocks but
                // share one scope. A block listed in two of them is passed to
                // CopyOrReturnExistingCopy twice with the same source object.
                result.Composes = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.ComposesInput;
                IList<IFunctionalBlock>? resultingProperty;
                // Same per-element routing as for Composes.
                resultingProperty = new List<IFunctionalBlock>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableFunctionalBlock propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock).CopyToIMutableFunctionalBlock);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableFunctionalBlock);
                     }
                }).ToList());
                // Stores the copied input-side blocks.
                result.ComposesInput = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.ComposesOutput;
                IList<IFunctionalBlock>? resultingProperty;
                // Same per-element routing as for Composes.
                resultingProperty = new List<IFunctionalBlock>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableFunctionalBlock propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock).CopyToIMutableFunctionalBlock);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableFunctionalBlock);
                     }
                }).ToList());
                // Stores the copied output-side blocks.
                result.ComposesOutput = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.DatapointType;
                IList<Ontology.Cyteza.IDatapointType>? resultingProperty;
                // Datapoint types come from the Ontology.Cyteza namespace, so the type tests and
                // copy methods here are that namespace's IMutableDatapointType and
                // IImmutableDatapointType.
                resultingProperty = new List<Ontology.Cyteza.IDatapointType>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not Ontology.Cyteza.IMutableDatapointType propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as Ontology.Cyteza.IImmutableDatapointType).CopyToIMutableDatapointType);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapointType);
                     }
                }).ToList());
                // Stores the copied datapoint types.
                result.DatapointType = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.HasOperationKind;
                IList<En5009062.Tag.IOperationKind>? resultingProperty;
                // Operation kinds use the same mutable/immutable test with their own interfaces
                // and copy method.
                resultingProperty = new List<En5009062.Tag.IOperationKind>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not En5009062.Tag.IMutableOperationKind propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableOperationKind).CopyToIMutableOperationKind);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableOperationKind);
                     }
                }).ToList());
                // Stores the copied operation kinds.
                result.HasOperationKind = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.HasPointInterface;
                IList<En5009062.Tag.IPointInterface>? resultingProperty;
                // Point interfaces use the same mutable/immutable test with their own interfaces
                // and copy method.
                resultingProperty = new List<En5009062.Tag.IPointInterface>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not En5009062.Tag.IMutablePointInterface propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutablePointInterface).CopyToIMutablePointInterface);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutablePointInterface);
                     }
                }).ToList());
                // Stores the copied point interfaces.
                result.HasPointInterface = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.HasQualityKind;
                IList<En5009062.Tag.IQualityKind>? resultingProperty;
                // Quality kinds use the same mutable/immutable test with their own interfaces and
                // copy method.
                resultingProperty = new List<En5009062.Tag.IQualityKind>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not En5009062.Tag.IMutableQualityKind propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableQualityKind).CopyToIMutableQualityKind);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableQualityKind);
                     }
                }).ToList());
                // Stores the copied quality kinds.
                result.HasQualityKind = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.HasStatus;
                IList<IDatapoint>? resultingProperty;
                // The elements are datapoints, so this can start CopyToIMutableDatapoint on
                // another datapoint while this method is still running. If that chain leads back
                // to this source, the pair registered at the start is available in the scope.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied status datapoints.
                result.HasStatus = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.HasTagSet;
                IList<Unions.IOperationKindOrIQualityKind>? resultingProperty;
                // The mutable test uses the union interface
                // IMutableOperationKindOrIMutableQualityKind. An element must implement that union
                // interface to take the mutable branch; any other element is cast to the immutable
                // union interface.
                resultingProperty = new List<Unions.IOperationKindOrIQualityKind>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not Unions.IMutableOperationKindOrIMutableQualityKind propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as Unions.IImmutableOperationKindOrIImmutableQualityKind).CopyToIMutableOperationKindOrIMutableQualityKind);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableOperationKindOrIMutableQualityKind);
                     }
                }).ToList());
                // Stores the copied tag set.
                result.HasTagSet = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.Influences;
                IList<IDatapoint>? resultingProperty;
                // Each related datapoint goes through CopyToIMutableDatapoint by way of the scope,
                // in the same way as HasStatus.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied Influences list.
                result.Influences = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.IsChangedValueOf;
                IList<IDatapoint>? resultingProperty;
                // Same datapoint routing; a datapoint that also appears in another datapoint list
                // is keyed by the same source object each time.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied IsChangedValueOf list.
                result.IsChangedValueOf = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.IsDescriptionOf;
                IList<IDatapoint>? resultingProperty;
                // Same datapoint routing as HasStatus.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied IsDescriptionOf list.
                result.IsDescriptionOf = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.IsHeartBeatOf;
                IList<IDatapoint>? resultingProperty;
                // Same datapoint routing as HasStatus.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied IsHeartBeatOf list.
                result.IsHeartBeatOf = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.IsMetaDataOf;
                IList<IDatapoint>? resultingProperty;
                // Same datapoint routing as HasStatus.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied IsMetaDataOf list.
                result.IsMetaDataOf = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.IsMinimalRepetitionTimeOf;
                IList<IDatapoint>? resultingProperty;
                // Same datapoint routing as HasStatus.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied IsMinimalRepetitionTimeOf list.
                result.IsMinimalRepetitionTimeOf = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.MeasuresEquipmentQualityKind;
                IList<En5009062.Tag.IEquipmentQualityKind>? resultingProperty;
                // Uses the same equipment quality kind copy path as AdjustsEquipmentQualityKind
                // above.
                resultingProperty = new List<En5009062.Tag.IEquipmentQualityKind>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not En5009062.Tag.IMutableEquipmentQualityKind propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).CopyToIMutableEquipmentQualityKind);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableEquipmentQualityKind);
                     }
                }).ToList());
                // Stores the copied measured quality kinds.
                result.MeasuresEquipmentQualityKind = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.ObservesPhenomenonQualityKind;
                IList<En5009062.Tag.IPhenomenonQualityKind>? resultingProperty;
                // Uses the same phenomenon quality kind copy path as ActsOnPhenomenonQualityKind
                // above.
                resultingProperty = new List<En5009062.Tag.IPhenomenonQualityKind>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not En5009062.Tag.IMutablePhenomenonQualityKind propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).CopyToIMutablePhenomenonQualityKind);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutablePhenomenonQualityKind);
                     }
                }).ToList());
                // Stores the copied observed quality kinds.
                result.ObservesPhenomenonQualityKind = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.OperatesForTrade;
                IList<En5009062.Tag.ITrade>? resultingProperty;
                // Trades use the same mutable/immutable test with IMutableTrade and
                // IImmutableTrade.
                resultingProperty = new List<En5009062.Tag.ITrade>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not En5009062.Tag.IMutableTrade propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableTrade).CopyToIMutableTrade);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableTrade);
                     }
                }).ToList());
                // Stores the copied trades.
                result.OperatesForTrade = resultingProperty;
            }
            {
                // The single-valued protocol needs its own null handling, because there is no list
                // to map over.
                var propertyToCopy = copyFrom.OperatesOnProtocol;
                En5009062.Tag.IProtocol? resultingProperty;
                // A non-null protocol takes the same mutable/immutable branches as a list element;
                // a null one never reaches the scope.
                if (propertyToCopy is not null) {
                    if (propertyToCopy is not En5009062.Tag.IMutableProtocol propertyToCopyObjectAsMutableInstance) {
                         resultingProperty = scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableProtocol).CopyToIMutableProtocol);
                     } else {
                         resultingProperty = scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableProtocol);
                     }
                } else {
                    // No protocol in the source means no protocol in the copy.
                    resultingProperty = null;
                }
                // Stores either the scope's result or null.
                result.OperatesOnProtocol = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.Overrides;
                IList<IDatapoint>? resultingProperty;
                // Same datapoint routing as HasStatus.
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                    if (propertyToCopy is not IMutableDatapoint propertyToCopyObjectAsMutableInstance) {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIMutableDatapoint);
                     } else {
                         return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyObjectAsMutableInstance.CopyToIMutableDatapoint);
                     }
                }).ToList());
                // Stores the copied Overrides list.
                result.Overrides = resultingProperty;
            }
            // Returned as IMutableDatapoint. Template and any state held by the base class are not
            // set by this method.
            return result;
        }

        /// <summary>
        /// All of the work of building the immutable form is done by
        /// ImmutableDatapoint.CopyFromIMutableDatapoint, which receives this instance.
        /// </summary>
        public IImmutableDatapoint CopyToIImmutableDatapoint()
        {
            return ImmutableDatapoint.CopyFromIMutableDatapoint(this);
        }

        /// <summary>
        /// Asked for through IMutablePoint, the immutable copy is still a datapoint copy, returned
        /// as IImmutablePoint.
        /// </summary>
        IImmutablePoint IMutablePoint.CopyToIImmutablePoint()
        {
            return this.CopyToIImmutableDatapoint();
        }

        /// <summary>
        /// Asked for through IMutablePoint, the mutable copy is a full datapoint copy from
        /// CopyToIMutableDatapoint.
        /// </summary>
        IMutablePoint IMutablePoint.CopyToIMutablePoint()
        {
            return this.CopyToIMutableDatapoint();
        }

        /// <summary>
        /// The unqualified IMutableThing here and the one in Cyteza.Kim.Kim.Predefined.Owl below
        /// are separate interfaces. Both are answered with datapoint copies.
        /// </summary>
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableDatapoint();
        }

        /// <summary>
        /// Forwards to CopyToIMutableDatapoint, so copying through IMutableThing keeps every
        /// datapoint-specific field.
        /// </summary>
        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableDatapoint();
        }


        /// <summary>
        /// The Owl IMutableThing immutable copy also forwards to the datapoint method.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableDatapoint();
        }

        /// <summary>
        /// The Owl IMutableThing mutable copy also forwards to the datapoint method.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableDatapoint();
        }

        /// <summary>
        /// Copying through ICodeGeneratedMutableEntity to an immutable entity goes through
        /// CopyToIImmutableDatapoint.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableDatapoint();
        }
        /// <summary>
        /// Copying through ICodeGeneratedMutableEntity to a mutable entity goes through
        /// CopyToIMutableDatapoint.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableDatapoint();
        }


        /// <summary>
        /// Builds a mutable datapoint from an immutable one. The registration, literal copying and
        /// scope routing match CopyToIMutableDatapoint, but related elements are copied by calling
        /// their own CopyToIMutable method directly, with no mutable/immutable type test.
        /// </summary>
        internal static IMutableDatapoint CopyFromIImmutableDatapoint(IImmutableDatapoint copyFrom) {
            var result = new MutableDatapoint();
            // As in the instance copy, the using declaration keeps the scope open until the method
            // returns.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // The immutable source is the key registered for the new mutable result.
            scope.RegisterCopy(copyFrom, result);

            {
                // The tuples are duplicated into a new list, and their INode references are shared
                // with the source.
                var propertyToCopy = copyFrom._additionalProperties;
                IList<global::System.ValueTuple<string, global::VDS.RDF.INode>>? resultingProperty;
                resultingProperty = new List<global::System.ValueTuple<string, global::VDS.RDF.INode>>(propertyToCopy);
                result._additionalProperties = resultingProperty;
            }
            {
                // The identifier string is carried over unchanged.
                var propertyToCopy = copyFrom._iri;
                string? resultingProperty;
                resultingProperty = propertyToCopy;
                result._iri = resultingProperty;
            }
            {
                // Shallow copy of the comment strings into a new list.
                var propertyToCopy = copyFrom.Comment;
                IList<string>? resultingProperty;
                resultingProperty = new List<string>(propertyToCopy);
                result.Comment = resultingProperty;
            }
            {
                // New list holding the same ILanguageTaggedString objects as the source.
                var propertyToCopy = copyFrom.Description;
                IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? resultingProperty;
                resultingProperty = new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(propertyToCopy);
                result.Description = resultingProperty;
            }
            {
                // Value copy; null stays null.
                var propertyToCopy = copyFrom.InterfaceObjectType;
                Int64? resultingProperty;
                resultingProperty = propertyToCopy;
                result.InterfaceObjectType = resultingProperty;
            }
            {
                // Copied as is, like the instance copy, with no range check.
                var propertyToCopy = copyFrom.Maximum;
                Double? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Maximum = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.Minimum;
                Double? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Minimum = resultingProperty;
            }
            {
                // A separate list of the same Int64 values.
                var propertyToCopy = copyFrom.NonKNXmappingAddress;
                IList<Int64>? resultingProperty;
                resultingProperty = new List<Int64>(propertyToCopy);
                result.NonKNXmappingAddress = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.PointName;
                IList<string>? resultingProperty;
                resultingProperty = new List<string>(propertyToCopy);
                result.PointName = resultingProperty;
            }
            {
                // Copied as is, including values outside the unsignedByte range.
                var propertyToCopy = copyFrom.PropertyIdentifier;
                Int64? resultingProperty;
                resultingProperty = propertyToCopy;
                result.PropertyIdentifier = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.Readable;
                bool? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Readable = resultingProperty;
            }
            {
                // New list, shared tagged-string objects.
                var propertyToCopy = copyFrom.Title;
                IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? resultingProperty;
                resultingProperty = new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(propertyToCopy);
                result.Title = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.Writable;
                bool? resultingProperty;
                resultingProperty = propertyToCopy;
                result.Writable = resultingProperty;
            }
            {
                // No type test is made here. The lambda calls CopyToIMutablePhenomenonQualityKind
                // on each element, which compiles only because the element type exposed by
                // IImmutableDatapoint offers that method. ToList again forces all copies while the
                // scope is open.
                var propertyToCopy = copyFrom.ActsOnPhenomenonQualityKind;
                IList<En5009062.Tag.IPhenomenonQualityKind>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IPhenomenonQualityKind>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind);
                }).ToList());
                result.ActsOnPhenomenonQualityKind = resultingProperty;
            }
            {
                // The equipment quality kinds are copied through their own
                // CopyToIMutableEquipmentQualityKind via the scope.
                var propertyToCopy = copyFrom.AdjustsEquipmentQualityKind;
                IList<En5009062.Tag.IEquipmentQualityKind>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IEquipmentQualityKind>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind);
                }).ToList());
                result.AdjustsEquipmentQualityKind = resultingProperty;
            }
            {
                // Each functional block is copied through its own method via the scope. The same
                // block appearing in Composes, ComposesInput or ComposesOutput is passed with the
                // same source key each time.
                var propertyToCopy = copyFrom.Composes;
                IList<IFunctionalBlock>? resultingProperty;
                resultingProperty = new List<IFunctionalBlock>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionalBlock);
                }).ToList());
                result.Composes = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.ComposesInput;
                IList<IFunctionalBlock>? resultingProperty;
                resultingProperty = new List<IFunctionalBlock>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionalBlock);
                }).ToList());
                result.ComposesInput = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.ComposesOutput;
                IList<IFunctionalBlock>? resultingProperty;
                resultingProperty = new List<IFunctionalBlock>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionalBlock);
                }).ToList());
                result.ComposesOutput = resultingProperty;
            }
            {
                // Datapoint types are copied through CopyToIMutableDatapointType via the scope.
                var propertyToCopy = copyFrom.DatapointType;
                IList<Ontology.Cyteza.IDatapointType>? resultingProperty;
                resultingProperty = new List<Ontology.Cyteza.IDatapointType>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapointType);
                }).ToList());
                result.DatapointType = resultingProperty;
            }
            {
                // Operation kinds are copied through CopyToIMutableOperationKind via the scope.
                var propertyToCopy = copyFrom.HasOperationKind;
                IList<En5009062.Tag.IOperationKind>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IOperationKind>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOperationKind);
                }).ToList());
                result.HasOperationKind = resultingProperty;
            }
            {
                // Point interfaces are copied through CopyToIMutablePointInterface via the scope.
                var propertyToCopy = copyFrom.HasPointInterface;
                IList<En5009062.Tag.IPointInterface>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IPointInterface>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePointInterface);
                }).ToList());
                result.HasPointInterface = resultingProperty;
            }
            {
                // Quality kinds are copied through CopyToIMutableQualityKind via the scope.
                var propertyToCopy = copyFrom.HasQualityKind;
                IList<En5009062.Tag.IQualityKind>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IQualityKind>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableQualityKind);
                }).ToList());
                result.HasQualityKind = resultingProperty;
            }
            {
                // The elements are datapoints, so their CopyToIMutableDatapoint can lead back into
                // datapoint copying while this method runs. The immutable source registered above
                // is available in the scope for that case.
                var propertyToCopy = copyFrom.HasStatus;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.HasStatus = resultingProperty;
            }
            {
                // Union-typed tags are copied through
                // CopyToIMutableOperationKindOrIMutableQualityKind via the scope.
                var propertyToCopy = copyFrom.HasTagSet;
                IList<Unions.IOperationKindOrIQualityKind>? resultingProperty;
                resultingProperty = new List<Unions.IOperationKindOrIQualityKind>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOperationKindOrIMutableQualityKind);
                }).ToList());
                result.HasTagSet = resultingProperty;
            }
            {
                // Related datapoints are copied via the scope, as in HasStatus.
                var propertyToCopy = copyFrom.Influences;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.Influences = resultingProperty;
            }
            {
                // Related datapoints are copied via the scope, as in HasStatus.
                var propertyToCopy = copyFrom.IsChangedValueOf;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.IsChangedValueOf = resultingProperty;
            }
            {
                // Related datapoints are copied via the scope, as in HasStatus.
                var propertyToCopy = copyFrom.IsDescriptionOf;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.IsDescriptionOf = resultingProperty;
            }
            {
                // Related datapoints are copied via the scope, as in HasStatus.
                var propertyToCopy = copyFrom.IsHeartBeatOf;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.IsHeartBeatOf = resultingProperty;
            }
            {
                // Related datapoints are copied via the scope, as in HasStatus.
                var propertyToCopy = copyFrom.IsMetaDataOf;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.IsMetaDataOf = resultingProperty;
            }
            {
                // Related datapoints are copied via the scope, as in HasStatus.
                var propertyToCopy = copyFrom.IsMinimalRepetitionTimeOf;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.IsMinimalRepetitionTimeOf = resultingProperty;
            }
            {
                // Uses the same copy method as AdjustsEquipmentQualityKind in this static method,
                // so shared elements carry the same key.
                var propertyToCopy = copyFrom.MeasuresEquipmentQualityKind;
                IList<En5009062.Tag.IEquipmentQualityKind>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IEquipmentQualityKind>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind);
                }).ToList());
                result.MeasuresEquipmentQualityKind = resultingProperty;
            }
            {
                // Uses the same copy method as ActsOnPhenomenonQualityKind in this static method.
                var propertyToCopy = copyFrom.ObservesPhenomenonQualityKind;
                IList<En5009062.Tag.IPhenomenonQualityKind>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.IPhenomenonQualityKind>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind);
                }).ToList());
                result.ObservesPhenomenonQualityKind = resultingProperty;
            }
            {
                // Trades are copied through CopyToIMutableTrade via the scope.
                var propertyToCopy = copyFrom.OperatesForTrade;
                IList<En5009062.Tag.ITrade>? resultingProperty;
                resultingProperty = new List<En5009062.Tag.ITrade>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableTrade);
                }).ToList());
                result.OperatesForTrade = resultingProperty;
            }
            {
                var propertyToCopy = copyFrom.OperatesOnProtocol;
                En5009062.Tag.IProtocol? resultingProperty;
                // sourceObject is only a second name for the protocol read above. The null test
                // that follows decides whether the scope is used at all.
                var sourceObject = propertyToCopy;
                if (sourceObject is null) {
                    // A missing protocol stays missing in the mutable copy.
                    resultingProperty = null;
                } else {
                    // A present protocol is copied through its own CopyToIMutableProtocol via the
                    // scope.
                    resultingProperty = scope.CopyOrReturnExistingCopy(sourceObject, sourceObject.CopyToIMutableProtocol);
                }
                result.OperatesOnProtocol = resultingProperty;
            }
            {
                // Overridden datapoints are copied via the scope, as in HasStatus.
                var propertyToCopy = copyFrom.Overrides;
                IList<IDatapoint>? resultingProperty;
                resultingProperty = new List<IDatapoint>(propertyToCopy.Select(propertyToCopy => {
                     return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint);
                }).ToList());
                result.Overrides = resultingProperty;
            }
            // Returned as IMutableDatapoint; Template is left null because this method never sets
            // it.
            return result;
        }
    }
}
#pragma warning restore IDE1006
#pragma warning restore
#nullable disable
