/*
 * Tag, TagSet and Trade are three RDF-mapped classes with the same members: an IRI, a bag of extra
 * RDF properties, and multivalued description and title texts. Callers build each one through its
 * four-argument constructor, which stores the collections it is given as they are. The three
 * classes use the same Iri-annotated properties and the same Order values (46, 57, 68, 77). A
 * change to the layout of one class should be copied to the other two so that they stay alike.
 */
using System.Collections.Generic;
using VDS.RDF;
using En5009062.Core;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.AttributeAnnotations;
using static Cyteza.Kim.Kim.Constants;

namespace En5009062.Tag
{
    /// <summary>
    /// Only the tag#Tag type IRI on the class separates this class from TagSet and Trade, because
    /// the members below are identical.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Tag")]
    public class Tag : UniqueKimInstance, ITag
    {
        /// <summary>
        /// Each argument is stored by reference without copying or checking, so later changes to a
        /// passed collection show through this instance. Nothing at runtime rejects null, even
        /// though the parameter types are non-nullable.
        /// </summary>
        public Tag(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> description, ICollection<string> title)
        {
            _additionalProperties = _additionalproperties;
            // The parameter has the same name as the property, so the this qualifier is what
            // targets the property. Without it, the parameter would be assigned to itself and _iri
            // would keep its default of null.
            this._iri = _iri;
            Description = description;
            Title = title;
        }
        /// <summary>
        /// additional RDF properties on this resource with generic mapping; rendered with a blank node in KIM mapping; RDF type can be declared with an rdf:type property
        /// </summary>
        [Order(46)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string, INode)>? _additionalProperties { get; set; }
        /// <summary>
        /// ID of this resource
        /// </summary>
        [Order(57)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        /// <summary>
        /// Description and Title are collections typed as rdfs:Literal rather than xsd:string, so
        /// one resource can carry several texts for each of them.
        /// </summary>
        [Order(68)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Description { get; set; }
        [Order(77)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Title { get; set; }
    }

    /// <summary>
    /// Same shape and constructor as Tag; only the class IRI differs, tag#TagSet.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#TagSet")]
    public class TagSet : UniqueKimInstance, ITagSet
    {
        public TagSet(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> description, ICollection<string> title)
        {
            _additionalProperties = _additionalproperties;
            this._iri = _iri;
            Description = description;
            Title = title;
        }
        /// <summary>
        /// additional RDF properties on this resource with generic mapping; rendered with a blank node in KIM mapping; RDF type can be declared with an rdf:type property
        /// </summary>
        [Order(46)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string, INode)>? _additionalProperties { get; set; }
        /// <summary>
        /// ID of this resource
        /// </summary>
        [Order(57)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        [Order(68)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Description { get; set; }
        [Order(77)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Title { get; set; }
    }

    /// <summary>
    /// Trade repeats the Tag layout under the tag#Trade type IRI, including the Order values 46 to
    /// 77.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Trade")]
    public class Trade : UniqueKimInstance, ITrade
    {
        public Trade(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> description, ICollection<string> title)
        {
            _additionalProperties = _additionalproperties;
            this._iri = _iri;
            Description = description;
            Title = title;
        }
        /// <summary>
        /// additional RDF properties on this resource with generic mapping; rendered with a blank node in KIM mapping; RDF type can be declared with an rdf:type property
        /// </summary>
        [Order(46)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string, INode)>? _additionalProperties { get; set; }
        /// <summary>
        /// ID of this resource
        /// </summary>
        [Order(57)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string? _iri { get; set; }
        [Order(68)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Description { get; set; }
        [Order(77)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string>? Title { get; set; }
    }

}
