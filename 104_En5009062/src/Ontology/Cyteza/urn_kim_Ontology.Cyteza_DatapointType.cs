/*
 * Describes a datapoint type by its numbers and size and by the fields it is assembled from. The
 * major number and the maximum bit size are plain ulong values that are always present. The minor
 * number is optional and is null when absent. The constructor assigns every argument directly.
 * FunctionPoint.DatapointType links a function point to one such type, so several points can share
 * one description.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace Ontology.Cyteza
{
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#DatapointType")]
    public class DatapointType : UniqueKimInstance, IDatapointType, global::En5009062.Core.IThing, IKimEntity
    {
        /// <summary>
        /// For DPT 5.001 as described below, a caller passes dptMajorNumber 5, dptMinorNumber 1 and
        /// dptBitSizeMax 8; for a type without a minor number, dptMinorNumber is null.
        /// </summary>
        public DatapointType(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ulong dptBitSizeMax,
            ulong dptMajorNumber,
            ulong? dptMinorNumber,
            ICollection<string> title,
            ICollection<IDatapointTypeField> isAssembledWith
        )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            // Both of these numbers are non-nullable, so a value is always stored even when none
            // is meaningful; only the minor number can record absence.
            this.DptBitSizeMax = dptBitSizeMax;
            this.DptMajorNumber = dptMajorNumber;
            this.DptMinorNumber = dptMinorNumber;
            this.Title = title;
            // The reference is stored as passed, and the fields keep no link back to this type, so
            // navigation runs only from type to fields.
            this.IsAssembledWith = isAssembledWith;
        }

        /// <summary>
        /// Holds data-property values as raw dotNetRdf nodes rather than converted CLR values, each
        /// paired with its property identifier.
        /// </summary>
        [Order(59)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        [Order(70)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }

        /// <summary>
        ///                     The phrase which sums up what a functional block does. The following verb form (specification of how it is done) defined in the ontology does not need to be repeated.
        ///                 
        /// </summary>
        [Order(81)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description{ get; set; }

        /// <summary>
        ///                      The maximum of bits needed to describe a datapointtype, e.g. DPT_Scaling as DPT 5.001 is 8-Bit.
        /// </summary>
        [Order(90)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptBitSizeMax")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public ulong DptBitSizeMax{ get; set; }

        /// <summary>
        ///                      The object of the triple is a URI from the CYTEZA NS for datapointtypes. It is assumed that a DPT can be represented with three numbers, one major, one minor osptionally, and the bitsize. Thus establishes two triples mainNumber and subNumber
        /// </summary>
        [Order(99)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptMajorNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public ulong DptMajorNumber{ get; set; }

        /// <summary>
        ///                     The object of the triple is a URI from the CYTEZA NS for datapointtypes. It is assumed that a DPT can be represented with three numbers, one major, one minor osptionally, and the bitsize. Thus establishes two triples mainNumber and subNumber
        /// </summary>
        [Order(108)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptMinorNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#nonNegativeInteger")]
        public ulong? DptMinorNumber{ get; set; }

        /// <summary>
        ///                     The title drafts what a functional block does not in terms of capabilities/functionality, but in terms of managed assets.
        ///                 
        /// </summary>
        [Order(117)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title{ get; set; }

        /// <summary>
        /// A collection has no defined order, so the sequence of fields comes from each field's
        /// FieldIndex and not from the order of insertion here.
        /// </summary>
        [Order(126)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isAssembledWith")]
        public ICollection<IDatapointTypeField> IsAssembledWith{ get; set; }


    }
}
