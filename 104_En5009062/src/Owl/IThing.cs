/*
 * Declares the two reserved properties, the IRI and the extra statement pairs, that the generated
 * classes also carry, together with their serialization order.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

namespace Owl
{
    public interface IThing: IKimEntity
    {
        [Order(26)]  // contract serialization order
        [Iri("http://iot.cyteza.org/_iri")]
        string? _iri { get; set; }

        [Order(34)]  // contract serialization order
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        ICollection<(string, VDS.RDF.INode)>? _additionalProperties { get; set; }

    }
}
