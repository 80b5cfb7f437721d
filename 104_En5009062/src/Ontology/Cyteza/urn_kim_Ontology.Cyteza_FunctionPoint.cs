/*
 * Models a function point: one value on the bus with its group address, access flags, security
 * mode, datapoint type and tags. The constructor takes one argument per annotated property and
 * assigns each directly, leaving only Template unset. Addressing is offered in several forms side
 * by side: a numeric group address, an optional IPv6 multicast string, non-CYTEZA mapping
 * addresses and the Groups relation. Nothing here makes these forms agree. Tags come from
 * EquipmentQualityKind and similar types through the union interface behind HasTagSet.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace Ontology.Cyteza
{
    /// <summary>
    /// IKimEntityWithTemplates and IKimBakeable make this the one class shown that carries a
    /// Template; the class itself holds no baking logic, only the Template property.
    /// </summary>
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#FunctionPoint")]
    public class FunctionPoint : UniqueKimInstance, IFunctionPoint, global::En5009062.Core.IAspect, global::En5009062.Core.IThing, IKimEntity, IKimEntityWithTemplates, IKimBakeable
    {
        /// <summary>
        /// groupAddress is a required ulong, so every function point stores some value, while
        /// readable and writable are nullable to allow "not stated"; collections and references may
        /// be passed as null.
        /// </summary>
        public FunctionPoint(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> comment,
            ICollection<string> description,
            ulong groupAddress,
            string ipv6Multicast,
            ICollection<long> nonKNXmappingAddress,
            bool? readable,
            string securityMode,
            ICollection<string> title,
            bool? writable,
            global::Ontology.Cyteza.IDatapointType datapointType,
            ICollection<global::En5009062.Core.IPoint> groups,
            ICollection<global::Unions.IOperationKindOrQualityKind> hasTagSet,
            ICollection<global::Ontology.Cyteza.IFunctionPoint> isStatusOf,
            ICollection<global::En5009062.Tag.ITrade> operatesForTrade,
            global::En5009062.Tag.IProtocol operatesOnProtocol
        )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Comment = comment;
            this.Description = description;
            // A 2-byte group address fits in 0 to 65535; the ulong property accepts larger values
            // unchecked, so keeping that bound is up to the caller.
            this.GroupAddress = groupAddress;
            this.Ipv6Multicast = ipv6Multicast;
            this.NonKNXmappingAddress = nonKNXmappingAddress;
            // Readable and Writable are three-state: true, false, or null when the access mode is
            // unknown, so code reading them should not treat null as false.
            this.Readable = readable;
            // The security mode is a free string; no set of allowed values is checked here.
            this.SecurityMode = securityMode;
            this.Title = title;
            this.Writable = writable;
            // DatapointType is a single reference, so one function point has at most one value
            // encoding, while several points may share the same DatapointType object.
            this.DatapointType = datapointType;
            this.Groups = groups;
            this.HasTagSet = hasTagSet;
            this.IsStatusOf = isStatusOf;
            this.OperatesForTrade = operatesForTrade;
            this.OperatesOnProtocol = operatesOnProtocol;
        }

        /// <summary>
        /// Holds data-property values as raw dotNetRdf nodes, each paired with the identifier of
        /// the property it came from.
        /// </summary>
        [Order(87)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        [Order(98)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }

        /// <summary>
        ///                      Length unlimited comment about the individual it is attached to.
        /// </summary>
        [Order(109)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public ICollection<string> Comment{ get; set; }

        /// <summary>
        ///                     The phrase which sums up what a functional block does. The following verb form (specification of how it is done) defined in the ontology does not need to be repeated.
        ///                 
        /// </summary>
        [Order(118)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description{ get; set; }

        /// <summary>
        ///                      The value of the length 2 byte group address.
        /// </summary>
        [Order(127)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#groupAddress")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public ulong GroupAddress{ get; set; }

        /// <summary>
        /// Kept as a string, so the IPv6 multicast address is neither parsed nor validated; it is
        /// null when the point has none.
        /// </summary>
        [Order(136)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#ipv6Multicast")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Ipv6Multicast{ get; set; }

        /// <summary>
        ///                     A non CYTEZA mapping address can represent a mapping address to BACnet or Modbus, including register address. Not used in SEC 
        /// </summary>
        [Order(145)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#integer")]
        public ICollection<long> NonKNXmappingAddress{ get; set; }

        /// <summary>
        ///                      Is readable is an indicator value to state that a given function point can be read (bus read). 
        ///                 
        /// </summary>
        [Order(154)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#readable")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public bool? Readable{ get; set; }

        /// <summary>
        ///                     The general security mode a function point uses. On telegram level it is the applicationlayer confidentiality flag, which indicates the use of Data Security for application telegrams (secure telegram). 
        /// </summary>
        [Order(163)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#securityMode")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string SecurityMode{ get; set; }

        /// <summary>
        ///                     The title drafts what a functional block does not in terms of capabilities/functionality, but in terms of managed assets.
        ///                 
        /// </summary>
        [Order(172)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title{ get; set; }

        /// <summary>
        ///                      Is writable is an indicator value to state that a given function point can be written (bus write). 
        /// </summary>
        [Order(181)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#writable")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public bool? Writable{ get; set; }

        /// <summary>
        ///                     The object of that triple is a URI of a instance of the class kevent:ConfigurationProfile class and describes its value in CYTEZA.
        /// </summary>
        [Order(190)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#datapointType")]
        public global::Ontology.Cyteza.IDatapointType DatapointType{ get; set; }

        /// <summary>
        ///                     The group address in tripilfe notation distinct to a list of logical function instance that could be alternative to the groupAddress property.
        /// </summary>
        [Order(198)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
        public ICollection<global::En5009062.Core.IPoint> Groups{ get; set; }

        /// <summary>
        /// The union interface lets both operation kinds and quality kinds, such as
        /// EquipmentQualityKind, share one tag-set collection.
        /// </summary>
        [Order(206)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet")]
        public ICollection<global::Unions.IOperationKindOrQualityKind> HasTagSet{ get; set; }

        /// <summary>
        /// Points to other function points whose status this point reports; the relation is
        /// one-way, as nothing here adds the inverse link on the target.
        /// </summary>
        [Order(214)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isStatusOf")]
        public ICollection<global::Ontology.Cyteza.IFunctionPoint> IsStatusOf{ get; set; }

        /// <summary>
        /// Multi-valued, so a point may serve several trades.
        /// </summary>
        [Order(222)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
        public ICollection<global::En5009062.Tag.ITrade> OperatesForTrade{ get; set; }

        /// <summary>
        /// Single-valued, unlike OperatesForTrade, so a point names at most one protocol.
        /// </summary>
        [Order(230)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol")]
        public global::En5009062.Tag.IProtocol OperatesOnProtocol{ get; set; }

        /// <summary>
        /// Has no Order or Iri attribute and no constructor parameter, so it is not among the
        /// mapped ontology properties and stays null until assigned after construction.
        /// </summary>
        public IKimTemplate Template { get; set; }
    }
}
