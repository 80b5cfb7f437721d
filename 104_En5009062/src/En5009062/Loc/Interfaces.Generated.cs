/*
 * Interfaces of the generated classes that the classes of this namespace implement and that were
 * not in the code base: each declares the members its classes implement for it (derived from the
 * classes).
 */
#pragma warning disable CS0108
using System.Collections.Generic;
using VDS.RDF;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Unions;

namespace En5009062.Loc
{
    public partial interface IBuilding : global::En5009062.Core.IThing, global::En5009062.Loc.ILocation
    {
    }

    public partial interface IOutside : global::En5009062.Core.IThing, global::En5009062.Loc.ILocation
    {
    }

    public partial interface IRoom : global::En5009062.Core.IThing, global::En5009062.Loc.ILocation
    {
    }

    public partial interface IRoomSegment : global::En5009062.Core.IThing, global::En5009062.Loc.ILocation
    {
    }

    public partial interface ISite : global::En5009062.Core.IThing, global::En5009062.Loc.ILocation
    {
    }

    public partial interface ISpace : global::En5009062.Core.IThing, global::En5009062.Loc.ILocation
    {
    }
}
