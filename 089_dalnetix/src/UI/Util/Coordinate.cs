/*
 * Coordinate stores a position and a size as System.Drawing Point and Size, which hold integers,
 * and exposes left, top, width and height widened to double for reading. The default constructor
 * gives an empty rectangle at 0,0.
 */
using System.Drawing;

namespace dalnetix.UI.Util
{
    public sealed class Coordinate
    {
        private Point point;
        private Size size;

        public Coordinate()
        {
            this.point = new Point(0, 0);
            this.size = new Size(0, 0);
        }

        public Coordinate(int x, int y, int width, int height)
        {
            this.point = new Point(x, y);
            this.size = new Size(width, height);
        }

        public Point Point
        {
            get { return point; }
            set { point = value; }
        }

        public Size Size
        {
            get { return size; }
            set { size = value; }
        }

        public double Left
        {
            get { return point.X; }
        }

        public double Top
        {
            get { return point.Y; }
        }

        public double Width
        {
            get { return size.Width; }
        }

        public double Height
        {
            get { return size.Height; }
        }
        
    }
}
