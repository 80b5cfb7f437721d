/*
 * Declares the geometry contract for zones on a floor plan, where each outline is a list of WPF
 * Point values. It covers distances, point-in-polygon tests, the bounding extremes of a point set,
 * moving many outlines by one x and y offset, and overlap or disjointness tests between single
 * outlines, line ends and sets of outlines. The interface holds no state, so every call works only
 * on the points passed to it.
 */
using System.Collections.Generic;
using System.Windows;


namespace JaldeMex.Omega.UI.Design
{
    public interface IDesignZoneHelper
    {
        double PointsDistance(Point pt1, Point pt2);
        bool IsPointInsidePolygone(IList<Point> polygon, Point point);

        double GetMinX(IEnumerable<Point> points);
        double GetMinY(IEnumerable<Point> points);
        double GetMaxX(IEnumerable<Point> points);
        double GetMaxY(IEnumerable<Point> points);

        /// <summary>
        /// The offset comes as two doubles, and the moved outlines come back as a sequence, so
        /// callers should use the returned value.
        /// </summary>
        IEnumerable<IList<Point>> MassTranslate(IEnumerable<IList<Point>> areas, double x, double y);
        bool PointCollectionsOverlap(IList<Point> area1, IList<Point> area2);
        bool PointCollectionsOverlapForPolygonZone(IList<Point> area1, IList<Point> area2);
        bool AreAreaSetsEntirelyDisjoint(IEnumerable<IList<Point>> set1, IEnumerable<IList<Point>> set2);
        bool LineCollectionsOverlap(Point lineEnd, IList<Point> area);

        bool IsPolygonValid(IList<Point> points);
    }
}
