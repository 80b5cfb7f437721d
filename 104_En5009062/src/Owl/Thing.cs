/*
 * Represents a generic OWL thing with only an IRI and raw extra values; unlike Address and Unit,
 * it also implements IKimEntity.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace Owl
{
    [Iri("http://www.w3.org/2002/07/owl#Thing")]
    public class Thing : UniqueKimInstance, IThing, IKimEntity
    {
        public Thing(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri
        )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
        }

        [Order(40)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }

        /// <summary>
        /// DatapointTypeField.Includes accepts instances of this class through IThing, so any OWL
        /// individual can be attached there by IRI.
        /// </summary>
        [Order(51)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }


    }
}
