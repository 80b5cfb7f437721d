/*
 * Tests whether segments p1-q1 and p2-q2 cross or touch, using the orientation of point triples.
 * IsIntersect computes four orientations, and two segments that straddle each other intersect. A
 * zero orientation means a point is collinear with the other segment, and OnSegment then checks
 * whether it falls inside that segment's bounding box. Shared endpoints and collinear overlaps
 * count as intersections: (0,0)-(2,0) and (1,0)-(3,0) give four zeros, and (1,0) lies within the
 * first box, so the result is true.
 */
using System;
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Helpers

{
    public class SegmentIntersectionHelper
    {
        /// <summary>
        /// Check two line segments are intersect or not
        /// </summary>
        public static bool IsIntersect(Point p1, Point q1, Point p2, Point q2)
        {
            int o1 = Orientation(p1, q1, p2);
            int o2 = Orientation(p1, q1, q2);
            int o3 = Orientation(p2, q2, p1);
            int o4 = Orientation(p2, q2, q1);

            // General case 
            if (o1 != o2 && o3 != o4)
            {
                return true;
            }

            // Special Cases 
            if (o1 == 0 && OnSegment(p1, p2, q1))
            {
                return true;
            }

            if (o2 == 0 && OnSegment(p1, q2, q1))
            {
                return true;
            }

            if (o3 == 0 && OnSegment(p2, p1, q2))
            {
                return true;
            }

            if (o4 == 0 && OnSegment(p2, q1, q2))
            {
                return true;
            }

            // Doesn't fall in any of the above cases 
            return false;
        }

        /// <summary>
        /// Only meaningful once q is known to be collinear with p and r, where a bounding-box test
        /// is enough to place q between them.
        /// </summary>
        private static bool OnSegment(Point p, Point q, Point r)
        {
            if (q.X <= Math.Max(p.X, r.X) && q.X >= Math.Min(p.X, r.X) &&
                q.Y <= Math.Max(p.Y, r.Y) && q.Y >= Math.Min(p.Y, r.Y))
            {
                return true;
            }

            return false;
        }

        private static int Orientation(Point p, Point q, Point r)
        {
            // This is the sign of a cross product. For p(0,0), q(1,0), r(1,1), val is 0*0 - 1*1 =
            // -1, which returns 2. Mirroring r to (1,-1) gives +1, which returns 1. The test
            // against zero is exact, so nearly collinear points still get 1 or 2.
            double val = (q.Y - p.Y) * (r.X - q.X) -
                         (q.X - p.X) * (r.Y - q.Y);

            if (val == 0)
            {
                return 0; // collinear 
            }

            return (val > 0) ? 1 : 2; // clock or counterclock wise 
        }
    }
}
