/*
 * Declares the read-only contract for an application function, joining the function and
 * immutable-aspect interfaces and exposing its links to quality kinds, function points and trades
 * as read-only collections. Each link carries an Iri attribute naming its ontology property and an
 * Order value. Two methods return copies, one typed as immutable and one as mutable.
 */
using System.Collections.Generic;
using En5009062.Tag;
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Core
{
    public interface IImmutableApplicationFunction : IApplicationFunction,
                                                     IImmutableAspect
    {
        [Order(20)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        IReadOnlyCollection<IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
        [Order(28)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        IReadOnlyCollection<IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
        [Order(36)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint")]
        IReadOnlyCollection<Ontology.Cyteza.IImmutableFunctionPoint> HasFunctionPoint { get; }
        [Order(50)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        IReadOnlyCollection<IImmutableQualityKind> HasQualityKind { get; }
        [Order(58)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        IReadOnlyCollection<IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
        [Order(66)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        IReadOnlyCollection<IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
        /// <summary>
        /// Unlike the other links here, this IRI lies in the tag vocabulary, matching the Trade
        /// type from the imported Tag namespace.
        /// </summary>
        [Order(74)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
        IReadOnlyCollection<IImmutableTrade> OperatesForTrade { get; }

        IImmutableApplicationFunction CopyToIImmutableApplicationFunction();

        /// <summary>
        /// Returns the mutable counterpart, so changes go through that type rather than this
        /// read-only view.
        /// </summary>
        IMutableApplicationFunction CopyToIMutableApplicationFunction();
    }
}
