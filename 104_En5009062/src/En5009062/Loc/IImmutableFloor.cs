/*
 * Declares the fixed form of a floor. Both floor links narrow from IFloor to IImmutableFloor, so
 * walking up or down stays within immutable-typed objects, and the conversions to the immutable
 * and mutable floor forms are redeclared.
 */
#pragma warning disable CS0108 // Remove unnecessary suppression of definition hiding
using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System.Collections.Generic;
using VDS.RDF;
using VDS.RDF.Query;

namespace En5009062.Loc
{
    /// <summary>
    /// Immutable version for the interface IFloor
    /// </summary>
    public partial interface IImmutableFloor : IFloor, IImmutableLocation
    {
        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor</summary>
        [Order(20)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor")]
        new IReadOnlyCollection<IImmutableFloor> HasLowerFloor
        {
            // IReadOnlyCollection is covariant, so this list is assignable to the IFloor version.
            // It is still a separate hiding member that an implementing class must provide.
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor</summary>
        [Order(28)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor")]
        new IReadOnlyCollection<IImmutableFloor> HasUpperFloor
        {
            get;
        }

        /// <summary>
        /// Returns the same interface type; the caller gets a floor whose links are still typed as
        /// immutable.
        /// </summary>
        new IImmutableFloor CopyToIImmutableFloor();

        new IMutableFloor CopyToIMutableFloor();

    }
}
