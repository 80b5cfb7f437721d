/*
 * Geometry checks for zone outlines given as lists of WPF points: edge-crossing tests between
 * polygons and polylines, a self-intersection test, an even-odd point-in-polygon test, a
 * disjointness test over whole sets, bulk translation and bounding values. Every crossing decision
 * goes through SegmentIntersectionHelper.IsIntersect, so that helper decides how touching or
 * collinear edges count. Closed outlines use a modulo index so the last vertex joins back to the
 * first, while open outlines stop at the last vertex. AreAreaSetsEntirelyDisjoint combines the
 * edge test with the point-in-polygon test, so it also catches one outline lying wholly inside
 * another.
 */
using JaldeMex.Omega.UI.Design.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
namespace JaldeMex.Omega.UI.Design
{
    public class DesignZoneHelper : IDesignZoneHelper
    {
        /// <summary>
        /// Euclidean distance; for example (0,0) and (3,4) give sqrt(9 + 16) = 5.
        /// </summary>
        public double PointsDistance(Point pt1, Point pt2)
        {
            double x = pt1.X - pt2.X;
            double y = pt1.Y - pt2.Y;
            return System.Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// Tests whether a new segment from the outline's last point to lineEnd would cross the
        /// open outline drawn so far. Edges (index-1, index) are checked for index 1 up to Count-2,
        /// so with points A, B, C, D only AB and BC are tested. CD is skipped because it shares D
        /// with the new segment.
        /// </summary>
        public bool LineCollectionsOverlap(Point lineEnd, IList<Point> area)
        {
            // An empty list makes Last() throw InvalidOperationException, and fewer than three
            // points leave nothing to test.
            var areaLastPoint = area.Last();

            for (int index = 0; index < area.Count - 1; index++)
            {
                if (index > 0)
                {
                    Point start = area[index - 1];
                    Point end = area[index];
                    if (SegmentIntersectionHelper.IsIntersect(areaLastPoint, lineEnd, start, end))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Look for intersect between the edges of area1 and the edges of area2
        /// </summary>
        public bool PointCollectionsOverlap(IList<Point> area1, IList<Point> area2)
        {
            // Both outlines are treated as closed because (index + 1) % Count joins the last
            // vertex to the first, so n and m vertices give n*m edge pairs. A single-vertex
            // outline yields one zero-length edge from the point to itself.
            for (int index = 0; index < area1.Count; index++)
            {
                for (int index2 = 0; index2 < area2.Count; index2++)
                {
                    Point start = area1[index];
                    Point end = area1[(index + 1) % area1.Count];

                    Point start2 = area2[index2];
                    Point end2 = area2[(index2 + 1) % area2.Count];
                    if (SegmentIntersectionHelper.IsIntersect(start, end, start2, end2))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike PointCollectionsOverlap, area1 is an open polyline with no closing edge, while
        /// area2 stays closed; the method returns on the first crossing pair.
        /// </summary>
        public bool PointCollectionsOverlapForPolygonZone(IList<Point> area1, IList<Point> area2)
        {
            var openPoly1Lines = OpenPolygonToLines(area1);
            var closedPoly2Lines = ClosedPolygonToLines(area2);

            foreach (var line1 in openPoly1Lines)
            {
                foreach (var line2 in closedPoly2Lines)
                {
                    if (SegmentIntersectionHelper.IsIntersect(line1.Item1, line1.Item2, line2.Item1, line2.Item2))
                        return true;
                }
            }
            return false;
        }


        #region Helper functions

        /// <summary>
        /// Builds n-1 segments for n points, each running from points[i] back to points[i-1]; fewer
        /// than two points give an empty list.
        /// </summary>
        private List<(Point, Point)> OpenPolygonToLines(IList<Point> points)
        {
            List<(Point, Point)> lines = new List<(Point, Point)>();
            var nbPoints = points.Count;

            for (int i = 0; i < nbPoints; i++)
            {
                if (i > 0)
                {
                    var point1 = points[i];
                    var point2 = points[i - 1];

                    lines.Add((point1, point2));
                }
            }

            return lines;
        }

        /// <summary>
        /// Builds n segments for n points, and the last one wraps from points[n-1] to points[0]. A
        /// single point gives one segment from the point to itself, and an empty list gives none.
        /// </summary>
        private List<(Point, Point)> ClosedPolygonToLines(IList<Point> points)
        {
            List<(Point, Point)> lines = new List<(Point, Point)>();
            var nbPoints = points.Count;

            for (int i = 0; i < nbPoints; i++)
            {

                var point1 = points[i];
                var point2 = points[(i + 1) % nbPoints];

                lines.Add((point1, point2));
            }
            return lines;
        }

        #endregion

        /// <summary>
        /// Even-odd ray test: p2 is the previous vertex, starting with the last one. The result
        /// flips for each edge that straddles the horizontal line through point and crosses it to
        /// the right of point.
        /// </summary>
        public bool IsPointInsidePolygone(IList<Point> polygon, Point point)
        {
            bool result = false;
            int index = 0;
            int count = polygon.Count - 1;
            while (index < polygon.Count)
            {
                Point p = polygon[index];
                Point p2 = polygon[count];
                // The division runs only after the straddle test has passed, so p.Y and p2.Y
                // differ and the denominator is never zero. Example: for square
                // (0,0),(10,0),(10,10),(0,10) and point (5,5), only the edges at x=0 and x=10
                // straddle y=5. Only 5 < 10 flips, so the result is true.
                if (p.Y > point.Y != p2.Y > point.Y && point.X < (p2.X - p.X) * (point.Y - p.Y) / (p2.Y - p.Y) + p.X)
                    result = !result;
                count = index++;
            }
            return result;
        }

        public bool IsPolygonValid(IList<Point> points)
        {
            // Copies the list so that appending the closing vertex leaves the caller's list
            // unchanged; an empty list makes points[0] throw.
            points = new List<Point>(points);
            points.Add(points[0]);
            int lastEdge = points.Count - 4;
            for (int index = 0; index <= lastEdge; index++)
            {
                // Each edge is compared only with non-adjacent later edges, and edge 0 stops one
                // edge earlier because the closing edge shares its first vertex. Example: a square
                // becomes 5 points with lastEdge = 1, so edge 0 is tested against edge 2 and edge 1
                // against edge 3. A triangle gets lastEdge = 0 and lastOtherEdge = 1, so nothing is tested and
                // it counts as valid.
                int lastOtherEdge = index == 0 ? points.Count - 3 : points.Count - 2;
                int otherEdge = index + 2;
                while (otherEdge <= lastOtherEdge)
                {
                    if (SegmentIntersectionHelper.IsIntersect(points[index], points[index + 1], points[otherEdge], points[otherEdge + 1]))
                    {
                        return false;
                    }
                    otherEdge++;
                }
            }
            return true;
        }
        /// <summary>
        /// A pair overlaps if their edges cross or if either outline contains the other's first
        /// vertex, which catches full containment without any crossing. An empty set returns true,
        /// and an empty outline makes the [0] lookup throw.
        /// </summary>
        public bool AreAreaSetsEntirelyDisjoint(IEnumerable<IList<Point>> set1, IEnumerable<IList<Point>> set2)
        {
            foreach (IList<Point> area in set1)
            {
                foreach (IList<Point> area2 in set2)
                {
                    if (PointCollectionsOverlap(area, area2) || IsPointInsidePolygone(area, area2[0]) || IsPointInsidePolygone(area2, area[0]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Lazy iterator: each enumeration builds new point lists offset by (x, y) and leaves the
        /// input outlines untouched.
        /// </summary>
        public IEnumerable<IList<Point>> MassTranslate(IEnumerable<IList<Point>> areas, double x, double y)
        {
            foreach (IList<Point> area in areas)
            {
                List<Point> points = new List<Point>();
                foreach (Point point in area)
                {
                    points.Add(new Point(point.X + x, point.Y + y));
                }
                yield return points;
            }
        }
        /// <summary>
        /// Enumerable.Min and Max throw InvalidOperationException on an empty sequence, so callers
        /// must pass at least one point.
        /// </summary>
        public double GetMinX(IEnumerable<Point> points)
        {
            return points.Select(point => point.X).Min();
        }

        public double GetMinY(IEnumerable<Point> points)
        {
            return points.Select(point => point.Y).Min();
        }

        public double GetMaxX(IEnumerable<Point> points)
        {
            return points.Select(point => point.X).Max();
        }

        public double GetMaxY(IEnumerable<Point> points)
        {
            return points.Select(point => point.Y).Max();
        }
    }
}
