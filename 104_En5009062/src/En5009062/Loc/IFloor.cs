/*
 * Declares a floor as a location linked to the floors below and above it. Each link is a read-only
 * collection of IFloor, so floors can be walked in either direction.
 */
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
    /// This class is responsible for implementing the interface IFloor in En5009062.Loc
    /// </summary>
    public partial interface IFloor : ILocation
    {
        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor</summary>
        [Order(20)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor")]
        IReadOnlyCollection<IFloor> HasLowerFloor
        {
            // The lower and upper collections are separate. Nothing in the type requires a floor
            // listed here to list this floor back as its upper floor.
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor</summary>
        [Order(28)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor")]
        IReadOnlyCollection<IFloor> HasUpperFloor
        {
            get;
        }

    }
}
