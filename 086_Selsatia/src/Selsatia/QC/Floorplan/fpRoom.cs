/*
 * Models one room of a floor plan as a chain of walls, each given a length and a turn angle
 * relative to the previous wall, and renders it onto a WPF Canvas. A room is built as a rectangle,
 * from a list of canvas points, or from XML. While reading XML, its walls, their sectors, window
 * blends and lights go into both the typed lists and the shared ComponentList, and WriteFloorPlan
 * writes the matching "room" element back. The stored position is scaled into a canvas origin
 * through the display scale and Offset. draw must run before hover or light placement, because it
 * builds the polygons those use. Clicks and component changes are passed on through the OnClick
 * event and the AssignableComponentChanged delegate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using floorplan.Resources;

namespace Selsatia.QC.Floorplan
{
    public class fpRoom : fpBase
    {
        #region private

        /// <summary>
        /// Main room shape that shows the wall outline and fill and receives mouse clicks; it is
        /// created once in draw and then reused.
        /// </summary>
        private Polygon myPolygon;
        /// <summary>
        /// Overlay that is hidden until the room is selected or hovered; it is wired to the same
        /// mouse handlers, so clicks still reach the room while it covers myPolygon.
        /// </summary>
        private Polygon myHighlightPolygon;
        private Polygon myMouseEventPolygon;
        private Polygon myLight;

        #endregion private

        #region public

        public fpFloor Floor
        {
            get;
            set;
        }

        /// <summary>
        /// Sectors of all walls, filled while reading XML; the same objects are also held in
        /// ComponentList.
        /// </summary>
        public List<fpSector> SectorList;
        public List<fpWall> WallList;
        public List<fpLight> LightList;

        #endregion public

        #region event

        public event Action<fpRoom> OnClick;
        public event Action<fpSector> OnClickSectorBefore;
        public event Action<fpSector> OnClickSector;
        public event Action<fpSector> OnClickSectorAfter;

        #endregion event

        public fpRoom(fpFloor floor)
        {
            InitRoom();
            Floor = floor;
        }

        /// <summary>
        /// Builds a rectangle from four walls with lengths dimY, dimX, dimY, dimX. As in the
        /// point-collection constructor, each angle is a turn from the previous wall, so the first
        /// starts at 0 and the next three each turn 90.
        /// </summary>
        public fpRoom(fpFloor floor, double dimX, double dimY)
        {
            InitRoom();
            Floor = floor;

            fpWall element;

            element = new fpWall(this, dimY, 0);
            // Every wall reports changes through this room's forwarder, so listeners on
            // AssignableComponentChanged hear about wall changes too.
            element.AssignableComponentChanged = OnAssignableComponentChanged;
            WallList.Add(element);
            ComponentList.Add(element);

            element = new fpWall(this, dimX, 90);
            element.AssignableComponentChanged = OnAssignableComponentChanged;
            WallList.Add(element);
            ComponentList.Add(element);

            element = new fpWall(this, dimY, 90);
            element.AssignableComponentChanged = OnAssignableComponentChanged;
            WallList.Add(element);
            ComponentList.Add(element);

            element = new fpWall(this, dimX, 90);
            element.AssignableComponentChanged = OnAssignableComponentChanged;
            WallList.Add(element);
            ComponentList.Add(element);
        }

        /// <summary>
        /// Builds a room from canvas points. The first point becomes the origin, and the stored
        /// position reverses the PosX/PosY setters: canvas coordinate minus offset, divided by
        /// scale.
        /// </summary>
        public fpRoom(fpFloor floor, PointCollection pointCollection, Point offset, double scale)
        {
            InitRoom();
            Floor = floor;

            // The fields are written directly, so the setters do not recompute origin from Offset
            // here.
            origin = pointCollection.ElementAt(0);
            posX = (pointCollection.ElementAt(0).X - offset.X) / scale;
            posY = (pointCollection.ElementAt(0).Y - offset.Y) / scale;

            // b holds the absolute angle of the previous line, so each wall receives only the turn
            // from it. Example: lines at 0, 90 and 180 degrees give wall angles 0, 90 and 90.
            double b = 0;
            fpWall element;
            foreach (Line line in pointCollection.GetLinesOfPointCollection())
            {
                // The line length is divided by the global fpDisplay.Scale to turn canvas length
                // into wall length.
                element = new fpWall(this, line.LengthOfLine() / fpDisplay.Scale, line.AngleOfLine() - b);
                b = line.AngleOfLine();
                element.AssignableComponentChanged = OnAssignableComponentChanged;

                WallList.Add(element);
                ComponentList.Add(element);
            }
        }

        /// <summary>
        /// Outlines the room's bounds on the shared display in deep pink.
        /// </summary>
        private void DrawBoudingBox()
        {
            Rect bounds = GetBounds();

            floorplan.DrawRectagle(fpDisplay.Display, bounds, Brushes.DeepPink);
        }

        /// <summary>
        /// Draws a lime line from the origin, extended by the origin's offset from the bounds'
        /// top-left corner. Example: origin (50,40) with bounds at (30,30) gives a line to (70,50).
        /// </summary>
        private void DrawOffsetVector() {
            Rect bounds = GetBounds();

            Line l = new Line();
            double dX = origin.X - bounds.X;
            double dY = origin.Y - bounds.Y;
            l.X1 = origin.X;
            l.Y1 = origin.Y;
            l.X2 = origin.X + dX;
            l.Y2 = origin.Y + dY;
            l.Stroke = Brushes.Lime;
            l.StrokeThickness = 2;
            fpDisplay.Display.Children.Add(l);
        }

        /// <summary>
        /// Returns p moved again by its distance from the bounds' top-left corner; Point is a value
        /// type, so the caller's point is unchanged. Example: p (50,40) with bounds at (30,30)
        /// gives (70,50).
        /// </summary>
        private Point ReCalculateOrigin(Point p) {
            Rect bounds = GetBounds();
            double dX = p.X - bounds.X;
            double dY = p.Y - bounds.Y;
            p.X += dX;
            p.Y += dY;
            return p;
        }

        /// <summary>
        /// Falls back to the localized room label when the room has no name.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(Name))
                return fpLanguage.room;
            return Name;
        }

        /// <summary>
        /// Every constructor calls this first, so the lists exist before walls are added; the
        /// position fields are reset without touching origin.
        /// </summary>
        private void InitRoom()
        {
            SectorList = new List<fpSector>(1);
            WallList = new List<fpWall>(1);
            LightList = new List<fpLight>(1);
            posX = 0;
            posY = 0;
        }

        #region properties

        private double posX;

        /// <summary>
        /// Setting PosX keeps the canvas origin in step, using the global scale and the current
        /// Offset. Example: PosX 2, Scale 50 and Offset.X 10 give origin.X 110.
        /// </summary>
        public double PosX
        {
            get
            {
                return posX;
            }
            set
            {
                posX = value;
                origin.X = posX * fpDisplay.Scale + Offset.X;
            }
        }

        private double posY;

        /// <summary>
        /// Same rule as PosX, on the Y axis.
        /// </summary>
        public double PosY
        {
            get
            {
                return posY;
            }
            set
            {
                posY = value;
                origin.Y = posY * fpDisplay.Scale + Offset.Y;
            }
        }

        private bool selected;

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                SetSelected(value);
            }
        }

        /// <summary>
        /// The flag is stored even before draw has created the highlight polygon. Once that polygon
        /// exists, its fill is reset to the active color and it is visible only while selected.
        /// </summary>
        private void SetSelected(bool value)
        {
            selected = value;
            if (myHighlightPolygon != null)
            {
                myHighlightPolygon.Fill = fpSettings.instance.ColorScheme.Room.Active;
                if (selected)
                {
                    myHighlightPolygon.Visibility = Visibility.Visible;
                }
                else
                {
                    myHighlightPolygon.Visibility = Visibility.Hidden;
                }
            }
        }

        #endregion

        #region delegates

        /// <summary>
        /// Called when a light is added or read, and, through OnAssignableComponentChanged, when a
        /// wall reports a change.
        /// </summary>
        public DelegateAssignableComponentChanged AssignableComponentChanged;

        #endregion

        /// <summary>
        /// Clears visual state only: the Active flags of sectors and window blends, and wall
        /// selection. The room's own selection and its lights are left as they are.
        /// </summary>
        public void ClearHighlight()
        {
            foreach (fpSector sector in SectorList)
            {
                sector.Active = false;
                if ((sector as fpWindow) != null)
                {
                    foreach (fpBlend blend in (sector as fpWindow).BlendList)
                    {
                        blend.Active = false;
                    }
                }
            }
            foreach (fpWall wall in WallList)
            {
                wall.Selected = false;
            }
        }

        #region Read and Write

        /// <summary>
        /// Reads one room element: its attributes first, then every nested wall and light element.
        /// </summary>
        public void ReadFloorPlan(XmlReader xml)
        {
            xml.MoveToContent();

            if (xml.HasAttributes)
            {
                ID = fpComponent.XmlReadInteger(xml, "id", 0);
                Name = xml.GetAttribute("name");
                // Goes through the properties, so origin is recomputed from the current Offset.
                PosX = fpComponent.XmlReadDouble(xml, "pos_x", 0);
                PosY = fpComponent.XmlReadDouble(xml, "pos_y", 0);
            }

            // Read descends into every nested node, so wall or light elements inside other
            // elements are picked up as well.
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "wall":
                                // ReadSubtree limits the wall to its own element; disposing it
                                // leaves the outer reader at that element's end, so the loop goes
                                // on with the next node.
                                using (XmlReader reader = xml.ReadSubtree())
                                {
                                    fpWall wall = new fpWall(this, reader, OnAssignableComponentChanged);
                                    WallList.Add(wall);
                                    ComponentList.Add(wall);

                                    // A wall's sectors, and the blends of window sectors, are
                                    // registered right after their wall. ComponentList therefore
                                    // holds each wall before its own sectors, and DrawElements
                                    // calculates the wall before drawing them.
                                    foreach (fpSector sector in wall.SectorList)
                                    {
                                        SectorList.Add(sector);
                                        ComponentList.Add(sector);
                                        if ((sector as fpWindow) != null)
                                        {
                                            foreach (fpBlend blend in (sector as fpWindow).BlendList)
                                            {
                                                ComponentList.Add(blend);
                                            }
                                        }
                                    }
                                }
                                break;

                            case "light":
                                using (XmlReader reader = xml.ReadSubtree())
                                {
                                    fpLight light = new fpLight(this, reader);
                                    LightList.Add(light);
                                    ComponentList.Add(light);
                                    // Lights notify directly; walls were given the forwarder
                                    // instead.
                                    if (AssignableComponentChanged != null)
                                        AssignableComponentChanged(light);
                                }
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// có gọi setup room xong mới được gọi hàm này
        /// </summary>
        public void AppendSectorClickAction(Action<fpComponent> onClickBefore, Action<fpComponent> onClick, Action<fpComponent> onClickAfter)
        {
            // Handlers are attached through each wall's own SectorList, so only sectors already
            // attached to walls get them. Null handlers are skipped, and calling this twice
            // subscribes the handlers twice.
            foreach (fpWall wall in WallList)
            {
                foreach (fpSector sector in wall.SectorList)
                {
                    if (onClickBefore != null)
                        sector.OnClickBefore += onClickBefore;
                    if (onClick != null)
                        sector.OnClick += onClick;
                    if (onClickAfter != null)
                        sector.OnClickAfter += onClickAfter;
                }
            }
        }

        /// <summary>
        /// Writes lights before walls; lights are found by type in ComponentList, not taken from
        /// LightList.
        /// </summary>
        public override void WriteFloorPlan(XmlWriter xml)
        {
            xml.WriteStartElement("room");
            xml.WriteAttributeString("name", Name);
            xml.WriteAttributeString("id", ID.ToString());

            // Invariant culture keeps a decimal point in any locale. The format keeps one to three
            // decimals, e.g. 3 becomes 3.0 and 1.23456 becomes 1.235.
            xml.WriteAttributeString("pos_x", PosX.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("pos_y", PosY.ToString("0.0##", CultureInfo.InvariantCulture));

            foreach (fpComponent element in this.ComponentList)
            {
                if ((element as fpLight) != null)
                {
                    (element as fpLight).WriteFloorPlan(xml);
                }
            }

            foreach (fpWall wall in WallList)
            {
                wall.WriteFloorPlan(xml);
            }

            xml.WriteEndElement();
        }

        #endregion Read and Write

        /// <summary>
        /// Calls Clear on each sector, wall and light, but only SectorList is emptied; WallList,
        /// LightList and ComponentList keep their entries.
        /// </summary>
        public void Clear()
        {
            foreach (fpSector sector in SectorList)
            {
                sector.Clear();
            }
            SectorList.Clear();

            foreach (fpWall wall in WallList)
            {
                wall.Clear();
            }

            foreach (fpLight light in LightList)
            {
                light.Clear();
            }
        }

        /// <summary>
        /// Only empties the point collection; the argument is not read.
        /// </summary>
        public void scale(double s)
        {
            myPointCollection.Clear();
        }

        /// <summary>
        /// Sets Offset and origin the same way draw does, without touching the canvas. Example:
        /// posX 2, posY 1, scale 50 and offset (10,20) give origin (110,70).
        /// </summary>
        public void PreCalculate(Point offset, double scale)
        {
            Offset = offset;
            setOrigin(posX * scale + offset.X, posY * scale + offset.Y);
        }

        /// <summary>
        /// Pre calculating all elements of a room for correct rendering.
        /// The Pre calculating process must be done in one step, because all
        /// elements are relative derived on other elements. (side effect)
        /// </summary>
        public void draw(Canvas display, Point offset, double scale, bool withAllElements = true)
        {
            this.myDisplay = display;
            Offset = offset;
            setOrigin(posX * scale + offset.X, posY * scale + offset.Y);

            // Rebuilds myPointCollection for this scale; both polygons below display that
            // collection.
            calculatePoints(scale);

            // Handlers are attached only on creation, so repeated draws do not stack mouse
            // handlers.
            if (myPolygon == null)
            {
                myPolygon = new Polygon();
                myPolygon.MouseLeftButtonDown += new MouseButtonEventHandler(onMouseDown);
                myPolygon.MouseLeftButtonUp += new MouseButtonEventHandler(onMouseUp);
            }

            // With a background image the room is transparent so the image shows through; a
            // transparent brush still takes clicks, unlike a null fill.
            if (Floor.ShowWithBackgroudImage)
            {
                myPolygon.Stroke = Brushes.Transparent;
                myPolygon.Fill = Brushes.Transparent;
                myPolygon.StrokeThickness = fpSettings.instance.ThicknessWall;
            }
            else
            {
                myPolygon.Stroke = fpSettings.instance.ColorScheme.Wall.InActive;
                myPolygon.Fill = fpSettings.instance.ColorScheme.Room.InActive;
                myPolygon.StrokeThickness = fpSettings.instance.ThicknessWall;
            }
            myPolygon.Points = myPointCollection;
            // Assign mode overrides the fill: rooms with a positive ID show as assigned, and rooms
            // with ID 0 or below as unassigned.
            if (fpSettings.RoomAssignMode)
            {
                if (ID > 0)
                {
                    myPolygon.Fill = fpSettings.instance.ColorScheme.Room.Assigned;
                }
                else
                {
                    myPolygon.Fill = fpSettings.instance.ColorScheme.Room.UnAssigned;
                }
            }

            // The overlay holds the same PointCollection instance as myPolygon, so corner edits
            // move both shapes.
            if (myHighlightPolygon == null)
            {
                myHighlightPolygon = new Polygon();
                myHighlightPolygon.Fill = fpSettings.instance.ColorScheme.Room.Active;
                myHighlightPolygon.StrokeThickness = 0;
                myHighlightPolygon.Stroke = fpSettings.instance.ColorScheme.Wall.Active;
                myHighlightPolygon.Points = myPointCollection;
                myHighlightPolygon.Visibility = Visibility.Hidden;
                myHighlightPolygon.MouseLeftButtonDown += new MouseButtonEventHandler(onMouseDown);
                myHighlightPolygon.MouseLeftButtonUp += new MouseButtonEventHandler(onMouseUp);
            }

            // A WPF element can have only one parent, so the polygon is removed from any previous
            // Canvas before being added here; if it is already on this display it stays where it
            // is.
            if (!display.Children.Contains(myPolygon))
            {
                if (myPolygon.Parent != null && (myPolygon.Parent as Canvas).Children.Contains(myPolygon))
                {
                    (myPolygon.Parent as Canvas).Children.Remove(myPolygon);
                }
                display.Children.Add(myPolygon);
            }

            if (!display.Children.Contains(myHighlightPolygon))
            {
                if (myHighlightPolygon.Parent != null && (myHighlightPolygon.Parent as Canvas).Children.Contains(myHighlightPolygon))
                {
                    (myHighlightPolygon.Parent as Canvas).Children.Remove(myHighlightPolygon);
                }
                display.Children.Add(myHighlightPolygon);
            }

            // Wall lines are always removed and re-added, which places them after the polygons in
            // Children and so on top of them. The transparent 3-wide stroke gives a clickable band
            // along each wall, and wall selection is reset on every draw.
            foreach (fpWall wall in WallList)
            {
                if (wall.Line.Parent != null && (wall.Line.Parent as Canvas).Children.Contains(wall.Line))
                {
                    (wall.Line.Parent as Canvas).Children.Remove(wall.Line);
                }
                if (display.Children.Contains(wall.Line))
                {
                    display.Children.Remove(wall.Line);
                }
                display.Children.Add(wall.Line);
                wall.Line.StrokeThickness = 3;
                wall.Line.Stroke = Brushes.Transparent;
                wall.Selected = false;
            }

            // With withAllElements false, only the room and the wall lines are placed; walls are
            // not recalculated, and sectors and lights are not drawn.
            if (withAllElements)
            {
                DrawElements(display, scale);
            }
        }

        /// <summary>
        /// Redraws with the shared display, origin and scale of fpDisplay.
        /// </summary>
        public void Draw()
        {
            draw(fpDisplay.Display, fpDisplay.Origin, fpDisplay.Scale);
        }

        /// <summary>
        /// Needs draw to have created the highlight polygon; a selected room stays highlighted
        /// whatever the hover state.
        /// </summary>
        public void Hover(bool active)
        {
            if (!Selected)
            {
                if (active)
                {
                    myHighlightPolygon.Visibility = Visibility.Visible;
                }
                else
                {
                    myHighlightPolygon.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Walks ComponentList in insertion order, calculating walls and drawing sectors. Blends
        /// and lights are skipped in this loop, and lights are drawn afterwards by DrawLights.
        /// </summary>
        public void DrawElements(Canvas display, double scale)
        {
            foreach (fpComponent component in this.ComponentList)
            {
                if (component as fpWall != null)
                {
                    (component as fpWall).calculate(scale);
                }
                else if ((component as fpSector) != null)
                {
                    (component as fpSector).Draw(display, scale);
                } 
            }

            DrawLights();
        }

        public void DrawLights()
        {
            foreach (fpLight light in LightList)
            {
                light.Calculate();
                light.Draw();
            }
        }

        /// <summary>
        /// Converts each light position in place to canvas coordinates: the room origin (PosX, PosY
        /// scaled, plus offset) plus the light's own position scaled. Dynamic lights ignore their
        /// position and sit 5 units right of and below the room origin. Example: PosX 2, scale 50,
        /// offset.X 10 and PositionX 1 give 160. The result overwrites PositionX/Y, so a second
        /// call adds the origin again.
        /// </summary>
        public void calculateLights(Point offset, double scale)
        {
            foreach (fpLight light in LightList)
            {
                Vector v = new Vector(PosX * scale + offset.X, PosY * scale + offset.Y);
                double x = 5;
                double y = 5;
                if (light.Type != LightType.Dynamic)
                {
                    x = light.PositionX * scale;
                    y = light.PositionY * scale;
                }
                v = Vector.Add(v, new Vector(x, y));
                light.PositionX = v.X;
                light.PositionY = v.Y;
            }
        }

        /// <summary>
        /// Repaints every wall line from its Selected flag, in the selected color or transparent;
        /// the parameters are not read.
        /// </summary>
        internal void DrawWall(fpWall wall, bool selected)
        {
            foreach (fpWall w in WallList)
            {
                if (w.Selected)
                {
                    w.Line.Stroke = fpSettings.instance.ColorScheme.Wall.Selected;
                    continue;
                }
                w.Line.Stroke = Brushes.Transparent;
            }
        }

        /// <summary>
        /// Repaints like DrawWall, then gives the passed wall the hover color when selected is
        /// true, even if that wall is itself selected.
        /// </summary>
        internal void DrawPreSelect(fpWall wall, bool selected)
        {
            foreach (fpWall w in WallList)
            {
                if (w.Selected)
                {
                    w.Line.Stroke = fpSettings.instance.ColorScheme.Wall.Selected;
                    continue;
                }
                w.Line.Stroke = Brushes.Transparent;
            }
            if (selected)
            {
                wall.Line.Stroke = fpSettings.instance.ColorScheme.Wall.Hover;
            }
        }

        /// <summary>
        /// Deselects everything except selectedElement, compared by reference. Walls are in both
        /// WallList and ComponentList, so each wall is visited twice.
        /// </summary>
        public void UnSelectAll(fpBase selectedElement)
        {
            foreach (fpWall wall in WallList)
            {
                if (selectedElement != wall)
                {
                    wall.Selected = false;
                }
            }
            foreach (fpComponent component in ComponentList)
            {
                if (selectedElement != component)
                {
                    component.Selected = false;
                }
            }
        }

        public void DeactivateAll()
        {
            foreach (fpComponent component in ComponentList)
            {
                component.Active = false;
            }
        }
        /// <summary>
        /// Deactivates only the components whose ElementType equals type.
        /// </summary>
        public void DeactivateAll(ElementType type)
        {
            foreach (fpComponent component in ComponentList)
            {
                if (component.ElementType == type)
                {
                    component.Active = false;
                }
            }
        }

        /// <summary>
        /// Returns the polygon corner nearest to point if it lies strictly within 10 canvas units,
        /// else null; on a tie the first corner is kept. Example: for point (100,100), a corner at
        /// (106,108) is exactly 10 away and is rejected, while one at (103,104) is 5 away and is
        /// returned.
        /// </summary>
        public Point? IsNearToCorner(Point point)
        {
            double c = double.MaxValue;
            Point? pointOfPolygon = null;
            foreach (Point pp in myPointCollection)
            {
                double p1 = pp.X - point.X;
                double p2 = pp.Y - point.Y;
                double res = Math.Sqrt((p1 * p1) + (p2 * p2));
                if (res < 10 && res < c)
                {
                    pointOfPolygon = pp;
                    c = res;
                }
            }
            return pointOfPolygon;
        }

        /// <summary>
        /// Matches by exact coordinate equality, so oldPoint should come from IsNearToCorner; every
        /// matching entry is replaced, including repeats of the same corner.
        /// </summary>
        public void ChangePositionOfCorner(Point oldPoint, Point newPoint)
        {
            for (int i = 0; i < myPointCollection.Count; i++)
            {
                if (myPointCollection[i].X == oldPoint.X)
                {
                    if (myPointCollection[i].Y == oldPoint.Y)
                    {
                        myPointCollection[i] = newPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Lazily yields one line per pair of consecutive points, so n points give n-1 lines. No
        /// closing line from the last point back to the first is added, and a single point yields
        /// nothing.
        /// </summary>
        public IEnumerable<Line> GetLines()
        {
            using (IEnumerator<Point> iter = myPointCollection.GetEnumerator())
            {
                iter.MoveNext();
                while (true)
                {
                    Point prev = iter.Current;
                    if (!iter.MoveNext()) break;

                    Line l = new Line();
                    l.X1 = prev.X;
                    l.Y1 = prev.Y;
                    l.X2 = iter.Current.X;
                    l.Y2 = iter.Current.Y;

                    yield return l;
                }
            }
        }

        #region light editing

        /// <summary>
        /// pos_x and pos_y go to the fpLight constructor, but the position is then overwritten from
        /// the room polygon, which draw must already have created. The centre offset minus the
        /// light size is divided by twice the scale.
        /// </summary>
        public fpLight AppendLight(double pos_x, double pos_y, int tag = 0)
        {
            fpLight light = new fpLight(this, pos_x, pos_y);
            Point center = GetCenterOfPolygon(myPolygon);
            light.PositionX = (center.X - fpSettings.instance.LightDimension) / (2 * fpDisplay.Scale);
            light.PositionY = (center.Y - fpSettings.instance.LightDimension) / (2 * fpDisplay.Scale);
            light.Tag = tag;
            LightList.Add(light);
            ComponentList.Add(light);
            if (AssignableComponentChanged != null)
                AssignableComponentChanged(light);
            return light;
        }

        /// <summary>
        /// Centers a dimX by dimY rectangle inside the room bounds. Example: bounds (0,0,200,100)
        /// with a 20 by 10 area give (90,45,20,10).
        /// </summary>
        public Rect GetCenterAreas(double dimX, double dimY)
        {
            Rect bounds = GetBounds();
            bounds.X += (bounds.Width - dimX) / 2;
            bounds.Y += (bounds.Height - dimY) / 2;
            bounds.Width = dimX;
            bounds.Height = dimY;
            return bounds;
        }

        /// <summary>
        /// Returns an average offset from the first point, not an absolute position. For each axis
        /// it averages the distances of the points lying further right (or down), compared after
        /// truncation to int. Example: the rectangle (0,0),(100,0),(100,50),(0,50) gives (100,50).
        /// </summary>
        private Point GetCenterOfPolygon(Polygon polygon)
        {
            double x = 0, y = 0;
            int x_count = 0, y_count = 0;

            for (int i = 1; i < polygon.Points.Count; i++)
            {
                if ((int)polygon.Points[i].X - (int)polygon.Points[0].X > 0)
                {
                    x += (polygon.Points[i].X - polygon.Points[0].X);
                    x_count++;
                }
                if ((int)polygon.Points[i].Y - (int)polygon.Points[0].Y > 0)
                {
                    y += (polygon.Points[i].Y - polygon.Points[0].Y);
                    y_count++;
                }
            }
            // because the X origin is the left corner
            if (x_count == 0)
            {
                // If no point lies to the right, the distances to the left are summed with a
                // negative count, so the average comes out negative. Example: starting at (100,0)
                // with the other points at x 0 gives -100.
                for (int i = 1; i < polygon.Points.Count; i++)
                {
                    if ((int)polygon.Points[0].X - (int)polygon.Points[i].X > 0)
                    {
                        x += (polygon.Points[0].X - polygon.Points[i].X);
                        x_count--;
                    }
                }
            }
            if (y_count == 0)
            {
                for (int i = 1; i < polygon.Points.Count; i++)
                {
                    if ((int)polygon.Points[0].Y - (int)polygon.Points[i].Y > 0)
                    {
                        y += (polygon.Points[0].Y - polygon.Points[i].Y);
                        y_count--;
                    }
                }
            }
            // If no point differs from the first on an axis after truncation, both sum and count
            // stay zero, and the division gives NaN.
            return new Point(x / x_count, y / y_count);
        }

        #endregion

        #region Mouse event handling

        private void onMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Raises OnClick when the mouse button is released, and only while fpBuilding.Sensitivity
        /// is set; both room polygons route here.
        /// </summary>
        private void onMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (fpBuilding.Sensitivity)
            {
                if (OnClick != null)
                {
                    OnClick(this);
                }
            }
        }

        #endregion

        /// <summary>
        /// The delegate is read at call time, so walls created before a handler was assigned still
        /// reach it.
        /// </summary>
        private void OnAssignableComponentChanged(object sender)
        {
            if (AssignableComponentChanged != null)
                AssignableComponentChanged(sender);
        }

        private void EditWalls()
        {
            foreach (fpComponent component in ComponentList)
            {
            }
        }

        /// <summary>
        /// Identifies this component as a room.
        /// </summary>
        protected override ElementType GetElementTye()
        {
            return ElementType.Room;
        }
    }
}
