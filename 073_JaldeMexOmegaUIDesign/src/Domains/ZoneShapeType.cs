/*
 * Chooses a zone outline kind, rectangle or polygon, where Rectangle is zero and therefore the
 * default.
 */

namespace JaldeMex.Omega.UI.Design.Domains
{
    //copied in ConvertFloorToFloorViewModel 
    public enum ZoneShapeType
    {
        Rectangle,
        Polygon,
        Rectange = Rectangle,
        Rectangular = Rectangle,
    }
}
