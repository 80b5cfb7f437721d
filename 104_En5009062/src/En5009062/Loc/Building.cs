/*
 * Declares location interfaces that link sites, site segments, buildings, rooms, room segments and
 * spaces through collection properties mapped to loc IRIs. Sites and site segments hold buildings
 * and further segments. Buildings and spaces hold spaces, rooms and floors. Rooms and room
 * segments hold room segments, so the nesting can recurse.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

namespace En5009062.Loc
{
    public interface IBuilding : ILocation
    {
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        ICollection<ISpace>? HasSpace { get; set;}

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        ICollection<IRoom>? HasRoom { get; set;}

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        ICollection<IFloor>? HasFloor { get; set;}
    }

    /// <summary>
    /// A room is a space, so it also inherits HasSpace, HasRoom and HasFloor from ISpace.
    /// </summary>
    public interface IRoom : ISpace
    {
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        ICollection<IRoomSegment>? HasRoomSegment { get; set; }
    }

    public interface IRoomSegment : ISpace
    {
        /// <summary>
        /// Uses the same hasRoomSegment IRI as IRoom, so segments can nest inside segments.
        /// </summary>
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        ICollection<IRoomSegment>? HasRoomSegment { get; set; }
    }

    public interface ISite : ILocation
    {
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        ICollection<IBuilding>? HasBuilding { get; set; }

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        ICollection<ISiteSegment>? HasSiteSegment { get; set; }
    }

    public interface ISiteSegment : ILocation
    {
        /// <summary>
        /// Uses the same IRIs as ISite, so a segment can hold buildings and further segments just
        /// as a site can.
        /// </summary>
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        ICollection<IBuilding>? HasBuilding { get; set; }

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        ICollection<ISiteSegment>? HasSiteSegment { get; set; }
    }

    public interface ISpace : ILocation
    {
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        ICollection<ISpace>? HasSpace { get; set;}

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        ICollection<IRoom>? HasRoom { get; set;}

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        ICollection<IFloor>? HasFloor { get; set;}
    }        
}
