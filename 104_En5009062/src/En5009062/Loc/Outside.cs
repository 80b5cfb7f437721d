/*
 * Holds one outdoor location as plain data. The constructor takes every value by position and
 * stores it unchanged in an auto-property, so each collection passed in is the same object the
 * instance exposes afterwards, and a change made through either reference is seen through both.
 * Every member has an IRI and an Order value. Literal members also name a datatype IRI, while link
 * members hold other ontology interfaces. Nothing is validated, copied or defaulted.
 */
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using VDS.RDF;

namespace En5009062.Loc;


#nullable enable
[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Outside")]
public class Outside : UniqueKimInstance, IOutside
{
    /// <summary>
    /// Several parameters share a type, so swapped arguments at a call site compile without
    /// complaint and land on the wrong properties. Comment, description and title are all string
    /// collections, hasAdjacentLocation and hasLocation are both ILocation collections, and number
    /// and state are both nullable strings.
    /// </summary>
    public Outside(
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
        ICollection<ILocation> hasLocation,
        ICollection<Tag.ILocationUsage> hasLocationUsage,
        ICollection<IOutside> hasOutside)
    {
        _additionalProperties = _additionalproperties;
        // The parameter has the same name as the property, so the this qualifier is required.
        // Without it the line assigns the parameter to itself and the property stays null. The
        // line above needs no qualifier because its parameter name differs by the case of one
        // letter.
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
    /// Each element pairs a string with a dotNetRdf INode, which may be an IRI, a literal or a
    /// blank node.
    /// </summary>
    [Order(77)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public ICollection<(string,INode)> _additionalProperties { get; set; }

    [Order(88)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri { get; set; }

    [Order(99)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public ICollection<string> Comment { get; set; }

    [Order(108)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public ICollection<string> Description { get; set; }

    /// <summary>
    /// Number and State are the only single-valued literals and the only members annotated
    /// nullable. The collection members are declared non-nullable, yet they hold whatever the
    /// constructor received, including null.
    /// </summary>
    [Order(117)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string? Number { get; set; }

    [Order(126)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string? State { get; set; }

    [Order(135)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public ICollection<string> Title { get; set; }

    [Order(144)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
    public ICollection<Core.IEquipment> ContainsEquipment { get; set; }

    [Order(152)]
    [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
    public ICollection<Vcard.Ns.IAddress> HasAddress { get; set; }

    [Order(160)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
    public ICollection<ILocation> HasAdjacentLocation { get; set; }

    [Order(168)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
    public ICollection<Core.IApplicationFunction> HasApplicationFunction { get; set; }

    [Order(176)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
    public ICollection<ILocation> HasLocation { get; set; }

    /// <summary>
    /// This predicate sits in the tag namespace rather than loc, and its element type comes from
    /// Tag.
    /// </summary>
    [Order(184)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
    public ICollection<Tag.ILocationUsage> HasLocationUsage { get; set; }

    [Order(192)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
    public ICollection<IOutside> HasOutside { get; set; }
}
#nullable restore
