/*
 * Declares five data classes whose properties carry tags for mapping to and from RDF. Each tag
 * gives a predicate identifier and an Order value, and literal values also get a datatype. Every
 * class derives from UniqueKimInstance and implements its matching interface. Its one constructor
 * copies each argument into the property of the same name, with no checks, defaults or copies.
 * Properties without a LiteralType tag hold other model objects through interfaces, which links
 * assets, equipment, devices and datapoints into a graph. Cabinet, Device and Equipment each
 * declare the shared equipment properties themselves instead of inheriting them, so a change to
 * one of those properties must be repeated in each class.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Core {
    
    /// <summary>
    /// The smallest of the five shapes. An asset holds only its identity, extra nodes, description
    /// and title values, and the assets it contains. ContainsAsset is typed by the IAsset
    /// interface, so assets can nest inside assets to any depth.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Asset")]
    public class Asset : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IAsset {
        /// <summary>
        /// Every argument is stored exactly as given. A null collection stays null rather than
        /// becoming empty. Collections are kept by reference, so a change made through the caller's
        /// reference also shows on the instance, and the other way round.
        /// </summary>
        public Asset(System.Collections.Generic.ICollection<System.ValueTuple<string, VDS.RDF.INode>> _additionalproperties, string _iri, System.Collections.Generic.ICollection<string> description, System.Collections.Generic.ICollection<string> title, System.Collections.Generic.ICollection<IAsset> containsAsset) {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
            this.ContainsAsset = containsAsset;
        }
        /// <summary>
        /// Each entry pairs a string with a dotNetRdf INode, so values that have no typed property
        /// of their own can still travel with the instance.
        /// </summary>
        [Order(50)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.ICollection<System.ValueTuple<string,VDS.RDF.INode>> _additionalProperties { get; set; }
        /// <summary>
        /// The instance's own identifier. It is tagged with an Order like the data properties, so
        /// it takes a slot in the same sequence.
        /// </summary>
        [Order(61)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        /// <summary>
        /// Order values rise in declaration order within each class (here 50, 61, 72, 81, 90). The
        /// numbers are not shared across classes, so Description is 72 here but 84 in Equipment. A
        /// property added between two others needs a value between theirs to keep that sequence.
        /// </summary>
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Description { get; set; }
        /// <summary>
        /// Title and Description use the generic RDF literal datatype rather than xsd:string. Both
        /// are collections, so each can hold several values.
        /// </summary>
        [Order(81)]
        [Iri("http://purl.org/dc/terms/title")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Title { get; set; }
        /// <summary>
        /// A reference property. It has no LiteralType and its elements are model objects, so its
        /// entries are links to other nodes, not literal values.
        /// </summary>
        [Order(90)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.ICollection<IAsset> ContainsAsset { get; set; }
    }

    /// <summary>
    /// Holds the same properties as Equipment plus Comment, but declares them itself. It derives
    /// from UniqueKimInstance, not from Equipment, so nothing added to Equipment reaches it.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Cabinet")]
    public class Cabinet : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, ICabinet {
        /// <summary>
        /// The parameters follow the property declaration order. HasProduct may be null, and any
        /// collection passed as null is stored as null.
        /// </summary>
        public Cabinet(System.Collections.Generic.ICollection<System.ValueTuple<string, VDS.RDF.INode>> _additionalproperties, string _iri, System.Collections.Generic.ICollection<string> comment, System.Collections.Generic.ICollection<string> description, System.Collections.Generic.ICollection<string> title, System.Collections.Generic.ICollection<IAsset> containsAsset, System.Collections.Generic.ICollection<IEquipment> hasPart, IProduct? hasProduct, System.Collections.Generic.ICollection<En5009062.Tag.IQualityKind> hasQualityKind, System.Collections.Generic.ICollection<En5009062.Loc.ILocation> isEquipmentOf) {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Comment = comment;
            this.Description = description;
            this.Title = title;
            this.ContainsAsset = containsAsset;
            this.HasPart = hasPart;
            this.HasProduct = hasProduct;
            this.HasQualityKind = hasQualityKind;
            this.IsEquipmentOf = isEquipmentOf;
        }
        [Order(65)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.ICollection<System.ValueTuple<string,VDS.RDF.INode>> _additionalProperties { get; set; }
        [Order(76)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        /// <summary>
        /// Comment is tagged xsd:string, while Description and Title use the generic RDF literal
        /// type, so the two kinds of text carry different datatype tags.
        /// </summary>
        [Order(87)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public System.Collections.Generic.ICollection<string> Comment { get; set; }
        [Order(96)]
        [Iri("http://purl.org/dc/terms/description")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Description { get; set; }
        [Order(105)]
        [Iri("http://purl.org/dc/terms/title")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Title { get; set; }
        [Order(114)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.ICollection<IAsset> ContainsAsset { get; set; }
        [Order(122)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
        public System.Collections.Generic.ICollection<IEquipment> HasPart { get; set; }
        /// <summary>
        /// A single-valued link. It is a nullable reference rather than a collection, so at most
        /// one product is attached and null means none.
        /// </summary>
        [Order(130)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
        public IProduct? HasProduct { get; set; }
        /// <summary>
        /// This link and IsEquipmentOf point into the En5009062.Tag and En5009062.Loc namespaces,
        /// so this class depends on types declared there.
        /// </summary>
        [Order(138)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public System.Collections.Generic.ICollection<En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        /// <summary>
        /// Read from the equipment side: each location listed is one this cabinet is equipment of.
        /// Because it is a collection, one cabinet can belong to several locations.
        /// </summary>
        [Order(146)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
        public System.Collections.Generic.ICollection<En5009062.Loc.ILocation> IsEquipmentOf { get; set; }
    }

    /// <summary>
    /// Holds one datapoint's numeric limits, access flags and addressing, plus links to function
    /// blocks, datapoint types, tags, trades, a protocol and other datapoints. It alone has a
    /// property, Template, that carries no tags and is not set by the constructor.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Datapoint")]
    public class Datapoint : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IDatapoint {
        /// <summary>
        /// The parameters follow the property order. The Nullable ones (interfaceObjectType,
        /// maximum, minimum, propertyIdentifier, readable, writable) take null to mean "absent",
        /// and that null is stored unchanged. Template is not a parameter, so it starts as null.
        /// </summary>
        public Datapoint(System.Collections.Generic.ICollection<System.ValueTuple<string, VDS.RDF.INode>> _additionalproperties, string _iri, System.Collections.Generic.ICollection<string> comment, System.Collections.Generic.ICollection<string> description, System.Nullable<ulong> interfaceObjectType, System.Nullable<double> maximum, System.Nullable<double> minimum, System.Collections.Generic.ICollection<long> nonKNXmappingAddress, System.Nullable<ulong> propertyIdentifier, System.Nullable<bool> readable, System.Collections.Generic.ICollection<string> title, System.Nullable<bool> writable, System.Collections.Generic.ICollection<IFunctionalBlock> composes, System.Collections.Generic.ICollection<Ontology.Cyteza.IDatapointType> datapointType, System.Collections.Generic.ICollection<En5009062.Tag.IPointInterface> hasPointInterface, System.Collections.Generic.ICollection<Unions.IOperationKindOrQualityKind> hasTagSet, System.Collections.Generic.ICollection<IDatapoint> influences, System.Collections.Generic.ICollection<IDatapoint> isMetaDataOf, System.Collections.Generic.ICollection<En5009062.Tag.ITrade> operatesForTrade, En5009062.Tag.IProtocol? operatesOnProtocol) {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Comment = comment;
            this.Description = description;
            this.InterfaceObjectType = interfaceObjectType;
            this.Maximum = maximum;
            this.Minimum = minimum;
            this.NonKNXmappingAddress = nonKNXmappingAddress;
            this.PropertyIdentifier = propertyIdentifier;
            this.Readable = readable;
            this.Title = title;
            this.Writable = writable;
            this.Composes = composes;
            this.DatapointType = datapointType;
            this.HasPointInterface = hasPointInterface;
            this.HasTagSet = hasTagSet;
            this.Influences = influences;
            this.IsMetaDataOf = isMetaDataOf;
            this.OperatesForTrade = operatesForTrade;
            this.OperatesOnProtocol = operatesOnProtocol;
        }
        [Order(96)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.ICollection<System.ValueTuple<string,VDS.RDF.INode>> _additionalProperties { get; set; }
        [Order(107)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        [Order(118)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public System.Collections.Generic.ICollection<string> Comment { get; set; }
        [Order(127)]
        [Iri("http://purl.org/dc/terms/description")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Description { get; set; }
        /// <summary>
        /// Values tagged xsd:positiveInteger are held as unsigned 64-bit numbers, and null stands
        /// for no value. PropertyIdentifier below follows the same pattern.
        /// </summary>
        [Order(136)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")][LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public System.Nullable<ulong> InterfaceObjectType { get; set; }
        /// <summary>
        /// Maximum and Minimum are independent nullable doubles tagged xsd:decimal. Either one may
        /// be null while the other is set.
        /// </summary>
        [Order(145)]
        [Iri("https://www.w3.org/2019/wot/json-schema#maximum")][LiteralType("http://www.w3.org/2001/XMLSchema#decimal")]
        public System.Nullable<double> Maximum { get; set; }
        [Order(154)]
        [Iri("https://www.w3.org/2019/wot/json-schema#minimum")][LiteralType("http://www.w3.org/2001/XMLSchema#decimal")]
        public System.Nullable<double> Minimum { get; set; }
        /// <summary>
        /// Unlike the single identifiers around it, this is a collection of signed 64-bit values
        /// tagged xsd:integer, so it can hold several addresses, including negative ones.
        /// </summary>
        [Order(163)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress")][LiteralType("http://www.w3.org/2001/XMLSchema#integer")]
        public System.Collections.Generic.ICollection<long> NonKNXmappingAddress { get; set; }
        [Order(172)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#propertyIdentifier")][LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public System.Nullable<ulong> PropertyIdentifier { get; set; }
        /// <summary>
        /// Readable and Writable are tri-state: true, false, or null when the flag is not given.
        /// Null is kept distinct from false.
        /// </summary>
        [Order(181)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#readable")][LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public System.Nullable<bool> Readable { get; set; }
        [Order(190)]
        [Iri("http://purl.org/dc/terms/title")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Title { get; set; }
        [Order(199)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#writable")][LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public System.Nullable<bool> Writable { get; set; }
        [Order(208)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#composes")]
        public System.Collections.Generic.ICollection<IFunctionalBlock> Composes { get; set; }
        [Order(216)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#datapointType")]
        public System.Collections.Generic.ICollection<Ontology.Cyteza.IDatapointType> DatapointType { get; set; }
        [Order(224)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointInterface")]
        public System.Collections.Generic.ICollection<En5009062.Tag.IPointInterface> HasPointInterface { get; set; }
        /// <summary>
        /// The elements are typed by Unions.IOperationKindOrQualityKind, so one collection holds
        /// both kinds the name joins.
        /// </summary>
        [Order(232)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet")]
        public System.Collections.Generic.ICollection<Unions.IOperationKindOrQualityKind> HasTagSet { get; set; }
        /// <summary>
        /// Influences and IsMetaDataOf link datapoints to other datapoints. The graph can therefore
        /// contain cycles, including a datapoint that lists itself, and any code that walks these
        /// links must not assume it ends.
        /// </summary>
        [Order(240)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#influences")]
        public System.Collections.Generic.ICollection<IDatapoint> Influences { get; set; }
        [Order(248)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isMetaDataOf")]
        public System.Collections.Generic.ICollection<IDatapoint> IsMetaDataOf { get; set; }
        [Order(256)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
        public System.Collections.Generic.ICollection<En5009062.Tag.ITrade> OperatesForTrade { get; set; }
        /// <summary>
        /// A single-valued link: at most one protocol, with null meaning none.
        /// </summary>
        [Order(264)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol")]
        public En5009062.Tag.IProtocol? OperatesOnProtocol { get; set; }
        /// <summary>
        /// This is the only property here with no Iri or Order tag, and the constructor never
        /// assigns it. A new Datapoint therefore has Template set to null until something sets it.
        /// </summary>
        public Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; set; }
    }

    /// <summary>
    /// The widest class. It has the equipment properties of Cabinet and Equipment, device details
    /// such as firmware, hardware, addresses and timestamps, and links to channels, proxies, hosted
    /// programs and supported function blocks.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Device")]
    public class Device : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IDevice {
        /// <summary>
        /// The 23 parameters follow the property order. Several neighbouring ones share a type,
        /// such as the four nullable strings from firmware to installationHints and the two
        /// nullable DateTime values. Arguments passed in the wrong order among these still compile
        /// and are stored under the wrong property.
        /// </summary>
        public Device(System.Collections.Generic.ICollection<System.ValueTuple<string, VDS.RDF.INode>> _additionalproperties, string _iri, string? assignedTrade, System.Collections.Generic.ICollection<string> comment, System.Collections.Generic.ICollection<string> description, string? firmware, string? hardware, string? individualAddress, string? installationHints, System.Nullable<System.DateTime> lastDownloaded, System.Nullable<System.DateTime> lastModified, string? serialNumber, string? state, System.Collections.Generic.ICollection<string> title, System.Collections.Generic.ICollection<IAsset> containsAsset, System.Collections.Generic.ICollection<Ontology.Cyteza.IChannel> hasChannel, System.Collections.Generic.ICollection<IEquipment> hasPart, IProduct? hasProduct, System.Collections.Generic.ICollection<IGateway> hasProxy, System.Collections.Generic.ICollection<En5009062.Tag.IQualityKind> hasQualityKind, System.Collections.Generic.ICollection<IApplicationProgram> hosts, System.Collections.Generic.ICollection<En5009062.Loc.ILocation> isEquipmentOf, System.Collections.Generic.ICollection<IFunctionalBlock> supportsFunctionalBlock) {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.AssignedTrade = assignedTrade;
            this.Comment = comment;
            this.Description = description;
            this.Firmware = firmware;
            this.Hardware = hardware;
            this.IndividualAddress = individualAddress;
            this.InstallationHints = installationHints;
            this.LastDownloaded = lastDownloaded;
            this.LastModified = lastModified;
            this.SerialNumber = serialNumber;
            this.State = state;
            this.Title = title;
            this.ContainsAsset = containsAsset;
            this.HasChannel = hasChannel;
            this.HasPart = hasPart;
            this.HasProduct = hasProduct;
            this.HasProxy = hasProxy;
            this.HasQualityKind = hasQualityKind;
            this.Hosts = hosts;
            this.IsEquipmentOf = isEquipmentOf;
            this.SupportsFunctionalBlock = supportsFunctionalBlock;
        }
        [Order(105)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.ICollection<System.ValueTuple<string,VDS.RDF.INode>> _additionalProperties { get; set; }
        [Order(116)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        /// <summary>
        /// A plain string literal. Datapoint, by contrast, records trades as links to ITrade
        /// objects through OperatesForTrade, and no code here relates the two.
        /// </summary>
        [Order(127)]
        [Iri("http://schema.cyteza.org/2020/ontology/mac#assignedTrade")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? AssignedTrade { get; set; }
        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public System.Collections.Generic.ICollection<string> Comment { get; set; }
        [Order(145)]
        [Iri("http://purl.org/dc/terms/description")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Description { get; set; }
        [Order(154)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#firmware")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Firmware { get; set; }
        [Order(163)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hardware")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Hardware { get; set; }
        /// <summary>
        /// Held as an xsd:string, not a number, so this code does not check its format and accepts
        /// any text.
        /// </summary>
        [Order(172)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#individualAddress")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? IndividualAddress { get; set; }
        [Order(181)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#installationHints")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? InstallationHints { get; set; }
        /// <summary>
        /// LastDownloaded and LastModified are nullable DateTime values tagged xsd:dateTime. Null
        /// means the time was not recorded.
        /// </summary>
        [Order(190)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded")][LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
        public System.Nullable<System.DateTime> LastDownloaded { get; set; }
        [Order(199)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")][LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
        public System.Nullable<System.DateTime> LastModified { get; set; }
        [Order(208)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? SerialNumber { get; set; }
        [Order(217)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")][LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? State { get; set; }
        [Order(226)]
        [Iri("http://purl.org/dc/terms/title")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Title { get; set; }
        [Order(235)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.ICollection<IAsset> ContainsAsset { get; set; }
        [Order(243)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasChannel")]
        public System.Collections.Generic.ICollection<Ontology.Cyteza.IChannel> HasChannel { get; set; }
        [Order(251)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
        public System.Collections.Generic.ICollection<IEquipment> HasPart { get; set; }
        [Order(259)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
        public IProduct? HasProduct { get; set; }
        /// <summary>
        /// A collection of IGateway links, so a device can list several proxies or none.
        /// </summary>
        [Order(267)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy")]
        public System.Collections.Generic.ICollection<IGateway> HasProxy { get; set; }
        [Order(275)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public System.Collections.Generic.ICollection<En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        /// <summary>
        /// Lists the application programs this device hosts, as links to IApplicationProgram
        /// objects.
        /// </summary>
        [Order(283)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hosts")]
        public System.Collections.Generic.ICollection<IApplicationProgram> Hosts { get; set; }
        [Order(291)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
        public System.Collections.Generic.ICollection<En5009062.Loc.ILocation> IsEquipmentOf { get; set; }
        /// <summary>
        /// Lists the function blocks this device supports. Datapoint.Composes links datapoints to
        /// IFunctionalBlock from the other side, but nothing here keeps the two in step.
        /// </summary>
        [Order(299)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock")]
        public System.Collections.Generic.ICollection<IFunctionalBlock> SupportsFunctionalBlock { get; set; }
    }

    /// <summary>
    /// Has the same property set as Cabinet minus Comment. Device repeats these properties too, but
    /// neither class derives from this one.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Equipment")]
    public class Equipment : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IEquipment {
        /// <summary>
        /// The nine parameters follow the property order and are stored as given, including nulls
        /// and shared collection references.
        /// </summary>
        public Equipment(System.Collections.Generic.ICollection<System.ValueTuple<string, VDS.RDF.INode>> _additionalproperties, string _iri, System.Collections.Generic.ICollection<string> description, System.Collections.Generic.ICollection<string> title, System.Collections.Generic.ICollection<IAsset> containsAsset, System.Collections.Generic.ICollection<IEquipment> hasPart, IProduct? hasProduct, System.Collections.Generic.ICollection<En5009062.Tag.IQualityKind> hasQualityKind, System.Collections.Generic.ICollection<En5009062.Loc.ILocation> isEquipmentOf) {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
            this.ContainsAsset = containsAsset;
            this.HasPart = hasPart;
            this.HasProduct = hasProduct;
            this.HasQualityKind = hasQualityKind;
            this.IsEquipmentOf = isEquipmentOf;
        }
        [Order(62)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.ICollection<System.ValueTuple<string,VDS.RDF.INode>> _additionalProperties { get; set; }
        [Order(73)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        [Order(84)]
        [Iri("http://purl.org/dc/terms/description")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Description { get; set; }
        [Order(93)]
        [Iri("http://purl.org/dc/terms/title")][LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.ICollection<string> Title { get; set; }
        [Order(102)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.ICollection<IAsset> ContainsAsset { get; set; }
        /// <summary>
        /// Typed by IEquipment, so equipment can contain equipment to any depth, and nothing here
        /// stops an item from listing itself.
        /// </summary>
        [Order(110)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
        public System.Collections.Generic.ICollection<IEquipment> HasPart { get; set; }
        [Order(118)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
        public IProduct? HasProduct { get; set; }
        [Order(126)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public System.Collections.Generic.ICollection<En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        [Order(134)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
        public System.Collections.Generic.ICollection<En5009062.Loc.ILocation> IsEquipmentOf { get; set; }
    }
}
