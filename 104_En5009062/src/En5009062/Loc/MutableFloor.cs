/*
 * Holds one building floor as an editable record: the IRI, the Comment, Description and Title
 * texts, the Number and State strings, and lists of links to equipment, addresses, application
 * functions and other locations. Each link list is a settable IList and is also exposed, through
 * explicit interface members, as a fresh List snapshot on every read. An instance is filled either
 * by the all-fields constructor or by property setters on an instance made with the private
 * parameterless constructor. CopyToIMutableFloor and CopyFromIImmutableFloor build a new
 * MutableFloor field by field, copying every linked entity through one CopyToEntityScope and
 * assigning the fields only at the end. CopyToIImmutableFloor hands the work to ImmutableFloor,
 * and every other Copy member forwards to one of these two floor copies.
 */
namespace En5009062.Loc
{
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;
    using System.Collections.Generic;
    using System.Linq;
    using VDS.RDF;
    
    /// <summary>
    /// A piece of a building located on a given storey.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Floor")]
    public class MutableFloor : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IMutableFloor
    {
        /// <summary>
        /// Property _additionalProperties.
        /// </summary>
        private System.Collections.Generic.IList<(string, INode)> additionalproperties;
        
        /// <summary>
        /// Property _iri.
        /// </summary>
        private string iri;
        
        /// <summary>
        /// Comment
        /// </summary>
        private System.Collections.Generic.IList<string> comment;
        
        /// <summary>
        /// Description
        /// </summary>
        private System.Collections.Generic.IList<ILanguageTaggedString> description;
        
        /// <summary>
        /// Number
        /// </summary>
        private string number;
        
        /// <summary>
        /// State
        /// </summary>
        private string state;
        
        /// <summary>
        /// Title
        /// </summary>
        private System.Collections.Generic.IList<ILanguageTaggedString> title;
        
        /// <summary>
        /// If a schema:IMutableLocation entity is the subject of a schema:containsEquipment statement relative to an schema:IMutableEquipment entity, the latter is referred to as an en50090-6:schema:IMutableEquipment of the former. 
        /// 
        /// Property containsEquipment is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Equipment.containsEquipmentAtLocation.
        /// </summary>
        private System.Collections.Generic.IList<En5009062.Core.IEquipment> containsEquipment;
        
        /// <summary>
        /// A postal address for a schema:IMutableLocation. Mandatory and only allowed if the schema:IMutableLocation is a site or building that is also a schema:IMutableThing entity (multiple inheritance).
        /// 
        /// Property hasAddress is indexed by schema:Loc.schema:IMutableLocation.
        /// </summary>
        private System.Collections.Generic.IList<Vcard.Ns.IAddress> hasAddress;
        
        /// <summary>
        /// Inverse of schema:adjacentLocation.
        /// </summary>
        private System.Collections.Generic.IList<ILocation> hasAdjacentLocation;
        
        /// <summary>
        /// Property hasApplicationFunction is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Core.schema:IMutableApplicationFunction.implementsOrHasImplemented.
        /// </summary>
        private System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> hasApplicationFunction;
        
        /// <summary>
        /// Property hasBuilding is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Loc.schema:IMutableBuilding.isLocatedInsideOrHasInside.
        /// </summary>
        private System.Collections.Generic.IList<IBuilding> hasBuilding;
        
        /// <summary>
        /// Property hasFloor is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Loc.schema:IMutableFloor.isLocatedInsideOrHasInside.
        /// </summary>
        private System.Collections.Generic.IList<IFloor> hasFloor;
        
        /// <summary>
        /// The intent for which an schema:IMutableLocation is often or typically used. Independent of the function of the building itself.
        /// 
        /// Property hasLocation is indexed by schema:Loc.schema:IMutableLocation.
        /// </summary>
        private System.Collections.Generic.IList<ILocation> hasLocation;
        
        /// <summary>
        /// The intent for which an schema:IMutableLocation is often or typically used. Independent of the function of the building itself.
        /// 
        /// Property hasLocationUsage is indexed by schema:Tag.schema:IMutableLocation.
        /// </summary>
        private System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> hasLocationUsage;
        
        /// <summary>
        /// The lower schema:IMutableFloor in a schema:IMutableBuilding.
        /// 
        /// Property hasLowerFloor is indexed by schema:Loc.schema:IMutableFloor.
        /// </summary>
        private System.Collections.Generic.IList<IFloor> hasLowerFloor;
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        private System.Collections.Generic.IList<IOutside> hasOutside;
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        private System.Collections.Generic.IList<IRoom> hasRoom;
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        private System.Collections.Generic.IList<IRoomSegment> hasRoomSegment;
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        private System.Collections.Generic.IList<ISiteSegment> hasSiteSegment;
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        private System.Collections.Generic.IList<ISpace> hasSpace;
        
        /// <summary>
        /// The upper schema:IMutableFloor in a schema:IMutableBuilding.
        /// 
        /// Property hasUpperFloor is indexed by schema:Loc.schema:IMutableFloor.
        /// </summary>
        private System.Collections.Generic.IList<IFloor> hasUpperFloor;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public MutableFloor(System.Collections.Generic.IList<(string, INode)> additionalproperties, string iri, System.Collections.Generic.IList<string> comment, System.Collections.Generic.IList<ILanguageTaggedString> description, string number, string state, System.Collections.Generic.IList<ILanguageTaggedString> title, System.Collections.Generic.IList<En5009062.Core.IEquipment> containsEquipment, System.Collections.Generic.IList<Vcard.Ns.IAddress> hasAddress, System.Collections.Generic.IList<ILocation> hasAdjacentLocation, System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> hasApplicationFunction, System.Collections.Generic.IList<IBuilding> hasBuilding, System.Collections.Generic.IList<IFloor> hasFloor, System.Collections.Generic.IList<ILocation> hasLocation, System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> hasLocationUsage, System.Collections.Generic.IList<IFloor> hasLowerFloor, System.Collections.Generic.IList<IOutside> hasOutside, System.Collections.Generic.IList<IRoom> hasRoom, System.Collections.Generic.IList<IRoomSegment> hasRoomSegment, System.Collections.Generic.IList<ISiteSegment> hasSiteSegment, System.Collections.Generic.IList<ISpace> hasSpace, System.Collections.Generic.IList<IFloor> hasUpperFloor)
        {
            // Each argument is stored as the reference given, with no copy and no null check, so
            // the caller's lists become this floor's live lists. For example, a room the caller
            // later adds to its own hasRoom list also appears in HasRoom. The getters of the list
            // properties and of _iri pass their field through NullableHelper.Required, while
            // Number and State return their fields directly.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            // Number and State are the only values read back without NullableHelper.Required, so a
            // null passed here reaches readers of Number and State, and both copy methods,
            // unchanged.
            this.number = number;
            this.state = state;
            this.title = title;
            // From here on the arguments are link lists typed with the read-only interfaces. One
            // list may therefore hold mutable and immutable entities side by side, which is why
            // CopyToIMutableFloor tests the kind of every element it copies.
            this.containsEquipment = containsEquipment;
            this.hasAddress = hasAddress;
            this.hasAdjacentLocation = hasAdjacentLocation;
            this.hasApplicationFunction = hasApplicationFunction;
            this.hasBuilding = hasBuilding;
            this.hasFloor = hasFloor;
            this.hasLocation = hasLocation;
            this.hasLocationUsage = hasLocationUsage;
            // Lower and upper floors are plain lists like the others. The constructor does not add
            // this floor to the inverse list of the floors it is given, so both sides of a
            // floor-to-floor link are set only by whoever builds them.
            this.hasLowerFloor = hasLowerFloor;
            this.hasOutside = hasOutside;
            this.hasRoom = hasRoom;
            this.hasRoomSegment = hasRoomSegment;
            this.hasSiteSegment = hasSiteSegment;
            this.hasSpace = hasSpace;
            this.hasUpperFloor = hasUpperFloor;
        }
        
        /// <summary>
        /// Required by RDF Serializer.
        /// </summary>
        private MutableFloor()
        {
        }
        
        /// <inheritdoc />
        [Order(126)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IList<(string, INode)> _additionalProperties { get => Cyteza.Kim.Common.NullableHelper.Required(this.additionalproperties); set => this.additionalproperties = value; }
        
        /// <inheritdoc />
        System.Collections.Generic.IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties { get => new System.Collections.Generic.List<(string, INode)>(this._additionalProperties); }
        
        /// <inheritdoc />
        [Order(138)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get => Cyteza.Kim.Common.NullableHelper.Required(this.iri); set => this.iri = value; }
        
        /// <inheritdoc />
        string En5009062.Core.IThing._iri { get => this._iri; }
        
        /// <summary>
        /// Comment
        /// </summary>
        [Order(150)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public System.Collections.Generic.IList<string> Comment { get => Cyteza.Kim.Common.NullableHelper.Required(this.comment); set => this.comment = value; }
        
        /// <summary>
        /// Comment
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<string> ILocation.Comment { get => new System.Collections.Generic.List<string>(this.Comment); }
        
        /// <summary>
        /// Description
        /// </summary>
        [Order(163)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Description { get => Cyteza.Kim.Common.NullableHelper.Required(this.description); set => this.description = value; }
        
        /// <summary>
        /// Description
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description { get => new System.Collections.Generic.List<ILanguageTaggedString>(this.Description); }
        
        /// <summary>
        /// Number
        /// </summary>
        [Order(176)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number { get => this.number; set => this.number = value; }
        
        /// <summary>
        /// Number
        /// </summary>
        string ILocation.Number { get => this.Number; }
        
        /// <summary>
        /// State
        /// </summary>
        [Order(189)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State { get => this.state; set => this.state = value; }
        
        /// <summary>
        /// State
        /// </summary>
        string ILocation.State { get => this.State; }
        
        /// <summary>
        /// Title
        /// </summary>
        [Order(202)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Title { get => Cyteza.Kim.Common.NullableHelper.Required(this.title); set => this.title = value; }
        
        /// <summary>
        /// Title
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Title { get => new System.Collections.Generic.List<ILanguageTaggedString>(this.Title); }
        
        /// <summary>
        /// If a schema:IMutableLocation entity is the subject of a schema:containsEquipment statement relative to an schema:IMutableEquipment entity, the latter is referred to as an en50090-6:schema:IMutableEquipment of the former. 
        /// 
        /// Property containsEquipment is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Equipment.containsEquipmentAtLocation.
        /// </summary>
        [Order(215)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public System.Collections.Generic.IList<En5009062.Core.IEquipment> ContainsEquipment { get => Cyteza.Kim.Common.NullableHelper.Required(this.containsEquipment); set => this.containsEquipment = value; }
        
        /// <summary>
        /// If a schema:IMutableLocation entity is the subject of a schema:containsEquipment statement relative to an schema:IMutableEquipment entity, the latter is referred to as an en50090-6:schema:IMutableEquipment of the former. 
        /// 
        /// Property containsEquipment is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Equipment.containsEquipmentAtLocation.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IEquipment> ILocation.ContainsEquipment { get => new System.Collections.Generic.List<En5009062.Core.IEquipment>(this.ContainsEquipment); }
        
        /// <summary>
        /// A postal address for a schema:IMutableLocation. Mandatory and only allowed if the schema:IMutableLocation is a site or building that is also a schema:IMutableThing entity (multiple inheritance).
        /// 
        /// Property hasAddress is indexed by schema:Loc.schema:IMutableLocation.
        /// </summary>
        [Order(227)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public System.Collections.Generic.IList<Vcard.Ns.IAddress> HasAddress { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasAddress); set => this.hasAddress = value; }
        
        /// <summary>
        /// A postal address for a schema:IMutableLocation. Mandatory and only allowed if the schema:IMutableLocation is a site or building that is also a schema:IMutableThing entity (multiple inheritance).
        /// 
        /// Property hasAddress is indexed by schema:Loc.schema:IMutableLocation.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<Vcard.Ns.IAddress> ILocation.HasAddress { get => new System.Collections.Generic.List<Vcard.Ns.IAddress>(this.HasAddress); }
        
        /// <summary>
        /// Inverse of schema:adjacentLocation.
        /// </summary>
        [Order(239)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public System.Collections.Generic.IList<ILocation> HasAdjacentLocation { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasAdjacentLocation); set => this.hasAdjacentLocation = value; }
        
        /// <summary>
        /// Inverse of schema:adjacentLocation.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation { get => new System.Collections.Generic.List<ILocation>(this.HasAdjacentLocation); }
        
        /// <summary>
        /// Property hasApplicationFunction is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Core.schema:IMutableApplicationFunction.implementsOrHasImplemented.
        /// </summary>
        [Order(251)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> HasApplicationFunction { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasApplicationFunction); set => this.hasApplicationFunction = value; }
        
        /// <summary>
        /// Property hasApplicationFunction is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Core.schema:IMutableApplicationFunction.implementsOrHasImplemented.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IApplicationFunction> ILocation.HasApplicationFunction { get => new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(this.HasApplicationFunction); }
        
        /// <summary>
        /// Property hasBuilding is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Loc.schema:IMutableBuilding.isLocatedInsideOrHasInside.
        /// </summary>
        [Order(263)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public System.Collections.Generic.IList<IBuilding> HasBuilding { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasBuilding); set => this.hasBuilding = value; }
        
        /// <summary>
        /// Property hasBuilding is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Loc.schema:IMutableBuilding.isLocatedInsideOrHasInside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IBuilding> ILocation.HasBuilding { get => new System.Collections.Generic.List<IBuilding>(this.HasBuilding); }
        
        /// <summary>
        /// Property hasFloor is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Loc.schema:IMutableFloor.isLocatedInsideOrHasInside.
        /// </summary>
        [Order(275)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public System.Collections.Generic.IList<IFloor> HasFloor { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasFloor); set => this.hasFloor = value; }
        
        /// <summary>
        /// Property hasFloor is indexed by schema:Loc.schema:IMutableLocation. Reverse property: schema:Loc.schema:IMutableFloor.isLocatedInsideOrHasInside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IFloor> ILocation.HasFloor { get => new System.Collections.Generic.List<IFloor>(this.HasFloor); }
        
        /// <summary>
        /// The intent for which an schema:IMutableLocation is often or typically used. Independent of the function of the building itself.
        /// 
        /// Property hasLocation is indexed by schema:Loc.schema:IMutableLocation.
        /// </summary>
        [Order(287)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public System.Collections.Generic.IList<ILocation> HasLocation { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasLocation); set => this.hasLocation = value; }
        
        /// <summary>
        /// The intent for which an schema:IMutableLocation is often or typically used. Independent of the function of the building itself.
        /// 
        /// Property hasLocation is indexed by schema:Loc.schema:IMutableLocation.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<ILocation> ILocation.HasLocation { get => new System.Collections.Generic.List<ILocation>(this.HasLocation); }
        
        /// <summary>
        /// The intent for which an schema:IMutableLocation is often or typically used. Independent of the function of the building itself.
        /// 
        /// Property hasLocationUsage is indexed by schema:Tag.schema:IMutableLocation.
        /// </summary>
        [Order(299)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> HasLocationUsage { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasLocationUsage); set => this.hasLocationUsage = value; }
        
        /// <summary>
        /// The intent for which an schema:IMutableLocation is often or typically used. Independent of the function of the building itself.
        /// 
        /// Property hasLocationUsage is indexed by schema:Tag.schema:IMutableLocation.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.ILocationUsage> ILocation.HasLocationUsage { get => new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(this.HasLocationUsage); }
        
        /// <summary>
        /// The lower schema:IMutableFloor in a schema:IMutableBuilding.
        /// 
        /// Property hasLowerFloor is indexed by schema:Loc.schema:IMutableFloor.
        /// </summary>
        [Order(311)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor")]
        public System.Collections.Generic.IList<IFloor> HasLowerFloor { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasLowerFloor); set => this.hasLowerFloor = value; }
        
        /// <summary>
        /// The lower schema:IMutableFloor in a schema:IMutableBuilding.
        /// 
        /// Property hasLowerFloor is indexed by schema:Loc.schema:IMutableFloor.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IFloor> IFloor.HasLowerFloor { get => new System.Collections.Generic.List<IFloor>(this.HasLowerFloor); }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        [Order(323)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public System.Collections.Generic.IList<IOutside> HasOutside { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasOutside); set => this.hasOutside = value; }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IOutside> ILocation.HasOutside { get => new System.Collections.Generic.List<IOutside>(this.HasOutside); }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        [Order(335)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public System.Collections.Generic.IList<IRoom> HasRoom { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasRoom); set => this.hasRoom = value; }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IRoom> ILocation.HasRoom { get => new System.Collections.Generic.List<IRoom>(this.HasRoom); }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        [Order(347)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public System.Collections.Generic.IList<IRoomSegment> HasRoomSegment { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasRoomSegment); set => this.hasRoomSegment = value; }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment { get => new System.Collections.Generic.List<IRoomSegment>(this.HasRoomSegment); }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        [Order(359)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public System.Collections.Generic.IList<ISiteSegment> HasSiteSegment { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasSiteSegment); set => this.hasSiteSegment = value; }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment { get => new System.Collections.Generic.List<ISiteSegment>(this.HasSiteSegment); }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        [Order(371)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public System.Collections.Generic.IList<ISpace> HasSpace { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasSpace); set => this.hasSpace = value; }
        
        /// <summary>
        /// Inverse of schema:isLocatedInsideOrHasInside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<ISpace> ILocation.HasSpace { get => new System.Collections.Generic.List<ISpace>(this.HasSpace); }
        
        /// <summary>
        /// The upper schema:IMutableFloor in a schema:IMutableBuilding.
        /// 
        /// Property hasUpperFloor is indexed by schema:Loc.schema:IMutableFloor.
        /// </summary>
        [Order(383)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor")]
        public System.Collections.Generic.IList<IFloor> HasUpperFloor { get => Cyteza.Kim.Common.NullableHelper.Required(this.hasUpperFloor); set => this.hasUpperFloor = value; }
        
        /// <summary>
        /// The upper schema:IMutableFloor in a schema:IMutableBuilding.
        /// 
        /// Property hasUpperFloor is indexed by schema:Loc.schema:IMutableFloor.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IFloor> IFloor.HasUpperFloor { get => new System.Collections.Generic.List<IFloor>(this.HasUpperFloor); }
        
        /// <summary>
        /// Deep copy to IMutableFloor
        /// </summary>
        /// <returns>Returns the created IMutableFloor</returns>
        public IMutableFloor CopyToIMutableFloor()
        {
            // Aliasing this as copyFrom lets every read below name its source the same way
            // CopyFromIImmutableFloor does, where the source is a parameter.
            var copyFrom = this;
            // The private parameterless constructor leaves every field null. The target keeps no
            // lists and no IRI until the block of assignments just before the return, so nothing
            // in between reads its properties.
            var copyTo = new MutableFloor();
            // GetOrCreateScope is called once, and every copying delegate below captures this same
            // copyToScope object. The using declaration disposes it when the method returns or
            // throws, which is after every ToList below has already enumerated its elements.
            using var copyToScope = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope();
            // The source and the still-empty target are registered before any linked entity is
            // copied. Whatever the scope records about this floor is therefore already in place
            // while nested copies of buildings, rooms and other floors run. A link that leads back
            // here, such as an upper floor whose HasLowerFloor lists this floor, is met only after
            // this step.
            copyToScope.RegisterCopy(copyFrom, copyTo);
            // The tuple list is new, but the tuples keep the same values: each string key is
            // immutable, and each INode is the same object the source holds. The copy's additional
            // properties therefore share RDF nodes with the source floor.
            var _additionalProperties_copy = new System.Collections.Generic.List<(string, INode)>(copyFrom._additionalProperties);
            // The IRI is carried over as is, so the new floor has the same identity string as the
            // one it was copied from.
            var _iri_copy = copyFrom._iri;
            // Comments are strings, which cannot change, so a new list holding the same references
            // is already fully independent of the source list.
            var Comment_copy = new System.Collections.Generic.List<string>(copyFrom.Comment);
            // Only the list is new here and for Title below; each ILanguageTaggedString entry is
            // the same object the source holds.
            var Description_copy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description);
            // Number and State are read through their plain getters, so a null on the source floor
            // is copied as null.
            var Number_copy = copyFrom.Number;
            var State_copy = copyFrom.State;
            var Title_copy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title);
            // For each linked equipment, an element that is not an IMutableEquipment is treated as
            // immutable and copied by the immutable interface's CopyToIMutableEquipment; otherwise
            // the mutable element's own method is used. Either way the copy function is handed to
            // CopyOrReturnExistingCopy with the source element as key, instead of being called
            // here. Select yields IMutableEquipment, ToList runs the whole sequence now, and
            // covariance lets List<IEquipment> take those copies in source order.
            var ContainsEquipment_copy = new System.Collections.Generic.List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select<En5009062.Core.IEquipment, En5009062.Core.IMutableEquipment>(delegate (En5009062.Core.IEquipment  propertyToCopy)
            {
                // The as-test also catches a null entry, since null as any interface is null. Such
                // an entry, and any element that is neither mutable nor immutable equipment,
                // reaches NullableHelper.InvalidOperationWhenNull with null.
                if ((propertyToCopy as En5009062.Core.IMutableEquipment) == null)
                {
                    // The method group CopyToIMutableEquipment becomes a delegate bound to this
                    // element. The copy itself runs only when CopyOrReturnExistingCopy invokes
                    // that delegate.
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableEquipment).CopyToIMutableEquipment);
                }
                else
                {
                    // An element that is already mutable is not placed into the new list directly;
                    // it too goes through the scope together with its own copy method.
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IMutableEquipment).CopyToIMutableEquipment);
                }
            }).ToList());
            // Addresses use the same two-way test with the vcard IMutableAddress and
            // IImmutableAddress interfaces. Each address is passed to the scope with itself as
            // key, so one address linked from several places in a single copy run reaches the
            // scope as the same key every time.
            var HasAddress_copy = new System.Collections.Generic.List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select<Vcard.Ns.IAddress, Vcard.Ns.IMutableAddress>(delegate (Vcard.Ns.IAddress  propertyToCopy)
            {
                if ((propertyToCopy as Vcard.Ns.IMutableAddress) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as Vcard.Ns.IImmutableAddress).CopyToIMutableAddress);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as Vcard.Ns.IMutableAddress).CopyToIMutableAddress);
                }
            }).ToList());
            // Adjacent locations use the ILocation family. This class itself implements
            // IMutableLocation.CopyToIMutableLocation as a forward to CopyToIMutableFloor, so a
            // MutableFloor found in this list is copied as a full floor.
            var HasAdjacentLocation_copy = new System.Collections.Generic.List<ILocation>(copyFrom.HasAdjacentLocation.Select<ILocation, IMutableLocation>(delegate (ILocation  propertyToCopy)
            {
                // Like every list here, the element may be any location kind; the test only
                // separates mutable from immutable and leaves the kind to the element's own copy
                // method.
                if ((propertyToCopy as IMutableLocation) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocation).CopyToIMutableLocation);
                }
                else
                {
                    // For a MutableFloor element this call ends up in CopyToIMutableFloor on that
                    // floor, through the explicit forward further below.
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableLocation).CopyToIMutableLocation);
                }
            }).ToList());
            // Application functions come from the En5009062.Core namespace and use its
            // IMutableApplicationFunction and IImmutableApplicationFunction pair in the same
            // two-way test.
            var HasApplicationFunction_copy = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select<En5009062.Core.IApplicationFunction, En5009062.Core.IMutableApplicationFunction>(delegate (En5009062.Core.IApplicationFunction  propertyToCopy)
            {
                if ((propertyToCopy as En5009062.Core.IMutableApplicationFunction) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableApplicationFunction).CopyToIMutableApplicationFunction);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IMutableApplicationFunction).CopyToIMutableApplicationFunction);
                }
            }).ToList());
            // Copying a linked building may in turn copy entities that link back to this floor.
            // Those nested copies run after this floor's registration above, while copyTo still
            // has none of its fields set.
            var HasBuilding_copy = new System.Collections.Generic.List<IBuilding>(copyFrom.HasBuilding.Select<IBuilding, IMutableBuilding>(delegate (IBuilding  propertyToCopy)
            {
                if ((propertyToCopy as IMutableBuilding) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableBuilding).CopyToIMutableBuilding);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableBuilding).CopyToIMutableBuilding);
                }
            }).ToList());
            // HasFloor, HasLowerFloor and HasUpperFloor hold floors, so these delegates may call
            // CopyToIMutableFloor on another MutableFloor and recurse into this method. For a
            // chain of ground, first and second floors that each list the next as upper floor,
            // copying the ground floor reaches the first floor here and the second floor from
            // inside that nested copy.
            var HasFloor_copy = new System.Collections.Generic.List<IFloor>(copyFrom.HasFloor.Select<IFloor, IMutableFloor>(delegate (IFloor  propertyToCopy)
            {
                if ((propertyToCopy as IMutableFloor) == null)
                {
                    // An immutable floor is turned into a mutable one through
                    // IImmutableFloor.CopyToIMutableFloor, so every element of the new list is an
                    // IMutableFloor whichever branch ran.
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFloor).CopyToIMutableFloor);
                }
                else
                {
                    // For a MutableFloor element this is a direct recursive call into this method
                    // on that other floor.
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableFloor).CopyToIMutableFloor);
                }
            }).ToList());
            // HasLocation goes through the same ILocation test as HasAdjacentLocation; an element
            // present in both lists is passed to the scope twice with the same key.
            var HasLocation_copy = new System.Collections.Generic.List<ILocation>(copyFrom.HasLocation.Select<ILocation, IMutableLocation>(delegate (ILocation  propertyToCopy)
            {
                if ((propertyToCopy as IMutableLocation) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocation).CopyToIMutableLocation);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableLocation).CopyToIMutableLocation);
                }
            }).ToList());
            // Location usages come from the En5009062.Tag namespace; their mutable and immutable
            // interfaces are tested in the same order as for the other links.
            var HasLocationUsage_copy = new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select<En5009062.Tag.ILocationUsage, En5009062.Tag.IMutableLocationUsage>(delegate (En5009062.Tag.ILocationUsage  propertyToCopy)
            {
                if ((propertyToCopy as En5009062.Tag.IMutableLocationUsage) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableLocationUsage).CopyToIMutableLocationUsage);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IMutableLocationUsage).CopyToIMutableLocationUsage);
                }
            }).ToList());
            // Lower floors follow the HasFloor path. If a lower floor lists this floor as its
            // upper floor, its nested copy meets this floor again, after the registration at the
            // top of the method.
            var HasLowerFloor_copy = new System.Collections.Generic.List<IFloor>(copyFrom.HasLowerFloor.Select<IFloor, IMutableFloor>(delegate (IFloor  propertyToCopy)
            {
                if ((propertyToCopy as IMutableFloor) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFloor).CopyToIMutableFloor);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableFloor).CopyToIMutableFloor);
                }
            }).ToList());
            // Outside areas use the IMutableOutside and IImmutableOutside pair, copied through the
            // scope like every other link.
            var HasOutside_copy = new System.Collections.Generic.List<IOutside>(copyFrom.HasOutside.Select<IOutside, IMutableOutside>(delegate (IOutside  propertyToCopy)
            {
                if ((propertyToCopy as IMutableOutside) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableOutside).CopyToIMutableOutside);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableOutside).CopyToIMutableOutside);
                }
            }).ToList());
            // Rooms are copied one by one through the scope; each room's own copy method decides
            // what it copies of its own links.
            var HasRoom_copy = new System.Collections.Generic.List<IRoom>(copyFrom.HasRoom.Select<IRoom, IMutableRoom>(delegate (IRoom  propertyToCopy)
            {
                if ((propertyToCopy as IMutableRoom) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableRoom).CopyToIMutableRoom);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableRoom).CopyToIMutableRoom);
                }
            }).ToList());
            // Room segments use the IMutableRoomSegment and IImmutableRoomSegment pair with the
            // same null-then-mutable test.
            var HasRoomSegment_copy = new System.Collections.Generic.List<IRoomSegment>(copyFrom.HasRoomSegment.Select<IRoomSegment, IMutableRoomSegment>(delegate (IRoomSegment  propertyToCopy)
            {
                if ((propertyToCopy as IMutableRoomSegment) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableRoomSegment).CopyToIMutableRoomSegment);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableRoomSegment).CopyToIMutableRoomSegment);
                }
            }).ToList());
            // Site segments use the IMutableSiteSegment and IImmutableSiteSegment pair in the same
            // way.
            var HasSiteSegment_copy = new System.Collections.Generic.List<ISiteSegment>(copyFrom.HasSiteSegment.Select<ISiteSegment, IMutableSiteSegment>(delegate (ISiteSegment  propertyToCopy)
            {
                if ((propertyToCopy as IMutableSiteSegment) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableSiteSegment).CopyToIMutableSiteSegment);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableSiteSegment).CopyToIMutableSiteSegment);
                }
            }).ToList());
            // Spaces use the IMutableSpace and IImmutableSpace pair; this is the last link list
            // before the upper floors.
            var HasSpace_copy = new System.Collections.Generic.List<ISpace>(copyFrom.HasSpace.Select<ISpace, IMutableSpace>(delegate (ISpace  propertyToCopy)
            {
                if ((propertyToCopy as IMutableSpace) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableSpace).CopyToIMutableSpace);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableSpace).CopyToIMutableSpace);
                }
            }).ToList());
            // Upper floors are copied exactly like HasFloor and HasLowerFloor, so a MutableFloor
            // here again recurses into this method.
            var HasUpperFloor_copy = new System.Collections.Generic.List<IFloor>(copyFrom.HasUpperFloor.Select<IFloor, IMutableFloor>(delegate (IFloor  propertyToCopy)
            {
                if ((propertyToCopy as IMutableFloor) == null)
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFloor).CopyToIMutableFloor);
                }
                else
                {
                    return copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableFloor).CopyToIMutableFloor);
                }
            }).ToList());
            // Every field of copyTo is set only now, after all linked copies have finished. During
            // those nested copies the registered target therefore had none of its fields set.
            copyTo._additionalProperties = _additionalProperties_copy;
            copyTo._iri = _iri_copy;
            copyTo.Comment = Comment_copy;
            copyTo.Description = Description_copy;
            // Number and State may be null here; every list assigned in this block is a new List
            // created in this method, so none of them is shared with the source floor.
            copyTo.Number = Number_copy;
            copyTo.State = State_copy;
            copyTo.Title = Title_copy;
            // Each link list holds what CopyOrReturnExistingCopy returned, in the source order,
            // because Select and ToList keep element order.
            copyTo.ContainsEquipment = ContainsEquipment_copy;
            copyTo.HasAddress = HasAddress_copy;
            copyTo.HasAdjacentLocation = HasAdjacentLocation_copy;
            copyTo.HasApplicationFunction = HasApplicationFunction_copy;
            copyTo.HasBuilding = HasBuilding_copy;
            copyTo.HasFloor = HasFloor_copy;
            copyTo.HasLocation = HasLocation_copy;
            copyTo.HasLocationUsage = HasLocationUsage_copy;
            copyTo.HasLowerFloor = HasLowerFloor_copy;
            copyTo.HasOutside = HasOutside_copy;
            copyTo.HasRoom = HasRoom_copy;
            copyTo.HasRoomSegment = HasRoomSegment_copy;
            copyTo.HasSiteSegment = HasSiteSegment_copy;
            copyTo.HasSpace = HasSpace_copy;
            copyTo.HasUpperFloor = HasUpperFloor_copy;
            // The object returned is always the MutableFloor created above; the explicit interface
            // forwards below hand out this same object under their own return types.
            return copyTo;
        }
        
        /// <summary>
        /// Deep copy to IImmutableFloor
        /// </summary>
        /// <returns>Returns the created IImmutableFloor</returns>
        public IImmutableFloor CopyToIImmutableFloor()
        {
            // The immutable copy is built by ImmutableFloor.CopyFromIMutableFloor from this floor;
            // this class does no copying of its own on that path.
            return ImmutableFloor.CopyFromIMutableFloor(this);
        }
        
        /// <summary>
        /// Deep copy to IImmutableLocation
        /// </summary>
        /// <returns>Returns the created IImmutableLocation</returns>
        IImmutableLocation IMutableLocation.CopyToIImmutableLocation()
        {
            // The unqualified IMutableLocation and En5009062.Core.IMutableLocation each declare
            // copy methods with the same names, so each needs its own explicit implementation. All
            // of them return a floor.
            return this.CopyToIImmutableFloor();
        }
        
        /// <summary>
        /// Deep copy to IMutableLocation
        /// </summary>
        /// <returns>Returns the created IMutableLocation</returns>
        IMutableLocation IMutableLocation.CopyToIMutableLocation()
        {
            // Copying through the location interface still creates a full MutableFloor. A caller
            // that casts the result back to IMutableFloor gets the floor-only links, such as
            // HasLowerFloor, as well.
            return this.CopyToIMutableFloor();
        }
        
        /// <summary>
        /// Deep copy to IImmutableLocation
        /// </summary>
        /// <returns>Returns the created IImmutableLocation</returns>
        En5009062.Core.IImmutableLocation En5009062.Core.IMutableLocation.CopyToIImmutableLocation()
        {
            // The Core location interface gets the same immutable floor as CopyToIImmutableFloor,
            // seen through En5009062.Core.IImmutableLocation.
            return this.CopyToIImmutableFloor();
        }
        
        /// <summary>
        /// Deep copy to IMutableLocation
        /// </summary>
        /// <returns>Returns the created IMutableLocation</returns>
        En5009062.Core.IMutableLocation En5009062.Core.IMutableLocation.CopyToIMutableLocation()
        {
            // The Core location interface gets the same mutable floor copy as CopyToIMutableFloor.
            return this.CopyToIMutableFloor();
        }
        
        /// <summary>
        /// Deep copy to IImmutableThing
        /// </summary>
        /// <returns>Returns the created IImmutableThing</returns>
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
        {
            // The En5009062.Core thing interface forwards to the immutable floor copy.
            return this.CopyToIImmutableFloor();
        }
        
        /// <summary>
        /// Deep copy to IMutableThing
        /// </summary>
        /// <returns>Returns the created IMutableThing</returns>
        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
        {
            // The En5009062.Core thing interface forwards to the mutable floor copy.
            return this.CopyToIMutableFloor();
        }
        
        /// <summary>
        /// Deep copy to IImmutableThing
        /// </summary>
        /// <returns>Returns the created IImmutableThing</returns>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            // The Owl thing interface from the Predefined namespace forwards to the immutable
            // floor copy as well.
            return this.CopyToIImmutableFloor();
        }
        
        /// <summary>
        /// Deep copy to IMutableThing
        /// </summary>
        /// <returns>Returns the created IMutableThing</returns>
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            // The Owl thing interface forwards to the mutable floor copy, so every thing-level
            // copy of this object is a floor.
            return this.CopyToIMutableFloor();
        }
        
        /// <summary>
        /// Deep copy to ImmutableEntity
        /// </summary>
        /// <returns>Returns the created ImmutableEntity</returns>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            // The generic ICodeGeneratedMutableEntity entry point forwards to the immutable floor
            // copy, so code that copies entities without knowing their type still gets a floor.
            return this.CopyToIImmutableFloor();
        }
        
        /// <summary>
        /// Deep copy to MutableEntity
        /// </summary>
        /// <returns>Returns the created MutableEntity</returns>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            // The generic mutable entity copy forwards to CopyToIMutableFloor and so takes the
            // same scope-based path as a direct call.
            return this.CopyToIMutableFloor();
        }
        
        /// <summary>
        /// Builds a mutable floor from an immutable one in the same steps as CopyToIMutableFloor:
        /// the private constructor, one scope with the immutable source as key, copies of every
        /// value and link, and then all fields assigned at once. It is static and internal, so code
        /// in this assembly calls it with the immutable floor as its argument rather than through
        /// an instance of this class.
        /// </summary>
        internal static IMutableFloor CopyFromIImmutableFloor(IImmutableFloor copyFrom)
        {
            // As in the mutable path, the target starts with every field null and stays that way
            // until the assignment block at the end.
            var copyTo = new MutableFloor();
            // The scope is obtained the same way as in CopyToIMutableFloor and is disposed when
            // this method returns or throws.
            using var copyToScope = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope();
            // Registration again comes before any link is copied, this time pairing the immutable
            // source object with the new target.
            copyToScope.RegisterCopy(copyFrom, copyTo);
            // The tuple list is new, but each INode is the same object the immutable source holds.
            var _additionalProperties_copy = new System.Collections.Generic.List<(string, INode)>(copyFrom._additionalProperties);
            var _iri_copy = copyFrom._iri;
            // Comment strings and the tagged strings in Description and Title are referenced, not
            // cloned; only the lists around them are new.
            var Comment_copy = new System.Collections.Generic.List<string>(copyFrom.Comment);
            var Description_copy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description);
            // Number and State pass through as read, null included.
            var Number_copy = copyFrom.Number;
            var State_copy = copyFrom.State;
            var Title_copy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title);
            // The immutable source already types its links as IImmutableEquipment, so no kind test
            // is needed. The lambda defers CopyToIMutableEquipment until the scope invokes it, and
            // ToList runs every element before the scope is disposed.
            var ContainsEquipment_copy = new System.Collections.Generic.List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select<En5009062.Core.IImmutableEquipment, En5009062.Core.IMutableEquipment>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableEquipment())).ToList());
            // Addresses follow the same pattern: each immutable address is handed to the scope
            // with a lambda that produces its mutable copy.
            var HasAddress_copy = new System.Collections.Generic.List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select<Vcard.Ns.IImmutableAddress, Vcard.Ns.IMutableAddress>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableAddress())).ToList());
            // Elements here are IImmutableLocation, so whether an element becomes a floor, a room
            // or another location is settled by that element's own CopyToIMutableLocation.
            var HasAdjacentLocation_copy = new System.Collections.Generic.List<ILocation>(copyFrom.HasAdjacentLocation.Select<IImmutableLocation, IMutableLocation>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocation())).ToList());
            // Application functions are copied through the scope with the Core
            // IImmutableApplicationFunction as the key.
            var HasApplicationFunction_copy = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select<En5009062.Core.IImmutableApplicationFunction, En5009062.Core.IMutableApplicationFunction>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableApplicationFunction())).ToList());
            // Buildings are copied through the scope; any link from a building back to this floor
            // is met after the registration above.
            var HasBuilding_copy = new System.Collections.Generic.List<IBuilding>(copyFrom.HasBuilding.Select<IImmutableBuilding, IMutableBuilding>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableBuilding())).ToList());
            // Immutable floors in HasFloor are converted with IImmutableFloor.CopyToIMutableFloor,
            // and the same holds for the lower and upper floor lists below.
            var HasFloor_copy = new System.Collections.Generic.List<IFloor>(copyFrom.HasFloor.Select<IImmutableFloor, IMutableFloor>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableFloor())).ToList());
            var HasLocation_copy = new System.Collections.Generic.List<ILocation>(copyFrom.HasLocation.Select<IImmutableLocation, IMutableLocation>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocation())).ToList());
            // Location usages from the Tag namespace are copied through the scope like the other
            // links.
            var HasLocationUsage_copy = new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select<En5009062.Tag.IImmutableLocationUsage, En5009062.Tag.IMutableLocationUsage>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocationUsage())).ToList());
            var HasLowerFloor_copy = new System.Collections.Generic.List<IFloor>(copyFrom.HasLowerFloor.Select<IImmutableFloor, IMutableFloor>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableFloor())).ToList());
            // Outside areas, rooms, room segments, site segments and spaces each use their own
            // CopyToIMutable method, all run while this one scope is open.
            var HasOutside_copy = new System.Collections.Generic.List<IOutside>(copyFrom.HasOutside.Select<IImmutableOutside, IMutableOutside>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableOutside())).ToList());
            var HasRoom_copy = new System.Collections.Generic.List<IRoom>(copyFrom.HasRoom.Select<IImmutableRoom, IMutableRoom>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableRoom())).ToList());
            var HasRoomSegment_copy = new System.Collections.Generic.List<IRoomSegment>(copyFrom.HasRoomSegment.Select<IImmutableRoomSegment, IMutableRoomSegment>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableRoomSegment())).ToList());
            var HasSiteSegment_copy = new System.Collections.Generic.List<ISiteSegment>(copyFrom.HasSiteSegment.Select<IImmutableSiteSegment, IMutableSiteSegment>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableSiteSegment())).ToList());
            var HasSpace_copy = new System.Collections.Generic.List<ISpace>(copyFrom.HasSpace.Select<IImmutableSpace, IMutableSpace>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableSpace())).ToList());
            // Upper floors are the last link list; after this line every copy has finished.
            var HasUpperFloor_copy = new System.Collections.Generic.List<IFloor>(copyFrom.HasUpperFloor.Select<IImmutableFloor, IMutableFloor>(propertyToCopy => copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableFloor())).ToList());
            // The target is filled only after every link copy has returned, as in
            // CopyToIMutableFloor, so both paths leave their targets in the same state when they
            // return.
            copyTo._additionalProperties = _additionalProperties_copy;
            copyTo._iri = _iri_copy;
            copyTo.Comment = Comment_copy;
            copyTo.Description = Description_copy;
            // Number and State are the only assignments here that may carry null; every other
            // value is a list created in this method or the IRI read from the source.
            copyTo.Number = Number_copy;
            copyTo.State = State_copy;
            copyTo.Title = Title_copy;
            // Link lists keep the source order, since Select and ToList preserve element order.
            copyTo.ContainsEquipment = ContainsEquipment_copy;
            copyTo.HasAddress = HasAddress_copy;
            copyTo.HasAdjacentLocation = HasAdjacentLocation_copy;
            copyTo.HasApplicationFunction = HasApplicationFunction_copy;
            copyTo.HasBuilding = HasBuilding_copy;
            copyTo.HasFloor = HasFloor_copy;
            copyTo.HasLocation = HasLocation_copy;
            copyTo.HasLocationUsage = HasLocationUsage_copy;
            copyTo.HasLowerFloor = HasLowerFloor_copy;
            copyTo.HasOutside = HasOutside_copy;
            copyTo.HasRoom = HasRoom_copy;
            copyTo.HasRoomSegment = HasRoomSegment_copy;
            copyTo.HasSiteSegment = HasSiteSegment_copy;
            copyTo.HasSpace = HasSpace_copy;
            copyTo.HasUpperFloor = HasUpperFloor_copy;
            // Typed as IMutableFloor, although the object is always the MutableFloor created at
            // the start of this method.
            return copyTo;
        }
    }
}
