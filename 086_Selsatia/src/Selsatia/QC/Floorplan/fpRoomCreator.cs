/*
 * Lets the user draw room outlines by clicking points on a canvas and turns each closed outline
 * into a room. While it is enabled, setting Tag to the cursor point redraws a preview line from
 * the last placed point, snapping it to right angles and to the first point. Tag also raises
 * DefineWall with the pending wall. Each mouse-down then adds the Tag point, or the raw mouse
 * position when Tag is null, to the outline in progress. A click on a point already in that
 * outline closes it: the outline is normalised, stored in pointCollectionList and raised through
 * RoomComplete. The stored outlines later feed the floor's size, offset and room list in
 * CreateFloor, and the snapping points in SavePoints.
 */
using floorplan.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Selsatia.QC.Floorplan
{
    public class fpRoomCreator
    {
        /// <summary>
        /// Canvas the handlers listen on and draw into; the constructor adds the preview line to
        /// it.
        /// </summary>
        Canvas editCanvas;
        /// <summary>
        /// Outline being drawn, in click order; it is replaced by a new collection once a room
        /// closes.
        /// </summary>
        PointCollection pointCollection;
        /// <summary>
        /// Flat copy of every vertex of every completed room, filled by SavePoints and searched by
        /// IsNearToSavedPoint.
        /// </summary>
        PointCollection savedPoints;

        /// <summary>
        /// Completed outlines, one per room, in the order they were closed.
        /// </summary>
        List<PointCollection> pointCollectionList;
        /// <summary>
        /// Preview line from the last placed point to the Tag point; SetTag moves it and re-adds it
        /// after the canvas is cleared.
        /// </summary>
        Line line;
        /// <summary>
        /// Angle of the last line seen in AddToPointCollection; SetTag subtracts it to give
        /// DefineWall a relative wall angle.
        /// </summary>
        double lastAngle;

        Pen penDrawing;
        Pen penEditing;
        Pen penRoom;


        public fpBuilding Building { get; set; }

        public event DelegateRoomComplete RoomComplete;
        public event DelegateMoveWall DefineWall;

        public ClipMode ClipMode { get; set; }
        public Pen PenDrawing{ get { return penDrawing; } set { penDrawing = value; } }
        public Pen PenEditing{ get { return penEditing; } set { penEditing = value; } }
        public Pen PenRoom{ get { return penRoom; } set { penRoom = value; } }

        object tag;
        public object Tag
        {
            get { return tag; }
            set { SetTag(value); }
        }

        bool enabled;
        public bool Enabled
        {
            get { return enabled; }
            set { SetEnabled(value); }
        }

        public double DimensionX
        {
            get { return GetDimensionX(); }
        }

        public double DimensionY
        {
            get { return GetDimensionY(); }
        }

        public Point Offset
        {
            get { return GetOffset(); }
        }

        /// <summary>
        /// Builds empty point stores and the default pens, defaults to right-angle clipping, and
        /// puts the preview line on the canvas. Mouse input stays off until Enabled is set to true.
        /// </summary>
        public fpRoomCreator(fpBuilding building, Canvas canvas)
        {
            this.Building = building;

            this.pointCollection = new PointCollection();
            this.pointCollectionList = new List<PointCollection>();
            this.savedPoints = new PointCollection();

            this.penDrawing = new Pen(Brushes.Magenta, 2);
            this.penEditing = new Pen(fpSettings.Brush_RoomCreator_Edit, 2);
            this.penRoom = new Pen(fpSettings.Brush_RoomCreator_Room, 2);

            this.ClipMode = ClipMode.clip90;

            this.line = new Line();
            this.line.Stroke = fpSettings.Brush_RoomCreator_Edit;
            this.line.StrokeThickness = 2;

            this.editCanvas = canvas;
            this.editCanvas.Children.Add(line);

        }

        /// <summary>
        /// Adds the clicked point, preferring the snapped Tag point over the raw mouse position so
        /// that clipping and snapping decide where the vertex lands. The whole canvas is then
        /// rebuilt: completed rooms in penRoom and the open outline in penEditing.
        /// </summary>
        void OnMouseDown_FreeRoom(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            if (Tag != null)
            {
                AddToPointCollection((Point)Tag);
            } else
            {
                AddToPointCollection(e.GetPosition(editCanvas));
            }

            editCanvas.Children.Clear();
            foreach (PointCollection p in pointCollectionList)
            {
                DrawLinesOfPointCollection(editCanvas, p, penRoom);
            }
            DrawLinesOfPointCollection(editCanvas, pointCollection, penEditing);
        }

        /// <summary>
        /// A right click discards the outline in progress but keeps completed rooms.
        /// </summary>
        void OnMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// The canvas is cleared first, so the preview line is also gone until SetTag adds it back.
        /// </summary>
        private void Delete()
        {
            editCanvas.Children.Clear();
            pointCollection.Clear();
            DrawCopyToCanvas(editCanvas, penRoom);
        }

        /// <summary>
        /// Adds one vertex, merges straight runs and closes the room when the point is already in
        /// the outline.
        /// </summary>
        private void AddToPointCollection(Point p)
        {
            double lastAngle = 0d;
            int count = 0;
            Point po = new Point(p.X, p.Y);
            // The candidate point is tested on a copy, so the stored outline only changes once the
            // case is known.
            PointCollection points = new PointCollection(pointCollection);
            points.Add(po);
            foreach (Line line in fpToolbox.GetLinesOfPointCollection(points))
            {
                double angle = fpToolbox.AngleOfLine(line);
                // Two lines in a row with exactly the same angle form a straight run. The stored
                // point at index count-1 is removed, and the click is then added in its place by
                // the branch below, so the wall gets longer instead of gaining a vertex.
                if (++count > 1 & angle - lastAngle == 0)
                {
                    // Point is a struct, so po is a copy; changing its X and Y later leaves the
                    // collection untouched and only makes po equal the click.
                    po = pointCollection[count - 1];

                    pointCollection.Remove(po);
                    po.X = p.X;
                    po.Y = p.Y;
                    break;
                }
                lastAngle = angle;
                this.lastAngle = angle;
            }

            // A point already in the outline means the user clicked an existing vertex, which
            // closes the room.
            if (pointCollection.Contains(po))
            {
                PointCollection pg = this.pointCollection;
                // This reads the last point, not the first. A click on the same spot as the
                // previous vertex is dropped and the room is not closed.
                Point first = pointCollection.Last();
                if (first.X == po.X && first.Y == po.Y)
                {
                    return;
                }

                // The closing point is appended so the outline ends where it began.
                pointCollection.Add(po);

                Line line1 = fpToolbox.GetLinesOfPointCollection(pg).First();
                Line line2 = fpToolbox.GetLinesOfPointCollection(pg).Last();

                // When the first and last lines share an angle, the closing corner lies on a
                // straight wall. Its two copies are removed and the new last point is put at the
                // front, so the outline again starts and ends at one point. An empty result falls
                // back to (0,0).
                if (fpToolbox.AngleOfLine(line1) == fpToolbox.AngleOfLine(line2))
                {
                    pointCollection.RemoveAt(pointCollection.Count - 1);
                    pointCollection.RemoveAt(0);
                    Point pxx = new Point(0, 0);
                    if (pointCollection.Count > 0)
                    {
                        pxx = pointCollection.ElementAt(pointCollection.Count - 1);
                    }
                    pointCollection.Insert(0, pxx);
                }

                // A negative signed sum is reversed, so every stored outline has a positive sum.
                if (IsClockWise(pointCollection) < 0)
                {
                    pointCollection = ToCounterClockWise(pointCollection);
                }

                // From here on, this collection belongs to pointCollectionList; a fresh one is
                // started below for the next room.
                pointCollectionList.Add(pointCollection);

                // The room is built for the selected floor with no offset and the current display
                // scale.
                if (RoomComplete != null)
                {
                    fpRoom room = new fpRoom(Building.GetSelectedFloor(), pointCollection, new Point(0, 0), fpDisplay.Scale);
                    RoomComplete(room);
                }

                pointCollection = new PointCollection();
                pointCollection.Clear();
            }else
            {
                pointCollection.Add(po);
            }

        }

        /// <summary>
        /// Returns half the sum of (x2 - x1)(y2 + y1) over consecutive points, with no wrap-around
        /// pair. Example (0,0),(10,0),(10,10),(0,10),(0,0): only the pair (10,10)-&gt;(0,10)
        /// counts, (0-10)*(10+10)/2 = -100, so the outline gets reversed.
        /// </summary>
        private double IsClockWise(PointCollection pc)
        {
            //https://stackoverflow.com/questions/1165647/how-to-determine-if-a-list-of-polygon-points-are-in-clockwise-order
            double sum = 0;
            for (int i = 0; i < pc.Count - 1; i++)
            {
                sum += ((pc[i + 1].X - pc[i].X) * (pc[i + 1].Y + pc[i].Y)) / 2.0;
            }
            return sum;
        }

        /// <summary>
        /// Returns a new collection with the points in reverse order; the input is left as it was.
        /// </summary>
        private PointCollection ToCounterClockWise(PointCollection pcOld)
        {
            PointCollection cw = new PointCollection();
            for (int i = pcOld.Count - 1; i >= 0; i--)
            {
                cw.Add(new Point(pcOld[i].X, pcOld[i].Y));
            }
            return cw;
        }

        /// <summary>
        /// Adds one canvas Line per line segment, taking the pen's brush and thickness.
        /// </summary>
        private void DrawLinesOfPointCollection(Canvas canvas, PointCollection pc, Pen pen)
        {
            foreach (Line line in fpToolbox.GetLinesOfPointCollection(pc))
            {
                line.Stroke = pen.Brush;
                line.StrokeThickness = pen.Thickness;
                canvas.Children.Add(line);
            }
        }

        /// <summary>
        /// Hooks or unhooks the canvas mouse handlers. C# events stack, so each true adds one more
        /// subscription and each false removes one.
        /// </summary>
        private void SetEnabled(bool value)
        {
            enabled = value;
            if (value)
            {
                editCanvas.MouseDown += OnMouseDown_FreeRoom;
                editCanvas.MouseRightButtonUp += OnMouseRightButtonUp;
            }
            else
            {
                editCanvas.MouseDown -= OnMouseDown_FreeRoom;
                editCanvas.MouseRightButtonUp -= OnMouseRightButtonUp;
            }
        }

        /// <summary>
        /// True when ist lies strictly within range/2 of any target. With range 20 and targets {90,
        /// 270}, an angle of 85 is in range but 80 is not.
        /// </summary>
        private bool IsValueInRange(double ist, double[] soll, double range)
        {
            foreach (double d in soll)
            {
                double min = d - (range / 2);
                double max = d + (range / 2);

                if (ist > min && ist < max)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the given point as Tag and updates the preview from the last placed point to it.
        /// When clipping or snapping moves the end, tag is overwritten with the moved end, so the
        /// next mouse-down uses that point.
        /// </summary>
        private void SetTag(object value)
        {
            this.tag = value;

            if (value != null)
            {
                // A non-null Tag must be a Point; anything else fails this cast.
                Point po = (Point)value;

                //create level wall adjust
                int count = pointCollection.Count;
                // With no point placed yet there is no line to preview, and DefineWall is not
                // raised.
                if (count > 0)
                {
                    line.X1 = pointCollection[count - 1].X;
                    line.Y1 = pointCollection[count - 1].Y;
                    line.X2 = po.X;
                    line.Y2 = po.Y;

                    double newAngle = fpToolbox.AngleOfLine(line);
                    line.Stroke = fpSettings.Brush_RoomCreator_Wall;

                    if (ClipMode != ClipMode.clipNone)
                    {
                        double[] arr_h;
                        double[] arr_v;
                        switch (this.ClipMode)
                        {
                            case ClipMode.clip45:
                                break;
                            case ClipMode.clip90:
                                // Within 10 degrees of 0, 180 or 360 the end X is set to the start
                                // X; within 10 degrees of 90 or 270 the end Y is set to the start
                                // Y. Example: 183 degrees is in range, so X2 becomes X1.
                                arr_h = new double[] { 0, 180, 360 };
                                arr_v = new double[] { 90, 270 };
                                if (IsValueInRange(newAngle, arr_h, 20))
                                {
                                    line.Stroke = fpSettings.Brush_RoomCreator_Clip;
                                    line.X2 = line.X1;
                                }
                                if (IsValueInRange(newAngle, arr_v, 20))
                                {
                                    line.Stroke = fpSettings.Brush_RoomCreator_Clip;
                                    line.Y2 = line.Y1;
                                }
                                // Under clip90, tag always receives the end point, whether or not
                                // it was clipped.
                                tag = new Point(line.X2, line.Y2);
                                break;
                            default:
                                break;
                        }

                    }

                    //playing with magnetix

                    if (pointCollection.Count > 2)
                    {
                        // Once more than two points exist, the end snaps to the first point's Y
                        // and/or X within a third of the display scale. When both match, it lands
                        // exactly on the first point, which the next click turns into a room
                        // close.
                        Point m = pointCollection.First();

                        // Example: at a scale of 60 pixels per unit, snapping happens within 20
                        // pixels.
                        double min = fpDisplay.Scale / 3;

                        if (line.Y2 >= m.Y - min && line.Y2 <= m.Y + min)
                        {
                            line.Y2 = m.Y;
                            line.Stroke = Brushes.BlueViolet;
                            tag = new Point(line.X2, line.Y2);
                        }

                        if (line.X2 >= m.X - min && line.X2 <= m.X + min)
                        {
                            line.X2 = m.X;
                            line.Stroke = Brushes.BlueViolet;
                            tag = new Point(line.X2, line.Y2);
                        }

                        // Checked after both single-axis snaps, so the colour turns green only
                        // when X and Y are both caught.
                        if (line.X2 >= m.X - min && line.X2 <= m.X + min &&
                            line.Y2 >= m.Y - min && line.Y2 <= m.Y + min)
                        {
                            line.X2 = m.X;
                            line.Y2 = m.Y;
                            line.Stroke = Brushes.Green;
                            tag = new Point(line.X2, line.Y2);
                        }
                    }



                    //add wall adjust
                    if (!editCanvas.Children.Contains(line))
                    {
                        // Needed because OnMouseDown_FreeRoom and Delete clear all canvas
                        // children, including this line.
                        editCanvas.Children.Add(line);
                    }

                    if (DefineWall != null)
                    {
                        // The pending wall has no room. Its length is in scale units, and its
                        // angle is relative to the last line seen in AddToPointCollection.
                        fpWall wall = new fpWall(null, fpToolbox.LengthOfLine(line) / fpDisplay.Scale, fpToolbox.AngleOfLine(line) - lastAngle);
                        DefineWall(wall);
                    }
                }
            }
        }

        private object GetTag()
        {
            return tag;
        }

        /// <summary>
        /// Width of all completed rooms in scale units: (max X - min X) / Scale, for example (400 -
        /// 100) / 50 = 6. With no rooms, min stays at MaxValue and 0 is returned.
        /// </summary>
        private double GetDimensionX()
        {
            double min = Double.MaxValue;
            double max = 0;
            foreach (PointCollection pc in pointCollectionList)
            {
                foreach (Point p in pc)
                {
                    if (p.X < min) min = p.X;
                    if (p.X > max) max = p.X;
                }
            }

            // Double.MaxValue is the marker for no points at all.
            if (min == Double.MaxValue) return 0;
            return (max - min) / fpDisplay.Scale;
        }

        private double GetDimensionY()
        {
            double min = Double.MaxValue;
            double max = 0;
            foreach (PointCollection pc in pointCollectionList)
            {
                foreach (Point p in pc)
                {
                    if (p.Y < min) min = p.Y;
                    if (p.Y > max) max = p.Y;
                }
            }

            if (min == Double.MaxValue) return 0;
            return (max - min) / fpDisplay.Scale;
        }

        /// <summary>
        /// Smallest X and smallest Y over all completed rooms, taken separately, so the result need
        /// not be a real vertex. It is (0,0) when there are no rooms.
        /// </summary>
        private Point GetOffset()
        {
            double minX = Double.MaxValue;
            double minY = Double.MaxValue;

            foreach (PointCollection pc in pointCollectionList)
            {
                foreach (Point p in pc)
                {
                    if (p.X < minX) minX = p.X;
                    if (p.Y < minY) minY = p.Y;
                }
            }
            if (minX == Double.MaxValue) return new Point(0, 0);
            return new Point(minX, minY);
        }

        /// <summary>
        /// Empties the open outline and the completed rooms. savedPoints and the canvas are left as
        /// they are.
        /// </summary>
        public void Clear()
        {
            this.pointCollection.Clear();
            this.pointCollectionList.Clear();

        }

        /// <summary>
        /// Replaces savedPoints with every vertex of every completed room, flattened into one list.
        /// </summary>
        public void SavePoints()
        {
            savedPoints.Clear();
            foreach (PointCollection pc in pointCollectionList)
            {
                foreach (Point p in pc)
                {
                    savedPoints.Add(p);
                }
            }
        }

        /// <summary>
        /// Draws the completed rooms onto any canvas with the given pen; the open outline is not
        /// drawn.
        /// </summary>
        public void DrawCopyToCanvas(Canvas layer, Pen pen)
        {
            foreach (PointCollection pc in pointCollectionList)
            {
                DrawLinesOfPointCollection(layer, pc, pen);
            }
        }

        /// <summary>
        /// Looks up the vertices stored by the last SavePoints, not the current rooms.
        /// </summary>
        public Nullable<Point> IsNearToSavedPoint(Point point)
        {
            return fpToolbox.IsNearToPoints(savedPoints, point);
        }

        /// <summary>
        /// Builds a floor sized from DimensionX and DimensionY. Each completed room is placed
        /// relative to the shared Offset, so the leftmost and topmost vertex moves to the floor
        /// origin.
        /// </summary>
        public fpFloor CreateFloor()
        {
            Point offset = this.Offset;
            fpFloor floor = new fpFloor(Building, DimensionX, DimensionY);
            foreach (PointCollection p in pointCollectionList)
            {
                fpRoom room = new fpRoom(floor, p, offset, fpDisplay.Scale);
                floor.AppendRoom(room);
            }

            return floor;
        }

        /// <summary>
        /// Needs at least one completed room, since Enumerable.Last throws on an empty list.
        /// </summary>
        public fpRoom GetLastRoom(fpFloor floor, Point offset)
        {
            PointCollection last = pointCollectionList.Last();
            return new fpRoom(floor, last, offset, fpDisplay.Scale);
        }

        /// <summary>
        /// Builds a room from the newest outline, names it as new and appends it to the given
        /// floor. A null floor is replaced by a new 10 x 10 floor for the building.
        /// </summary>
        public fpRoom AppendLastRoomToFloor(fpFloor floor)
        {
            fpFloor f = floor;
            if (f == null)
            {
                f = new fpFloor(Building, 10, 10);
            } else
            {
                f.GetBounds();
            }
            

            // The display origin is used as the offset, so the room position below is measured
            // from that origin.
            fpRoom r1 = GetLastRoom(f, fpDisplay.Origin );
            if (r1 != null)
            {
                r1.Name = fpLanguage.new_room;
                // offX is p.X minus the first vertex X. So PosX = (p.X - Origin.X - offX) / Scale
                // comes down to (first vertex X - Origin.X) / Scale, and PosY works the same way.
                // Example: vertex X 250, origin X 50, scale 100 gives PosX 2.
                Point p = r1.calculatePoints(fpDisplay.Scale);
                double offX = p.X - r1.myPointCollection[0].X;
                double offY = p.Y - r1.myPointCollection[0].Y;

                r1.PosX = (p.X - fpDisplay.Origin.X - offX) / fpDisplay.Scale;
                r1.PosY = (p.Y - fpDisplay.Origin.Y - offY) / fpDisplay.Scale;

                f.AppendRoom(r1);
                return r1;
            }
            return null;
        }

        /// <summary>
        /// Serialises by building a fresh floor from the completed rooms each time it is called.
        /// </summary>
        public override string ToString()
        {
            return CreateFloor().ToXmlString();
        }
    }
}
