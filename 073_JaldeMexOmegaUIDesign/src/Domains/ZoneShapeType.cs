/*
 * Chooses a zone outline kind, rectangle or polygon, where Rectangle is zero and therefore the
 * default.
 */
using JaldeMex.jalneTix.Common.Toolkit.Domain;

namespace JaldeMex.Omega.UI.Design.Domains
{
    //copied in ConvertFloorToFloorViewModel 
    public enum ZoneShapeType
    {
        Rectangle,
        Polygon
    }
}
