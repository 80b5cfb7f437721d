/*
 * Holds the shared drawing surface state as static members and works out how a floor is fitted
 * onto it. Callers set Dimension, Margin and FloorSize; Scale, Origin and OutlineBuilding are then
 * recomputed on every read, with no caching. The scale is the smaller of the width and height
 * ratios, so the whole floor fits inside the margin, and the origin centres the floor along the
 * axis that has room left over.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Selsatia.QC.Floorplan {
    public class fpDisplay {
    
        static private Size dimension;
        public static Size Dimension {
            get { return dimension; }
            set { SetDimension(value); }
        }
        /// <summary>
        /// Margin is a percentage of each side of the display, not a pixel count.
        /// </summary>
        public static Double Margin { get; set; }
        public static Point Origin { get { return GetOrigin(); } }
        public static FloorCanvas Underlay { get; set; }
        public static FloorCanvas Display { get; set; }
        public static Canvas GridCanvas { get; set; }
        public static Canvas EditCanvas { get; set; }
        public static Canvas InfoCanvas { get; set; }

        public static Size FloorSize { get; set; }
        public static double Scale { get { return GetScale(); } }
        public static Rect OutlineBuilding { get { return GetOutlineBuilding();} }


        static void SetDimension(Size value)
        {
            dimension = value;
            // Setting the size also sets the shared wall thickness to a fiftieth of the height,
            // for example 10 for a height of 500.
            fpSettings.instance.ThicknessWall = value.Height / 50; 
        }

        private static Point GetOrigin()
        {
            // With no floor size, these margin offsets are returned unchanged as the origin.
            var Origin_x = Dimension.Width * Margin / 100;
            var Origin_y = Dimension.Height * Margin / 100;

            if (FloorSize.Width > 0 && FloorSize.Height > 0)
            {
                var dp_x = Dimension.Width - 2 * (Dimension.Width * Margin / 100);
                var dp_y = Dimension.Height - 2 * (Dimension.Height * Margin / 100);
                var mapdim_x = dp_x / FloorSize.Width;
                var mapdim_y = dp_y / FloorSize.Height;
                // This must pick the same scale as GetScale, because OutlineBuilding combines
                // both. Example: a 1000x500 display with a 10 margin gives an 800x400 area; a
                // 20x20 floor gives ratios of 40 and 20, so the scale is 20 and the origin is
                // ((1000-400)/2, 50), which is (300, 50).
                double Scale = mapdim_x;

                if (mapdim_y < mapdim_x)
                {
                    Scale = mapdim_y;
                    Origin_x = (Dimension.Width - FloorSize.Width * Scale) / 2;
                }
                else
                {
                    Origin_y = (Dimension.Height - FloorSize.Height * Scale) / 2;
                }
            }
            return new Point(Origin_x,Origin_y);
        }

        private static double GetScale()
        {
            // A zero or negative floor size falls back to a scale of 1.
            double Scale = 1;

            if (FloorSize.Width > 0 && FloorSize.Height > 0) {
                var dp_x = Dimension.Width - 2 * (Dimension.Width * Margin / 100);
                var dp_y = Dimension.Height - 2 * (Dimension.Height * Margin / 100);
                var mapdim_x = dp_x / FloorSize.Width;
                var mapdim_y = dp_y / FloorSize.Height;
                Scale = mapdim_x;

                if (mapdim_y < mapdim_x)
                {
                    Scale = mapdim_y;
                }
            }
            return Scale;
        }


        private static Rect GetOutlineBuilding()
        {
            Point dp = Origin;
            
            var builidungwidth = FloorSize.Width * Scale;
            var builidungheight = FloorSize.Height * Scale;

            // The rectangle spans from the origin across the scaled floor; in the earlier example
            // it runs from (300, 50) to (700, 450).
            return new Rect(dp, new Point(dp.X + builidungwidth, dp.Y + builidungheight));
        }

    }
}
