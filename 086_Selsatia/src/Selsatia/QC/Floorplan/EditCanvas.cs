/*
 * The drawing layer of the editor, laid over the floor display: a transparent canvas of the
 * display's size on which the room creator draws new rooms. Moving the mouse snaps the pointer to
 * the nearest grid crossing (or saved room corner), hands that point to the room creator as the
 * end of the wall being drawn, and reports the position in metres from the display origin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Selsatia.QC.Floorplan
{
    public class EditCanvas : Canvas
    {
        private readonly fpGrid grid;

        public fpRoomCreator RoomCreator { get; private set; }

        public Action<object, Point> onPositionInfo;

        public EditCanvas(fpBuilding building, Canvas display, fpGrid grid)
        {
            this.grid = grid;
            Width = display.Width;
            Height = display.Height;
            Background = Brushes.Transparent;
            ClipToBounds = true;
            RoomCreator = new fpRoomCreator(building, this);
            fpDisplay.EditCanvas = this;
            MouseMove += OnMouseMove;
        }

        /// <summary>
        /// Grid crossing or saved corner nearest to the point, or the point itself.
        /// </summary>
        public Point Snap(Point p)
        {
            Point? near = RoomCreator.IsNearToSavedPoint(p) ?? grid?.IsNearToPoints(p);
            return near ?? p;
        }

        /// <summary>
        /// Position of a display point in metres from the display origin.
        /// </summary>
        public static Point ToMetres(Point p)
        {
            return new Point((p.X - fpDisplay.Origin.X) / fpDisplay.Scale, (p.Y - fpDisplay.Origin.Y) / fpDisplay.Scale);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            Point p = Snap(e.GetPosition(this));
            if (RoomCreator.Enabled)
            {
                RoomCreator.Tag = p;
            }
            onPositionInfo?.Invoke(this, ToMetres(p));
        }

        public void Clear()
        {
            RoomCreator.Clear();
            Children.Clear();
        }
    }
}
