/*
 * Read-only view of a location in the loc vocabulary. It derives from the core location interface
 * and re-declares that interface's members with the new modifier, so code holding this interface
 * sees the loc-level property types. Multi-valued relations are exposed as IReadOnlyCollection and
 * scalar values as string, and no member has a setter. Each property pairs an Order value with an
 * Iri attribute naming the term it stands for, and the mutable counterpart repeats the same pairs.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using En5009062.Core;
using En5009062.Tag;
using Vcard.Ns;

namespace En5009062.Loc
{
    /// <summary>
    /// Every member here is marked new. A class that implements both this interface and the core
    /// one must therefore supply both the hiding members and the hidden ones. Where their types
    /// differ, at least one of each pair needs an explicit interface implementation.
    /// </summary>
    public interface ILocation : En5009062.Core.ILocation
    {
        [Order(20), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        new IReadOnlyCollection<string> Comment { get; }

        [Order(28), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        new string Number { get; }

        [Order(36), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        new string State { get; }

        [Order(44), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        new IReadOnlyCollection<IEquipment> ContainsEquipment { get; }

        /// <summary>
        /// The address relation uses a term from the public vCard vocabulary rather than the loc
        /// namespace, so its element type IAddress comes from the Vcard.Ns namespace.
        /// </summary>
        [Order(52), Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        new IReadOnlyCollection<IAddress> HasAddress { get; }

        [Order(60), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        new IReadOnlyCollection<ILocation> HasAdjacentLocation { get; }

        [Order(68), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        new IReadOnlyCollection<IApplicationFunction> HasApplicationFunction { get; }

        [Order(76), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        new IReadOnlyCollection<IBuilding> HasBuilding { get; }

        [Order(84), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        new IReadOnlyCollection<IFloor> HasFloor { get; }

        [Order(101), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        new IReadOnlyCollection<ILocation> HasLocation { get; }

        [Order(109), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        new IReadOnlyCollection<ILocationUsage> HasLocationUsage { get; }

        [Order(117), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        new IReadOnlyCollection<IOutside> HasOutside { get; }

        [Order(125), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        new IReadOnlyCollection<IRoom> HasRoom { get; }

        [Order(133), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        new IReadOnlyCollection<IRoomSegment> HasRoomSegment { get; }

        [Order(141), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        new IReadOnlyCollection<ISiteSegment> HasSiteSegment { get; }

        [Order(153), Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        new IReadOnlyCollection<ISpace> HasSpace { get; }
    }
}
