/*
 * Snaps a polygon edge being drawn onto the horizontal or vertical line through its start point.
 * StraigthLineForPolygon finds the quadrant of the mouse relative to origin and reads the edge
 * angle from GetAngle. It returns (mouse X, origin Y) for a horizontal edge or (origin X, mouse Y)
 * for a vertical one. Each call writes origin, mouse, result and angle to the console and also to
 * the NLog logger at Info level.
 */
using NLog;
using System;
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Geometry
{
    public static class GeometryHelper
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static Point StraigthLineForPolygon(Point origin, Point mousePosition)
        {
            Point endPoint = new Point();

            // Degrees in screen coordinates, where Y grows downward: right is 0, down is 90, up is
            // -90 and left is near 180 or -180.
            double angle = GetAngle(origin, mousePosition);

            // The quadrants share their borders, so a point on an axis goes to the first branch
            // that matches.
            if (mousePosition.X <= origin.X && mousePosition.Y <= origin.Y)
            {
                // Up-left is horizontal only at -145 or below. With origin (0,0), mouse (-10,-2)
                // gives about -168.7, so the result is (-10,0). Mouse (-2,-10) gives about -101.3,
                // so the result is (0,-10).
                if ((angle < -90 && angle <= -145) || angle == 180)
                {
                    endPoint.X = mousePosition.X;
                    endPoint.Y = origin.Y;
                }
                else
                {
                    endPoint.X = origin.X;
                    endPoint.Y = mousePosition.Y;
                }
            }
            else if (mousePosition.X <= origin.X && mousePosition.Y >= origin.Y)
            {
                // Down-left: an angle from 90 up to 145 is a steep edge and becomes vertical.
                if (angle >= 90 && angle <= 145)
                {
                    endPoint.X = origin.X;
                    endPoint.Y = mousePosition.Y;
                }
                else
                {
                    endPoint.X = mousePosition.X;
                    endPoint.Y = origin.Y;
                }
            }
            else if (mousePosition.X >= origin.X && mousePosition.Y >= origin.Y)
            {
                // On the right half the split is at 45 degrees from the horizontal; on the left
                // half it sits at 145, which is 35 degrees from it.
                if (angle >= 0 && angle <= 45)
                {
                    endPoint.X = mousePosition.X;
                    endPoint.Y = origin.Y;
                }
                else
                {
                    endPoint.X = origin.X;
                    endPoint.Y = mousePosition.Y;
                }
            }
            else if (mousePosition.X >= origin.X && mousePosition.Y <= origin.Y)
            {
                if (angle > -45 && angle <= 0)
                {
                    endPoint.X = mousePosition.X;
                    endPoint.Y = origin.Y;
                }
                else
                {
                    endPoint.X = origin.X;
                    endPoint.Y = mousePosition.Y;
                }
            }
            else if (mousePosition == origin)
            {
                endPoint = origin;
                Console.WriteLine("endPoint = origin");
            }
            else
            {
                Console.WriteLine("What?");
            }

            Console.WriteLine("origin: " + origin.ToString());
            logger.Info("origin: " + origin.ToString());
            Console.WriteLine("mousePosition: " + mousePosition.ToString());
            logger.Info("mousePosition: " + mousePosition.ToString());
            Console.WriteLine("endPoint: " + endPoint.ToString());
            logger.Info("endPoint: " + endPoint.ToString());
            Console.WriteLine("Angle: " + angle.ToString());
            logger.Info("Angle: " + angle.ToString());

            return endPoint;
        }

        private static double GetAngle(Point origin, Point mousePosition)
        {
            double deltaY = mousePosition.Y - origin.Y;
            double deltaX = mousePosition.X - origin.X;
            return Math.Atan2(deltaY, deltaX) * 180.0 / Math.PI;
        }
    }
}
