/*
 * Holds a vCard address individual as a mutable record with only an identifying IRI and a
 * collection of raw data-property values, both assigned by the constructor.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace Vcard.Ns
{
    [Iri("http://www.w3.org/2006/vcard/ns#Address")]
    public class Address : UniqueKimInstance, IAddress
    {
        public Address(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri
        )
        {
            // The constructor stores the caller's collection reference as given, with no copy and
            // no null check.
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
        }

        [Order(40)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        [Order(51)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }


    }
}
