/*
 * Represents a QUDT unit with nothing typed beyond its IRI and raw extra values;
 * DatapointTypeField.Unit refers to it through IUnit.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace Schema.Qudt
{
    [Iri("http://qudt.org/schema/qudt/Unit")]
    public class Unit : UniqueKimInstance, IUnit
    {
        public Unit(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri
        )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
        }

        /// <summary>
        /// Each entry pairs a data-property identifier with a dotNetRdf node, so the values stay in
        /// RDF form instead of becoming CLR types.
        /// </summary>
        [Order(40)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        [Order(51)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }


    }
}
