/*
 * Draws a square grid of gray lines onto a WPF canvas and keeps the crossing points of those lines
 * for snapping. SetGrid clears the canvas and the point list, derives one line spacing from scale
 * and raster, and shifts the lines by the offset. It then adds the vertical lines, then the
 * horizontal ones, fills the point list and finally sets the opacity of every line. Snap queries
 * pass that point list to floorplan.IsNearToPoints, so they always reflect the latest SetGrid
 * call.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Selsatia.QC.Floorplan
{
    /// <summary>
    /// Diese Klasse ist für die Verwaltung des Hintergrundrasters im Grundrisseditor zuständig.
    /// </summary>
    public class fpGrid
    {
        /// <summary>
        /// The canvas given to the constructor is used directly; SetGrid replaces all of its
        /// children on each call.
        /// </summary>
        private Canvas gridCanvas = null;
        /// <summary>
        /// Crossing points in canvas coordinates, rebuilt from scratch by every SetGrid call.
        /// </summary>
        PointCollection gridPoints;

        private Visibility visibility;
        private double pitch;

        public Visibility Visibility
        {
            get { return visibility; }
            set { SetVisibility(value); }
        }
        public double Pitch
        {
            get { return pitch; }
            set { SetPitch(value); }
        }

        private string text;
        public string AText
        {
            get { return text; }
            set
            {
                text = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("AText"));
                }
            }
        }

        /// <summary>
        /// Chains to the canvas constructor first, so the canvas and point list exist before AText
        /// is set.
        /// </summary>
        public fpGrid() : this(new Canvas()) 
        {
            this.AText = "NewGrid";
        }

        public fpGrid(Canvas canvas)
        {
            gridCanvas = canvas;
            gridPoints = new PointCollection();
        }

        private void Init(int gridX, int gridY)
        {
            gridCanvas.Visibility = Visibility.Visible;
        }

        private double gridOpacity;

        /// <summary>
        /// The effective spacing is scale times raster; for example, scale 100 and raster 0.5 give
        /// dstep 2 and dytep 50. Every call also resets the opacity to 0.5.
        /// </summary>
        public void SetGrid(double scale, double raster, Point offset)
        {
            // raster ist von 0.01 bis 10 und die Schrittweite der individuallen Linien
            double dstep = 1 / raster;
            double dytep = (scale / dstep);

            // Offset ist die Winzige position wo der Canvas das Bild geoffset hat
            double offsetX = offset.X % dytep;
            // The modulo reduces the offset to less than one spacing, so the first line lies near
            // the canvas edge; for example, offset.X 130 with spacing 50 gives 30.
            double offsetY = offset.Y % dytep;

            // Counts whole steps after the offset, and the loops below run count + 1 times; for
            // example, width 500, offset 30 and spacing 50 give 9, so lines are drawn at 30, 80,
            // up to 480.
            int xRasterCount = (int)Math.Floor((gridCanvas.Width - offsetX) / (dytep));
            int yRasterCount = (int)Math.Floor((gridCanvas.Height - offsetY) / (dytep));


            // Raster löschen, falls angelegt
            if (gridPoints == null)
            {
                gridPoints = new PointCollection();
            }

            // Removes every child of the canvas, not only lines, so repeated calls never stack
            // grids.
            gridCanvas.Children.Clear();
            gridPoints.Clear();

            // -- Linieneinstellungen vorbereiten
            Pen linienFarbe = new Pen(Brushes.DarkGray, 1.0);

            // -- Eigentliche Gitterlinien zeichnen
            // die Vertikalen
            for (int x = 0; x < (xRasterCount + 1); x++)
            {
                double target = (dytep * x) + offsetX;

                var line = new Line();
                line.Y1 = 0;
                line.Y2 = gridCanvas.Height;
                line.X1 = target;
                line.X2 = target;
                line.Stroke = linienFarbe.Brush;
                line.StrokeThickness = linienFarbe.Thickness;

                gridCanvas.Children.Add(line);
            }
            // die Horizontalen
            for (int y = 0; y < (yRasterCount + 1); y++)
            {
                double target = (dytep * y) + offsetY;

                var line = new Line();
                line.X1 = 0;
                line.X2 = gridCanvas.Width;
                line.Y1 = target;
                line.Y2 = target;
                line.Stroke = linienFarbe.Brush;
                line.StrokeThickness = linienFarbe.Thickness;

                gridCanvas.Children.Add(line);
            }

            // Berechne Gitterkreuzungspunkte
            for (int x = 0; x < (xRasterCount + 1); x++)
            {
                for (int y = 0; y < (yRasterCount + 1); y++)
                {
                    double targetX = (dytep * x) + offsetX;
                    double targetY = (dytep * y) + offsetY;

                    // x is the outer loop, so points are stored column by column, (xRasterCount +
                    // 1) times (yRasterCount + 1) in all, at the same positions as the line
                    // crossings.
                    gridPoints.Add(new Point(targetX, targetY));
                }
            }

            // Transparenz setzen
            GridOpacity = 0.5;

        }

        public Point? IsNearToPoints(Point point)
        {
            // Hands over the current crossing points together with the query point.
            return floorplan.IsNearToPoints(gridPoints, point);
        }

        public double GridOpacity
        {
            get { return gridOpacity; }
            set
            {
                // Clamps the value to the range 0 to 1; for example, 1.5 becomes 1.0. Only Line
                // children receive it, so lines added afterwards need the property set again.
                gridOpacity = value;
                if (gridOpacity < 0.0)
                {
                    gridOpacity = 0.0;
                }
                else if (gridOpacity > 1.0)
                {
                    gridOpacity = 1.0;
                }

                foreach (var child in gridCanvas.Children)
                {
                    if (child is Line)
                    {
                        ((Line)child).Opacity = gridOpacity;
                    }
                }
            }
        }


        #region property changed function

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void onPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        }

        private void SetVisibility(Visibility value)
        {
            // Shows or hides the whole canvas, including any children that are not grid lines.
            gridCanvas.Visibility = value;
        }

        private void SetPitch(double value)
        {
            pitch = value;
        }

        #endregion

    }
}
