/*
 * Holds one room as plain data with the same storing pattern as Outside: a positional constructor,
 * no validation, and collections kept by reference. Besides the shared literals and links, it adds
 * floor, room, room-segment and space links, each typed to its own ontology interface. Order
 * values start at 89 and rise in declaration order up to 236.
 */
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using VDS.RDF;

namespace En5009062.Loc;


#nullable enable
[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Room")]
public class Room : UniqueKimInstance, IRoom
{
    /// <summary>
    /// After the first two parameters, the literals come first and then the links, each group in
    /// alphabetical order. Adding a member shifts every later position, and a shifted argument of a
    /// matching type still compiles, so every positional caller must be updated with it.
    /// </summary>
    public Room(
        ICollection<(string,INode)> _additionalproperties,
        string _iri,
        ICollection<string> comment,
        ICollection<string> description,
        string? number,
        string? state,
        ICollection<string> title,
        ICollection<Core.IEquipment> containsEquipment,
        ICollection<Vcard.Ns.IAddress> hasAddress,
        ICollection<ILocation> hasAdjacentLocation,
        ICollection<Core.IApplicationFunction> hasApplicationFunction,
        ICollection<IFloor> hasFloor,
        ICollection<ILocation> hasLocation,
        ICollection<Tag.ILocationUsage> hasLocationUsage,
        ICollection<IOutside> hasOutside,
        ICollection<IRoom> hasRoom,
        ICollection<IRoomSegment> hasRoomSegment,
        ICollection<ISpace> hasSpace)
    {
        _additionalProperties = _additionalproperties;
        // The qualifier is needed because the parameter hides the property; an unqualified
        // assignment would leave _iri null.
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
        HasRoomSegment = hasRoomSegment;
        HasSpace = hasSpace;
    }
    [Order(89)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public ICollection<(string,INode)> _additionalProperties { get; set; }

    [Order(100)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri { get; set; }

    /// <summary>
    /// Comment uses xsd:string as its datatype and its predicate is in the core namespace.
    /// Description and Title below use rdfs:Literal and take their predicates from Dublin Core
    /// terms.
    /// </summary>
    [Order(111)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public ICollection<string> Comment { get; set; }

    [Order(120)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public ICollection<string> Description { get; set; }

    [Order(129)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string? Number { get; set; }

    /// <summary>
    /// State, like Number, is a single nullable string. The other literals are collections, so
    /// several values can be held at once.
    /// </summary>
    [Order(138)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string? State { get; set; }

    [Order(147)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public ICollection<string> Title { get; set; }

    [Order(156)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
    public ICollection<Core.IEquipment> ContainsEquipment { get; set; }

    [Order(164)]
    [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
    public ICollection<Vcard.Ns.IAddress> HasAddress { get; set; }

    [Order(172)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
    public ICollection<ILocation> HasAdjacentLocation { get; set; }

    [Order(180)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
    public ICollection<Core.IApplicationFunction> HasApplicationFunction { get; set; }

    /// <summary>
    /// HasFloor takes IFloor elements, a type the other location classes here do not link to.
    /// </summary>
    [Order(188)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
    public ICollection<IFloor> HasFloor { get; set; }

    [Order(196)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
    public ICollection<ILocation> HasLocation { get; set; }

    [Order(204)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
    public ICollection<Tag.ILocationUsage> HasLocationUsage { get; set; }

    [Order(212)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
    public ICollection<IOutside> HasOutside { get; set; }

    /// <summary>
    /// HasRoom is typed to IRoom, the interface this class implements, so its list can hold other
    /// Room objects or this same instance.
    /// </summary>
    [Order(220)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
    public ICollection<IRoom> HasRoom { get; set; }

    [Order(228)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
    public ICollection<IRoomSegment> HasRoomSegment { get; set; }

    /// <summary>
    /// HasSpace is the last member, with the highest Order value, 236.
    /// </summary>
    [Order(236)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
    public ICollection<ISpace> HasSpace { get; set; }
}
#nullable restore
