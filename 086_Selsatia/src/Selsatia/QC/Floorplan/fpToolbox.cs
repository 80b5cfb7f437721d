/*
 * Geometry helpers of the floor plan as extension methods (pointCollection.GetLinesOfPointCollection(),
 * line.AngleOfLine(), line.LengthOfLine(), IsNearToPoints); the work is done by the static floorplan helpers.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Selsatia.QC.Floorplan
{
    public static class fpToolbox
    {
        public static IEnumerable<Line> GetLinesOfPointCollection(this PointCollection pc)
        {
            return floorplan.GetLinesOfPointCollection(pc);
        }

        public static double LengthOfLine(this Line line)
        {
            return floorplan.LengthOfLine(line);
        }

        public static double AngleOfLine(this Line line)
        {
            return floorplan.AngleOfLine(line);
        }

        public static System.Windows.Point? IsNearToPoints(PointCollection collection, System.Windows.Point point)
        {
            return floorplan.IsNearToPoints(collection, point);
        }
    }
}
