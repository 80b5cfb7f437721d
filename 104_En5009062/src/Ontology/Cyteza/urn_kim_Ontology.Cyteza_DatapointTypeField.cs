/*
 * Describes one field of a datapoint type with its naming, sizing, encoding and default data, plus
 * links to a QUDT unit and to included OWL things. Every scalar is optional: numbers are nullable
 * and strings may be null. The constructor assigns all arguments as given, without checks.
 * DatapointType.IsAssembledWith gathers these fields into one type.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace Ontology.Cyteza
{
    /// <summary>
    /// Implementing IDatapointTypeField lets an instance be stored in
    /// DatapointType.IsAssembledWith, and En5009062.Core.IThing lets it be treated as a generic
    /// thing.
    /// </summary>
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#DatapointTypeField")]
    public class DatapointTypeField : UniqueKimInstance, IDatapointTypeField, global::En5009062.Core.IThing, IKimEntity
    {
        /// <summary>
        /// Pass null for any unknown scalar: the nullable numbers and the strings accept it, and
        /// nothing here replaces null with a default.
        /// </summary>
        public DatapointTypeField(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            string fieldDefault,
            ulong? fieldIndex,
            string fieldName,
            float? fieldResolution,
            ulong? fieldSize,
            string fieldStringSchema,
            string fieldType,
            ICollection<string> title,
            ICollection<global::Owl.IThing> includes,
            global::Schema.Qudt.IUnit unit
        )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.FieldDefault = fieldDefault;
            // A null FieldIndex gives the field no position among its siblings, since the index is
            // the only ordering value this class carries.
            this.FieldIndex = fieldIndex;
            this.FieldName = fieldName;
            this.FieldResolution = fieldResolution;
            this.FieldSize = fieldSize;
            this.FieldStringSchema = fieldStringSchema;
            this.FieldType = fieldType;
            this.Title = title;
            this.Includes = includes;
            // Unit is single-valued, unlike Includes, so a field refers to at most one unit of
            // measurement.
            this.Unit = unit;
        }

        /// <summary>
        /// Holds data-property values as raw dotNetRdf nodes, each paired with the identifier of
        /// the property it came from.
        /// </summary>
        [Order(74)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        [Order(85)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }

        /// <summary>
        ///                     The phrase which sums up what a functional block does. The following verb form (specification of how it is done) defined in the ontology does not need to be repeated.
        ///                 
        /// </summary>
        [Order(96)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description{ get; set; }

        /// <summary>
        ///                      The default value of the field.
        /// </summary>
        [Order(105)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldDefault")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string FieldDefault{ get; set; }

        /// <summary>
        ///                      Field index is a unique identifier for a given datapointtype that shall be used to order its fields.
        /// </summary>
        [Order(114)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldIndex")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#nonNegativeInteger")]
        public ulong? FieldIndex{ get; set; }

        /// <summary>
        /// A plain string that may be null; the name is independent of FieldIndex, which does the
        /// ordering.
        /// </summary>
        [Order(123)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldName")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string FieldName{ get; set; }

        /// <summary>
        /// Single-precision float, so a resolution such as 0.1 is stored only approximately; null
        /// means no resolution is given.
        /// </summary>
        [Order(132)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldResolution")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#float")]
        public float? FieldResolution{ get; set; }

        /// <summary>
        /// Nullable like FieldIndex; when present it is a positive size per its literal type, while
        /// null leaves the size unstated.
        /// </summary>
        [Order(141)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldSize")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public ulong? FieldSize{ get; set; }

        /// <summary>
        /// Kept as an opaque string; nothing in this class parses or checks it.
        /// </summary>
        [Order(150)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldStringSchema")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string FieldStringSchema{ get; set; }

        /// <summary>
        ///                      The type encoding of the field value.
        /// </summary>
        [Order(159)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldType")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string FieldType{ get; set; }

        /// <summary>
        ///                     The title drafts what a functional block does not in terms of capabilities/functionality, but in terms of managed assets.
        ///                 
        /// </summary>
        [Order(168)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title{ get; set; }

        /// <summary>
        ///                     The incorporated classes in a given field.
        ///                 
        /// </summary>
        [Order(177)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includes")]
        public ICollection<global::Owl.IThing> Includes{ get; set; }

        /// <summary>
        ///                     The relation to a defined unit of measurement.
        /// </summary>
        [Order(185)]
        [Iri("http://qudt.org/schema/qudt/unit")]
        public global::Schema.Qudt.IUnit Unit{ get; set; }


    }
}
