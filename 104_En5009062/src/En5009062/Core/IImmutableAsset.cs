/*
 * Declares the read-only contract for an asset, whose contained assets are themselves immutable
 * assets, so nesting stays read-only, with immutable and mutable copies.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Core
{
    public interface IImmutableAsset : IAsset,
                                       IImmutableThing
    {
        [Order(20)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        IReadOnlyCollection<IImmutableAsset> ContainsAsset { get; }

        IImmutableAsset CopyToIImmutableAsset();

        IMutableAsset CopyToIMutableAsset();
    }
}
