/*
 * Represents an equipment type tag with only an IRI, titles and descriptions, and no outgoing
 * links. It implements the four-way union interface, so an instance can sit in
 * EquipmentQualityKind.HasTag alongside localities, phenomenon types and quantity kinds. The
 * constructor assigns its four arguments as given.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace En5009062.Tag
{
    /// <summary>
    ///                     A tag referring to a type of equipment or device in the CYTEZA domain.
    ///                 
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#EquipmentType")]
    public class EquipmentType : UniqueKimInstance, IEquipmentType, global::En5009062.Tag.ITag, global::En5009062.Core.IThing, IKimEntity, global::Unions.IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind
    {
        /// <summary>
        /// Title and description are collections, so a tag may carry several of each or none; null
        /// arguments are stored as null.
        /// </summary>
        public EquipmentType(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
        )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }

        /// <summary>
        /// Holds data-property values as raw dotNetRdf nodes, each paired with its property
        /// identifier, separate from the typed properties.
        /// </summary>
        [Order(46)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        /// <summary>
        /// The IRI is the tag's identity; the constructor stores it unchanged, and nothing here
        /// checks it for null or format.
        /// </summary>
        [Order(57)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }

        /// <summary>
        ///                     The phrase which sums up what a functional block does. The following verb form (specification of how it is done) defined in the ontology does not need to be repeated.
        ///                 
        /// </summary>
        [Order(68)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description{ get; set; }

        /// <summary>
        ///                     The title drafts what a functional block does not in terms of capabilities/functionality, but in terms of managed assets.
        ///                 
        /// </summary>
        [Order(77)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title{ get; set; }


    }
}
