/*
 * Declares the read-only contract for an aspect, exposing the points it groups as a read-only
 * collection, with immutable and mutable copy methods.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Core
{
    public interface IImmutableAspect : IAspect,
                                        IImmutableThing
    {
        [Order(20)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
        IReadOnlyCollection<IImmutablePoint> Groups { get; }

        IImmutableAspect CopyToIImmutableAspect();

        IMutableAspect CopyToIMutableAspect();
    }
}
