/*
 * Building, Floor and Location are RDF-mapped place classes that share a core of identity, text
 * and state members and differ in which links to other places they carry. Building adds floors,
 * rooms and spaces. Floor adds rooms and spaces, plus lower and upper neighbour floors. Location
 * has only the common links. Each class is filled through one long positional constructor that
 * stores every argument as given. Link properties hold interface-typed collections, so any
 * implementation of the element interface can be attached, and the same object can appear under
 * several links.
 */
using System.Collections.Generic;
using VDS.RDF;
using En5009062.Core;
using Vcard.Ns;
using En5009062.Tag;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.AttributeAnnotations;
using static Cyteza.Kim.Kim.Constants;

namespace En5009062.Loc
{
    /// <summary>
    /// Building is the only class here with a HasFloor link; the ordering of floors relative to
    /// each other is kept on Floor through HasLowerFloor and HasUpperFloor.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Building")]
    public class Building : UniqueKimInstance, IBuilding
    {
        /// <summary>
        /// Arguments are matched by position, and many neighbouring parameters share a type.
        /// Comment, description and title are all ICollection&lt;string&gt;, number and state are
        /// both string, and hasAdjacentLocation and hasLocation are both
        /// ICollection&lt;ILocation&gt;. Swapping two of these still compiles: for example, passing
        /// the title list third and the comment list seventh stores each list under the wrong RDF
        /// property. Named arguments avoid this.
        /// </summary>
        public Building(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, string number, string state, ICollection<string> title, ICollection<IEquipment> containsEquipment, ICollection<IAddress> hasAddress, ICollection<ILocation> hasAdjacentLocation, ICollection<IApplicationFunction> hasApplicationFunction, ICollection<IFloor> hasFloor, ICollection<ILocation> hasLocation, ICollection<ILocationUsage> hasLocationUsage, ICollection<IOutside> hasOutside, ICollection<IRoom> hasRoom, ICollection<ISpace> hasSpace)
        {
            _additionalProperties = _additionalproperties;
            // Only _iri needs the this qualifier, because its parameter has the same name; the
            // other parameters differ in case and assign directly.
            this._iri = _iri;
            Comment = comment;
            Description = description;
            Number = number;
            State = state;
            Title = title;
            ContainsEquipment = containsEquipment;
            HasAddress = hasAddress;
            HasAdjacentLocation = hasAdjacentLocation;
            HasApplicationFunction = hasApplicationFunction;
            HasFloor = hasFloor;
            HasLocation = hasLocation;
            HasLocationUsage = hasLocationUsage;
            HasOutside = hasOutside;
            HasRoom = hasRoom;
            HasSpace = hasSpace;
        }
        /// <summary>
        /// additional RDF properties on this resource with generic mapping; rendered with a blank node in KIM mapping; RDF type can be declared with an rdf:type property
        /// </summary>
        [Order(86)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string, INode)>? _additionalProperties { get; set; }
        /// <summary>
        /// ID of this resource
        /// </summary>
        [Order(97)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        /// <summary>
        /// Comment provides additional, typically human-readable information.
        /// </summary>
        [Order(108)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public ICollection<string>? Comment { get; set; }
        /// <summary>
        /// Unlike Comment, which maps to core#comment as xsd:string, Description and Title use
        /// Dublin Core terms typed as rdfs:Literal.
        /// </summary>
        [Order(117)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Description { get; set; }
        /// <summary>
        /// Number contains an unique ID in context of the parent resource
        /// </summary>
        [Order(126)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Number { get; set; }
        /// <summary>
        /// State of this entity; may describe life cycle state but is not limited to it
        /// </summary>
        [Order(135)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? State { get; set; }
        [Order(144)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Title { get; set; }
        /// <summary>
        /// From here on, the properties are links to other resources rather than literals, so they
        /// have no LiteralType attribute. Each link may be null or empty, and nothing in this class
        /// limits size or checks for duplicates.
        /// </summary>
        [Order(153)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public ICollection<IEquipment>? ContainsEquipment { get; set; }
        /// <summary>
        /// HasAddress is the only link taken from the vCard vocabulary rather than the loc
        /// namespace.
        /// </summary>
        [Order(161)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public ICollection<IAddress>? HasAddress { get; set; }
        /// <summary>
        /// HasAdjacentLocation holds ILocation items, such as Location instances. Nothing here
        /// makes an adjacency symmetric: if A lists B, then B has to be updated separately to list
        /// A.
        /// </summary>
        [Order(169)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public ICollection<ILocation>? HasAdjacentLocation { get; set; }
        [Order(177)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public ICollection<IApplicationFunction>? HasApplicationFunction { get; set; }
        [Order(185)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public ICollection<IFloor>? HasFloor { get; set; }
        [Order(193)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public ICollection<ILocation>? HasLocation { get; set; }
        /// <summary>
        /// HasLocationUsage is mapped under the tag namespace, not loc, so its IRI prefix differs
        /// from the other link IRIs.
        /// </summary>
        [Order(201)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public ICollection<ILocationUsage>? HasLocationUsage { get; set; }
        /// <summary>
        /// Order values in Building step by 11 for the first three members, by 9 from Description
        /// up to ContainsEquipment (117 to 153), then by 8 from HasAddress (161, 169, … 225). A
        /// property inserted between two neighbours needs a value between theirs.
        /// </summary>
        [Order(209)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public ICollection<IOutside>? HasOutside { get; set; }
        [Order(217)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public ICollection<IRoom>? HasRoom { get; set; }
        [Order(225)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public ICollection<ISpace>? HasSpace { get; set; }
    }

    /// <summary>
    /// Floor carries the Building links except HasFloor, and adds HasLowerFloor and HasUpperFloor.
    /// Its Order values start at 89, three above Building's, and keep the same steps.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Floor")]
    public class Floor : UniqueKimInstance, IFloor
    {
        /// <summary>
        /// Parameters follow the property order, which is alphabetical within the literal group and
        /// within the link group. So hasLowerFloor sits between hasLocationUsage and hasOutside,
        /// and hasUpperFloor comes last. The two ICollection&lt;IFloor&gt; parameters can be
        /// swapped without a compile error, which turns each floor's neighbours upside down.
        /// </summary>
        public Floor(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, string number, string state, ICollection<string> title, ICollection<IEquipment> containsEquipment, ICollection<IAddress> hasAddress, ICollection<ILocation> hasAdjacentLocation, ICollection<IApplicationFunction> hasApplicationFunction, ICollection<ILocation> hasLocation, ICollection<ILocationUsage> hasLocationUsage, ICollection<IFloor> hasLowerFloor, ICollection<IOutside> hasOutside, ICollection<IRoom> hasRoom, ICollection<ISpace> hasSpace, ICollection<IFloor> hasUpperFloor)
        {
            _additionalProperties = _additionalproperties;
            this._iri = _iri;
            Comment = comment;
            Description = description;
            Number = number;
            State = state;
            Title = title;
            ContainsEquipment = containsEquipment;
            HasAddress = hasAddress;
            HasAdjacentLocation = hasAdjacentLocation;
            HasApplicationFunction = hasApplicationFunction;
            HasLocation = hasLocation;
            HasLocationUsage = hasLocationUsage;
            HasLowerFloor = hasLowerFloor;
            HasOutside = hasOutside;
            HasRoom = hasRoom;
            HasSpace = hasSpace;
            HasUpperFloor = hasUpperFloor;
        }
        /// <summary>
        /// additional RDF properties on this resource with generic mapping; rendered with a blank node in KIM mapping; RDF type can be declared with an rdf:type property
        /// </summary>
        [Order(89)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string, INode)>? _additionalProperties { get; set; }
        /// <summary>
        /// ID of this resource
        /// </summary>
        [Order(100)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        /// <summary>
        /// Comment provides additional, typically human-readable information.
        /// </summary>
        [Order(111)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public ICollection<string>? Comment { get; set; }
        [Order(120)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Description { get; set; }
        /// <summary>
        /// Number contains an unique ID in context of the parent resource
        /// </summary>
        [Order(129)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Number { get; set; }
        /// <summary>
        /// State of this entity; may describe life cycle state but is not limited to it
        /// </summary>
        [Order(138)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? State { get; set; }
        [Order(147)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Title { get; set; }
        [Order(156)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public ICollection<IEquipment>? ContainsEquipment { get; set; }
        [Order(164)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public ICollection<IAddress>? HasAddress { get; set; }
        [Order(172)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public ICollection<ILocation>? HasAdjacentLocation { get; set; }
        [Order(180)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public ICollection<IApplicationFunction>? HasApplicationFunction { get; set; }
        [Order(188)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public ICollection<ILocation>? HasLocation { get; set; }
        [Order(196)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public ICollection<ILocationUsage>? HasLocationUsage { get; set; }
        /// <summary>
        /// Lower and upper links are independent collections. Setting floor 1's HasUpperFloor to
        /// floor 2 does not add floor 1 to floor 2's HasLowerFloor, so both sides have to be set to
        /// keep the pair consistent.
        /// </summary>
        [Order(204)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor")]
        public ICollection<IFloor>? HasLowerFloor { get; set; }
        [Order(212)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public ICollection<IOutside>? HasOutside { get; set; }
        [Order(220)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public ICollection<IRoom>? HasRoom { get; set; }
        [Order(228)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public ICollection<ISpace>? HasSpace { get; set; }
        [Order(236)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor")]
        public ICollection<IFloor>? HasUpperFloor { get; set; }
    }

    /// <summary>
    /// Location is the plainest place class: it has the shared literal members and links to
    /// equipment, addresses, adjacent and nested locations, usages, functions and outside areas,
    /// but no floor, room or space links.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Location")]
    public class Location : UniqueKimInstance, ILocation
    {
        /// <summary>
        /// The fourteen parameters follow the same alphabetical order as the Building constructor
        /// without hasFloor, hasRoom and hasSpace. A Building call with those three arguments
        /// removed lines up with this one position for position.
        /// </summary>
        public Location(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, string number, string state, ICollection<string> title, ICollection<IEquipment> containsEquipment, ICollection<IAddress> hasAddress, ICollection<ILocation> hasAdjacentLocation, ICollection<IApplicationFunction> hasApplicationFunction, ICollection<ILocation> hasLocation, ICollection<ILocationUsage> hasLocationUsage, ICollection<IOutside> hasOutside)
        {
            _additionalProperties = _additionalproperties;
            this._iri = _iri;
            Comment = comment;
            Description = description;
            Number = number;
            State = state;
            Title = title;
            ContainsEquipment = containsEquipment;
            HasAddress = hasAddress;
            HasAdjacentLocation = hasAdjacentLocation;
            HasApplicationFunction = hasApplicationFunction;
            HasLocation = hasLocation;
            HasLocationUsage = hasLocationUsage;
            HasOutside = hasOutside;
        }
        /// <summary>
        /// additional RDF properties on this resource with generic mapping; rendered with a blank node in KIM mapping; RDF type can be declared with an rdf:type property
        /// </summary>
        [Order(77)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string, INode)>? _additionalProperties { get; set; }
        /// <summary>
        /// ID of this resource
        /// </summary>
        [Order(88)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        /// <summary>
        /// Comment provides additional, typically human-readable information.
        /// </summary>
        [Order(99)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public ICollection<string>? Comment { get; set; }
        [Order(108)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Description { get; set; }
        /// <summary>
        /// Number contains an unique ID in context of the parent resource
        /// </summary>
        [Order(117)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Number { get; set; }
        /// <summary>
        /// State of this entity; may describe life cycle state but is not limited to it
        /// </summary>
        [Order(126)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? State { get; set; }
        [Order(135)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Title { get; set; }
        [Order(144)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public ICollection<IEquipment>? ContainsEquipment { get; set; }
        [Order(152)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public ICollection<IAddress>? HasAddress { get; set; }
        [Order(160)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public ICollection<ILocation>? HasAdjacentLocation { get; set; }
        [Order(168)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public ICollection<IApplicationFunction>? HasApplicationFunction { get; set; }
        /// <summary>
        /// HasLocation lets a Location hold nested ILocation items. Nothing here stops a Location
        /// from listing itself or forming a cycle, so code that walks these links recursively has
        /// to track the items it has already visited.
        /// </summary>
        [Order(176)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public ICollection<ILocation>? HasLocation { get; set; }
        [Order(184)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public ICollection<ILocationUsage>? HasLocationUsage { get; set; }
        /// <summary>
        /// Order values end at 192 here, compared with 225 on Building and 236 on Floor, because
        /// Location declares fewer members while keeping the same steps.
        /// </summary>
        [Order(192)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public ICollection<IOutside>? HasOutside { get; set; }
    }

}
