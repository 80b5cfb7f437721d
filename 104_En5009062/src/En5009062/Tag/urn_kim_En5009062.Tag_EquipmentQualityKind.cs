/*
 * Represents a quality tag for equipment, identified by its IRI and described by titles and
 * descriptions. HasTag links it to equipment types, localities, phenomenon types or quantity
 * kinds. The constructor assigns all five arguments directly. Because the class implements the
 * operation-or-quality union, an instance can go into FunctionPoint.HasTagSet, and an
 * EquipmentType can in turn be one of its tags through the four-way union.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace En5009062.Tag
{
    /// <summary>
    ///                    A tag referring to a kind of quality in the CYTEZA domain.
    ///                 
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#EquipmentQualityKind")]
    public class EquipmentQualityKind : UniqueKimInstance, IEquipmentQualityKind, global::En5009062.Tag.IQualityKind, global::En5009062.Tag.ITagSet, global::En5009062.Core.IThing, IKimEntity, global::Unions.IOperationKindOrQualityKind
    {
        /// <summary>
        /// Passing null for hasTag leaves HasTag null rather than empty, so readers must handle
        /// both null and an empty collection.
        /// </summary>
        public EquipmentQualityKind(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title,
            ICollection<global::Unions.IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind> hasTag
        )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
            // HasTag is typed by the union interface, so a single collection mixes the four tag
            // kinds, and items need a type check to tell them apart.
            this.HasTag = hasTag;
        }

        /// <summary>
        /// Lowest Order value, placing the raw extra values before _iri and the ontology
        /// properties.
        /// </summary>
        [Order(51)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        [Order(62)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }

        /// <summary>
        ///                     The phrase which sums up what a functional block does. The following verb form (specification of how it is done) defined in the ontology does not need to be repeated.
        ///                 
        /// </summary>
        [Order(73)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description{ get; set; }

        /// <summary>
        ///                     The title drafts what a functional block does not in terms of capabilities/functionality, but in terms of managed assets.
        ///                 
        /// </summary>
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title{ get; set; }

        /// <summary>
        ///                      The assignment of a tag to an equipmenttype or a locality or a phenomenontype or a quantitykind.
        ///                 
        /// </summary>
        [Order(91)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public ICollection<global::Unions.IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind> HasTag{ get; set; }


    }
}
