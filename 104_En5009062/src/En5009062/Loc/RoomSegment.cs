/*
 * Holds one room segment as plain data. Its constructor signature, property set, property IRIs and
 * Order values match Room exactly. It differs only in the class IRI and in implementing
 * IRoomSegment, so code that reads either class by position or by Order sees the same layout. Each
 * argument is stored as given, so collections stay shared with the caller.
 */
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using VDS.RDF;

namespace En5009062.Loc;


#nullable enable
[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#RoomSegment")]
public class RoomSegment : UniqueKimInstance, IRoomSegment
{
    /// <summary>
    /// The eighteen parameters map one to one onto the eighteen properties. None is optional, so
    /// every caller supplies all of them, and a null passed for a collection stays null in the
    /// property.
    /// </summary>
    public RoomSegment(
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
        // The parameter hides the property, so the this qualifier is what makes this a property
        // assignment rather than a self-assignment.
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
    /// <summary>
    /// _additionalProperties and _iri use the iot.cyteza.org namespace, while the ontology
    /// members use schema.cyteza.org, Dublin Core or vCard IRIs.
    /// </summary>
    [Order(89)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public ICollection<(string,INode)> _additionalProperties { get; set; }

    [Order(100)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri { get; set; }

    [Order(111)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public ICollection<string> Comment { get; set; }

    /// <summary>
    /// Description and Title carry rdfs:Literal as their datatype, unlike the xsd:string of
    /// Comment, Number and State.
    /// </summary>
    [Order(120)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public ICollection<string> Description { get; set; }

    [Order(129)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string? Number { get; set; }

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

    /// <summary>
    /// This is the only link whose predicate comes from the vCard vocabulary, and its elements are
    /// vCard address objects.
    /// </summary>
    [Order(164)]
    [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
    public ICollection<Vcard.Ns.IAddress> HasAddress { get; set; }

    [Order(172)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
    public ICollection<ILocation> HasAdjacentLocation { get; set; }

    [Order(180)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
    public ICollection<Core.IApplicationFunction> HasApplicationFunction { get; set; }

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

    [Order(220)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
    public ICollection<IRoom> HasRoom { get; set; }

    /// <summary>
    /// HasRoomSegment is typed to IRoomSegment, the interface this class implements, so a segment
    /// can link to further segments.
    /// </summary>
    [Order(228)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
    public ICollection<IRoomSegment> HasRoomSegment { get; set; }

    /// <summary>
    /// HasSpace closes the member list with the highest Order value, 236, the same value as in
    /// Room.
    /// </summary>
    [Order(236)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
    public ICollection<ISpace> HasSpace { get; set; }
}
#nullable restore
