/*
 * Holds one site as plain data in the same shape as the other location classes. The constructor
 * copies each argument by reference into a matching auto-property, with no checks. Compared with
 * Outside it adds building and site-segment links, and it lacks Room's floor, room, room-segment
 * and space links. Order values run from 83 to 214 in declaration order.
 */
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using VDS.RDF;

namespace En5009062.Loc;


#nullable enable
[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Site")]
public class Site : UniqueKimInstance, ISite
{
    /// <summary>
    /// The sixteen parameters follow the usual grouping: the two iot members, then the literals,
    /// then the links, each group in alphabetical order. hasBuilding and hasSiteSegment therefore
    /// fall between existing links rather than at the end.
    /// </summary>
    public Site(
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
        ICollection<IBuilding> hasBuilding,
        ICollection<ILocation> hasLocation,
        ICollection<Tag.ILocationUsage> hasLocationUsage,
        ICollection<IOutside> hasOutside,
        ICollection<ISiteSegment> hasSiteSegment)
    {
        _additionalProperties = _additionalproperties;
        // The this qualifier separates the property from the parameter of the same name; dropping
        // it would leave _iri unset.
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
        HasBuilding = hasBuilding;
        HasLocation = hasLocation;
        HasLocationUsage = hasLocationUsage;
        HasOutside = hasOutside;
        HasSiteSegment = hasSiteSegment;
    }
    /// <summary>
    /// Order values step by 11 across the first members (83, 94, 105), by 9 through the literals
    /// and into the first link (105 to 150), and by 8 between links (150 to 214).
    /// </summary>
    [Order(83)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public ICollection<(string,INode)> _additionalProperties { get; set; }

    [Order(94)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri { get; set; }

    [Order(105)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public ICollection<string> Comment { get; set; }

    [Order(114)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public ICollection<string> Description { get; set; }

    /// <summary>
    /// Number and State are the only single-valued literals, so a site holds at most one of each,
    /// and either may be null.
    /// </summary>
    [Order(123)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string? Number { get; set; }

    [Order(132)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string? State { get; set; }

    [Order(141)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public ICollection<string> Title { get; set; }

    [Order(150)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
    public ICollection<Core.IEquipment> ContainsEquipment { get; set; }

    [Order(158)]
    [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
    public ICollection<Vcard.Ns.IAddress> HasAddress { get; set; }

    [Order(166)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
    public ICollection<ILocation> HasAdjacentLocation { get; set; }

    [Order(174)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
    public ICollection<Core.IApplicationFunction> HasApplicationFunction { get; set; }

    /// <summary>
    /// HasBuilding takes IBuilding elements, which only this class links to among those shown.
    /// </summary>
    [Order(182)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
    public ICollection<IBuilding> HasBuilding { get; set; }

    [Order(190)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
    public ICollection<ILocation> HasLocation { get; set; }

    [Order(198)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
    public ICollection<Tag.ILocationUsage> HasLocationUsage { get; set; }

    [Order(206)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
    public ICollection<IOutside> HasOutside { get; set; }

    /// <summary>
    /// HasSiteSegment is the last member. Its elements are ISiteSegment, not ISite, so it cannot
    /// hold Site objects unless they also implement that interface.
    /// </summary>
    [Order(214)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
    public ICollection<ISiteSegment> HasSiteSegment { get; set; }
}
#nullable restore
