/*
 * Mutable floor that adds settable lists of lower and upper floors, which hide the read-only
 * forms, plus copy methods into both the immutable and the mutable form.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Loc
{
    public interface IMutableFloor : IFloor, IMutableLocation
    {
        [ Order(20), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor") ]
        new IList<IFloor> HasLowerFloor { get; set; }

        [ Order(28), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor") ]
        new IList<IFloor> HasUpperFloor { get; set; }

        IImmutableFloor CopyToIImmutableFloor();
        IMutableFloor CopyToIMutableFloor();
    }
}
