/*
 * Writable counterpart of the loc location interface. Each relation becomes a settable IList and
 * each scalar a settable string, and the new modifier hides the read-only members. The Order and
 * Iri values match the read-only interface entry for entry, so both views describe the same terms.
 * Because it also derives from the core mutable location, implementers must reconcile same-named
 * members from both the loc and the core hierarchies.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using En5009062.Core;
using En5009062.Tag;
using Vcard.Ns;

namespace En5009062.Loc
{
    public interface IMutableLocation : ILocation, En5009062.Core.IMutableLocation
    {
        /// <summary>
        /// A setter replaces the whole list. The IList type also lets callers add or remove items
        /// in place, so a relation can be changed either way.
        /// </summary>
        [Order(20), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        new IList<string> Comment { get; set; }

        [Order(28), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        new string Number { get; set; }

        [Order(36), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        new string State { get; set; }

        [Order(44), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        new IList<IEquipment> ContainsEquipment { get; set; }

        [Order(52), Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        new IList<IAddress> HasAddress { get; set; }

        [Order(60), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        new IList<ILocation> HasAdjacentLocation { get; set; }

        [Order(68), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        new IList<IApplicationFunction> HasApplicationFunction { get; set; }

        [Order(76), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        new IList<IBuilding> HasBuilding { get; set; }

        [Order(84), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        new IList<IFloor> HasFloor { get; set; }

        [Order(101), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        new IList<ILocation> HasLocation { get; set; }

        [Order(109), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        new IList<ILocationUsage> HasLocationUsage { get; set; }

        [Order(117), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        new IList<IOutside> HasOutside { get; set; }

        [Order(125), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        new IList<IRoom> HasRoom { get; set; }

        [Order(133), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        new IList<IRoomSegment> HasRoomSegment { get; set; }

        [Order(141), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        new IList<ISiteSegment> HasSiteSegment { get; set; }

        [Order(153), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        new IList<ISpace> HasSpace { get; set; }

        /// <summary>
        /// CopyToIImmutableLocation returns the location typed as the immutable form, and
        /// CopyToIMutableLocation returns it typed as the mutable form. Subtypes such as floor and
        /// room declare their own pair alongside these.
        /// </summary>
        IImmutableLocation CopyToIImmutableLocation();
        IMutableLocation CopyToIMutableLocation();
    }
}
