/*
 * Declares the read-only contract for an application program as immutable software, exposing the
 * functionalities it implements as a read-only collection, with copies typed as immutable or
 * mutable.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Core
{
    public interface IImmutableApplicationProgram : IApplicationProgram,
                                                    IImmutableSoftware
    {
        [Order(20)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#implements")]
        IReadOnlyCollection<IImmutableFunctionality> Implements { get; }

        IImmutableApplicationProgram CopyToIImmutableApplicationProgram();

        IMutableApplicationProgram CopyToIMutableApplicationProgram();
    }
}
