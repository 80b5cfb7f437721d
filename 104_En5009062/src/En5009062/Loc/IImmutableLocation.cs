/*
 * Declares the fixed form of a location in the Loc namespace. Every link to equipment, addresses,
 * functions, buildings, floors, rooms, segments, spaces, outsides and usage tags is a get-only
 * IReadOnlyCollection. Each collection's element type is the immutable variant, so objects reached
 * through these links stay typed as immutable. Each member hides the same-named member of
 * ILocation. The interface also extends the core IImmutableLocation, fully qualified because the
 * interface declared here has the same name. It redeclares both conversion methods so that they
 * return the types resolved in this namespace.
 */
#pragma warning disable CS0108 // Remove unnecessary suppression of definition hiding
using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System.Collections.Generic;
using En5009062.Tag;
using VDS.RDF;
using VDS.RDF.Query;

namespace En5009062.Loc
{
    /// <summary>
    /// Immutable version for the interface ILocation
    /// </summary>
    public partial interface IImmutableLocation : ILocation, En5009062.Core.IImmutableLocation
    {
        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment</summary>
        [Order(20)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        new IReadOnlyCollection<IImmutableEquipment> ContainsEquipment
        {
            // The element type is IImmutableEquipment, so reading through this link never exposes
            // a setter-bearing equipment type.
            get;
        }

        /// <summary>http://www.w3.org/2006/vcard/ns#hasAddress</summary>
        [Order(28)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        new IReadOnlyCollection<Vcard.Ns.IImmutableAddress> HasAddress
        {
            // Uses the Vcard.Ns address type and the vCard hasAddress IRI, unlike the
            // loc-namespace links around it.
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation</summary>
        [Order(36)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        new IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
        {
            // HasAdjacentLocation and HasLocation both hold IImmutableLocation, so locations can
            // point at each other. A walk over these links can loop unless the caller tracks the
            // objects it has visited.
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction</summary>
        [Order(44)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        new IReadOnlyCollection<IImmutableApplicationFunction> HasApplicationFunction
        {
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding</summary>
        [Order(52)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        new IReadOnlyCollection<IImmutableBuilding> HasBuilding
        {
            // Buildings, floors, rooms, room segments, site segments, spaces and outsides each get
            // their own typed collection rather than one shared list filtered by type.
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor</summary>
        [Order(60)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        new IReadOnlyCollection<IImmutableFloor> HasFloor
        {
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation</summary>
        [Order(77)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        new IReadOnlyCollection<IImmutableLocation> HasLocation
        {
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage</summary>
        [Order(85)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        new IReadOnlyCollection<IImmutableLocationUsage> HasLocationUsage
        {
            // HasLocationUsage is the only link here whose IRI lies in the tag namespace rather
            // than loc.
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside</summary>
        [Order(93)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        new IReadOnlyCollection<IImmutableOutside> HasOutside
        {
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom</summary>
        [Order(101)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        new IReadOnlyCollection<IImmutableRoom> HasRoom
        {
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment</summary>
        [Order(109)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        new IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
        {
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment</summary>
        [Order(117)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        new IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
        {
            get;
        }

        /// <summary>http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace</summary>
        [Order(129)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        new IReadOnlyCollection<IImmutableSpace> HasSpace
        {
            // IImmutableRoom and IImmutableRoomSegment both extend IImmutableSpace. The same room
            // can therefore be reachable through HasRoom, HasRoomSegment and HasSpace.
            get;
        }

        /// <summary>
        /// Returns this interface's own type. The new modifier hides any same-named method
        /// inherited from the core IImmutableLocation or ILocation.
        /// </summary>
        new IImmutableLocation CopyToIImmutableLocation();

        /// <summary>
        /// This interface declares no setters, so edits to a location go through the mutable form
        /// returned here.
        /// </summary>
        new IMutableLocation CopyToIMutableLocation();

    }
}
