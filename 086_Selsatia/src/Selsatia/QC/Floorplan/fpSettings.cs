/*
 * Holds the drawing colours and small geometry helpers for the floor plan. fpSettings reads a
 * settings XML file: named colour definitions go into DefinedColors, and the sections for the
 * viewer, the editor and their white variants each fill a ColorScheme, which holds one
 * ElementColors per kind of plan element. ElementColors resolves each attribute first against the
 * DefinedColors of fpSettings.instance, and otherwise as hex text through floorplan.String2Color.
 * The static floorplan helpers compute distances, angles and segments and add shapes to a Canvas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml;

namespace Selsatia.QC.Floorplan
{
    public class floorplan
    {
        #region LINE

        /// <summary>
        /// Yields one Line per pair of consecutive points, so three points give two segments and
        /// the outline is not closed. A collection with fewer than two points yields nothing, and
        /// for larger ones the loop ends when the enumerator runs out.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<System.Windows.Shapes.Line> GetLinesOfPointCollection(System.Windows.Media.PointCollection pc)
        {
            using (System.Collections.Generic.IEnumerator<System.Windows.Point> iter = pc.GetEnumerator())
            {
                iter.MoveNext();

                while (pc.Count >= 2)
                {
                    var basePoint = iter.Current;
                    if (!iter.MoveNext())
                        yield break;
                    yield return new System.Windows.Shapes.Line
                    { X1 = basePoint.X, Y1 = basePoint.Y, X2 = iter.Current.X, Y2 = iter.Current.Y };
                }
            }
        }

        public static double DistanceBetweenPoints(System.Windows.Point p1, System.Windows.Point p2)
        {
            double xDist = (p1.X - p2.X);
            double yDist = (p1.Y - p2.Y);
            return Math.Sqrt(xDist * xDist + yDist * yDist);
        }

        public static double LengthOfLine(System.Windows.Shapes.Line line)
        {
            double xDist = (line.X1 - line.X2);
            double yDist = (line.Y1 - line.Y2);
            return Math.Sqrt(xDist * xDist + yDist * yDist);
        }

        /// <summary>
        /// Treats both points as vectors from the origin and returns the signed angle in degrees
        /// between those vectors, not the direction from p1 to p2. For example, (1,0) and (0,1)
        /// give 90.
        /// </summary>
        public static double AngleBetweenPoints(System.Windows.Point p1, System.Windows.Point p2)
        {
            System.Windows.Vector v1 = new System.Windows.Vector(p1.X, p1.Y);
            System.Windows.Vector v2 = new System.Windows.Vector(p2.X, p2.Y);
            return System.Windows.Vector.AngleBetween(v1, v2);

        }

        /// <summary>
        /// Atan2 receives the x difference first, so the angle is measured from the +Y axis toward
        /// +X. A line from (0,0) to (0,5) gives 0, and one from (0,0) to (5,0) gives 90.
        /// </summary>
        public static double AngleOfLine(System.Windows.Shapes.Line line)
        {
            double xDist = (line.X2 - line.X1);
            double yDist = (line.Y2 - line.Y1);
            return ConvertRadiansToDegrees(Math.Atan2(xDist, yDist));
        }

        public static double ConvertDegreesToRadians(double degrees)
        {
            return (Math.PI / 180) * degrees;
        }

        public static double ConvertRadiansToDegrees(double radians)
        {
            // A negative result is shifted up by 360, so -90 comes back as 270.
            var result = radians * 180 / Math.PI;
            if (result < 0)
                result = 360 + result;
            if (result >= 360)
                result = result - 360;
            return result;
        }

        /// <summary>
        /// Returns the collection point nearest to point if it lies within 10 units, otherwise
        /// null. The comparison is strict, so on equal distances the earlier point wins.
        /// </summary>
        public static System.Windows.Point? IsNearToPoints(System.Windows.Media.PointCollection collection, System.Windows.Point point)
        {
            System.Windows.Point? result = null;

            var min = double.MaxValue;
            foreach (var ep in collection)
            {
                double xDist = (ep.X - point.X);
                double yDist = (ep.Y - point.Y);
                double dist = Math.Sqrt(xDist * xDist + yDist * yDist);

                if (dist < 10 && dist < min)
                {
                    result = ep;
                    min = dist;
                }
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Adds a new unfilled outline, 1 unit thick, at the rect's position and size. Every call
        /// adds another shape, so callers keep the returned Rectangle to reuse or remove it.
        /// </summary>
        public static System.Windows.Shapes.Rectangle DrawRectagle(System.Windows.Controls.Canvas canvas, System.Windows.Rect rect, System.Windows.Media.Brush brush)
        {
            System.Windows.Shapes.Rectangle rw = new System.Windows.Shapes.Rectangle();
            rw.SetValue(System.Windows.Controls.Canvas.LeftProperty, rect.X);
            rw.SetValue(System.Windows.Controls.Canvas.TopProperty, rect.Y);
            rw.Width = rect.Width;
            rw.Height = rect.Height;
            rw.Stroke = brush;
            rw.StrokeThickness = 1;
            rw.Visibility = System.Windows.Visibility.Visible;
            canvas.Children.Add(rw);
            return rw;
        }

        /// <summary>
        /// Restyles an existing Rectangle and adds it only if the canvas does not already hold it,
        /// so repeated calls never duplicate it.
        /// </summary>
        public static System.Windows.Shapes.Rectangle DrawRectagle(System.Windows.Controls.Canvas canvas, System.Windows.Shapes.Rectangle rect, System.Windows.Media.Brush brush)
        {
            rect.Stroke = brush;
            rect.StrokeThickness = 1;
            rect.Visibility = System.Windows.Visibility.Visible;
            if (!canvas.Children.Contains(rect))
                canvas.Children.Add(rect);
            return rect;
        }

        /// <summary>
        /// Draws a filled 8x8 dot centred on p by moving its top-left corner back by 4. It always
        /// draws into fpDisplay.Display, never into a caller's canvas.
        /// </summary>
        public static void DrawMarker(System.Windows.Point p, System.Windows.Media.Brush brush)
        {
            System.Windows.Shapes.Ellipse e = new System.Windows.Shapes.Ellipse();
            e.Width = 8;
            e.Height = 8;
            e.Stroke = brush;
            e.Fill = brush;
            e.SetValue(System.Windows.Controls.Canvas.LeftProperty, p.X - 4);
            e.SetValue(System.Windows.Controls.Canvas.TopProperty, p.Y - 4);
            fpDisplay.Display.Children.Add(e);
        }

        /// <summary>
        /// Reads hex pairs from the end of the string, and FromArgb takes alpha first, so the
        /// variables r, g, b and a end up as alpha, red, green and blue. An 8-digit value is
        /// therefore read as AARRGGBB. With 6 digits the alpha stays 255, so "00FF00" is opaque
        /// green. Characters before the last eight are ignored, a non-hex pair makes Byte.Parse
        /// throw, and null gives opaque red.
        /// </summary>
        public static System.Windows.Media.Color String2Color(string _data)
        {
            if (_data != null)
            {
                var length = _data.Length;

                byte r = 255;
                byte g = 0;
                byte b = 0;
                byte a = 0;
                if (length >= 2)
                    a = System.Byte.Parse(_data.Substring(length - 2, 2), System.Globalization.NumberStyles.HexNumber);
                if (length >= 4)
                    b = System.Byte.Parse(_data.Substring(length - 4, 2), System.Globalization.NumberStyles.HexNumber);
                if (length >= 6)
                    g = System.Byte.Parse(_data.Substring(length - 6, 2), System.Globalization.NumberStyles.HexNumber);
                if (length >= 8)
                    r = System.Byte.Parse(_data.Substring(length - 8, 2), System.Globalization.NumberStyles.HexNumber);

                return System.Windows.Media.Color.FromArgb(r, g, b, a);
            }
            else
                return System.Windows.Media.Color.FromRgb(255, 0, 0);
        }

    }

    /// <summary>
    /// Brushes for one kind of element, one per display state. Built-in defaults apply until the
    /// settings file overrides them attribute by attribute.
    /// </summary>
    public class ElementColors
    {
        private Brush active;
        /// <summary>
        /// While fpSettings.AssignMode is on, reading Active yields Assigned instead. The stored
        /// brush is kept and comes back once the mode is switched off.
        /// </summary>
        public Brush Active
        {
            get
            {
                if (fpSettings.AssignMode)
                    return Assigned;
                else
                    return active;
            }
            set
            {
                active = value;
            }
        }
        public Brush InActive { get; set; }
        public Brush Selected { get; set; }
        public Brush Assigned { get; set; }
        public Brush UnAssigned { get; set; }
        public Brush Hover { get; set; }

        /// <summary>
        /// These brushes stay in use for any state that the settings file does not name, or when
        /// the file is missing.
        /// </summary>
        public ElementColors()
        {
            Active = System.Windows.Media.Brushes.Red;
            InActive = System.Windows.Media.Brushes.Gray;
            Selected = System.Windows.Media.Brushes.Green;
            Assigned = System.Windows.Media.Brushes.LightBlue;
            UnAssigned = System.Windows.Media.Brushes.DarkBlue;
            Hover = System.Windows.Media.Brushes.Lime;

        }

        /// <summary>
        /// A name from a define element wins over hex parsing, and the match is case-sensitive
        /// because DefinedColors uses the default comparer. It reads fpSettings.instance, so the
        /// definitions must already be loaded there.
        /// </summary>
        private Brush ParseBrush(string brush)
        {
            if (fpSettings.instance.DefinedColors.ContainsKey(brush))
                return fpSettings.instance.DefinedColors[brush];
            else
                return new System.Windows.Media.SolidColorBrush(floorplan.String2Color(brush));
        }

        /// <summary>
        /// Reads only the attributes of the current element and does not move the reader, so the
        /// caller's loop stays in place. Attributes that are absent keep their earlier brush.
        /// </summary>
        public void ReadSettings(XmlReader xml)
        {
            if (xml.HasAttributes)
            {
                string att = xml.GetAttribute("active");
                if (att != null)
                    Active = ParseBrush(att);
                att = xml.GetAttribute("inactive");
                if (att != null)
                    InActive = ParseBrush(att);
                att = xml.GetAttribute("selected");
                if (att != null)
                    Selected = ParseBrush(att);
                att = xml.GetAttribute("assigned");
                if (att != null)
                    Assigned = ParseBrush(att);
                att = xml.GetAttribute("unassigned");
                if (att != null)
                    UnAssigned = ParseBrush(att);
                att = xml.GetAttribute("hover");
                if (att != null)
                    Hover = ParseBrush(att);
            }

        }


    }

    public class ColorScheme
    {
        public ElementColors Room { get; set; }
        public ElementColors Component { get; set; }
        public ElementColors Wall { get; set; }
        public ElementColors Sector { get; set; }
        public ElementColors Window { get; set; }
        public ElementColors Blinds { get; set; }
        public ElementColors Door { get; set; }
        public ElementColors Light { get; set; }

        public ColorScheme()
        {

            Room = new ElementColors();
            Component = new ElementColors();
            Wall = new ElementColors();
            Sector = new ElementColors();
            Window = new ElementColors();
            Blinds = new ElementColors();
            Door = new ElementColors();
            Light = new ElementColors();
        }

        /// <summary>
        /// Expects a reader scoped to one section, as ReadSubtree gives it in LoadSettings, and
        /// reads to its end. Matching names are found at any depth and unknown ones are skipped. A
        /// repeated name applies its attributes on top of the earlier ones.
        /// </summary>
        public void ReadSettings(XmlReader xml)
        {
            xml.MoveToContent();
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "room":
                                Room.ReadSettings(xml);
                                break;
                            case "component":
                                Component.ReadSettings(xml);
                                break;
                            case "wall":
                                Wall.ReadSettings(xml);
                                break;
                            case "sector":
                                Sector.ReadSettings(xml);
                                break;
                            case "window":
                                Window.ReadSettings(xml);
                                break;
                            // In the settings file, the element for blinds is named "blend".
                            case "blend":
                                Blinds.ReadSettings(xml);
                                break;
                            case "door":
                                Door.ReadSettings(xml);
                                break;
                            case "light":
                                Light.ReadSettings(xml);
                                break;

                        }
                        break;
                }
            }
        }
    }

    public class fpSettings
    {
        #region global variables
        /// <summary>
        /// Process-wide mode flags that other classes read directly; ElementColors.Active, for
        /// example, checks AssignMode on every read.
        /// </summary>
        public static bool FloorPlanEditorMode = false;
        public static bool EditMode = false;
        public static bool AssignMode = false;
        public static bool RoomAssignMode = false;
        #endregion

        #region singleton-class
        /// <summary>
        /// There are two separate shared objects. instance is built once when the type loads, and
        /// ElementColors consults it. _item is created on first use and dropped by Clear. Clear
        /// never touches instance, so its loaded colours survive.
        /// </summary>
        private static fpSettings myItem = null;
        public static readonly fpSettings instance = new fpSettings();
        internal static fpSettings _item
        {
            get
            {
                if (myItem == null)
                {
                    myItem = new fpSettings();
                }
                return fpSettings.myItem;
            }
        }

        public static void Clear()
        {
            fpSettings.myItem = null;
        }
        #endregion

        public ColorScheme QuadClientColors;
        public ColorScheme EditorColors;
        public ColorScheme QuadClientColors_White;
        public ColorScheme EditorColors_White;
        /// <summary>
        /// The scheme used for drawing, which starts as EditorColors. It refers to one of the four
        /// scheme objects itself, so changes that later loads make to that scheme show through.
        /// </summary>
        public ColorScheme ColorScheme { get; set; }
        /// <summary>
        /// Named brushes taken from define elements. ElementColors looks names up here before
        /// trying to parse hex text.
        /// </summary>
        public Dictionary<string, Brush> DefinedColors;

        /// <summary>
        /// Fixed brushes for the room creator, held statically and never read from the settings
        /// file.
        /// </summary>
        public static System.Windows.Media.Brush Brush_RoomCreator_Edit = System.Windows.Media.Brushes.Blue;
        public static System.Windows.Media.Brush Brush_RoomCreator_Wall = System.Windows.Media.Brushes.Red;
        public static System.Windows.Media.Brush Brush_RoomCreator_Clip = System.Windows.Media.Brushes.Blue;
        public static System.Windows.Media.Brush Brush_RoomCreator_Room = System.Windows.Media.Brushes.Green;
        public const double WALL_THICKNESS = 3;

        private double thicknessWall;
        private double thicknessWindowOuter;
        private double thicknessWindowInner;
        private double lightDimension;

        public fpSettings()
        {
            QuadClientColors = new ColorScheme();
            QuadClientColors_White = new ColorScheme();
            EditorColors = new ColorScheme();
            EditorColors_White = new ColorScheme();
            DefinedColors = new Dictionary<string, Brush>();
            // ThicknessWall goes through its setter, so the window thicknesses are derived here
            // too: 11 for the outer and 11 / 8 = 1.375 for the inner.
            ColorScheme = EditorColors;
            ThicknessWall = 11;
            lightDimension = 10;
        }

        /// <summary>
        /// A missing file is not an error, and every scheme keeps its defaults. Elements are
        /// handled in document order, so a define must come before any section that uses its name.
        /// Calling this again overrides brushes and adds definitions without clearing earlier ones.
        /// </summary>
        public void LoadSettings(string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                using (XmlReader xml = XmlReader.Create(fileName))
                {
                    xml.MoveToContent();
                    while (xml.Read())
                    {
                        switch (xml.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (xml.Name)
                                {
                                    case "define":
                                        {
                                            var name = xml.GetAttribute("name");
                                            var brushAttribute = xml.GetAttribute("color");
                                            // A define without a color is skipped. A define
                                            // without a name makes the dictionary throw
                                            // ArgumentNullException, and a repeated name keeps its
                                            // first colour.
                                            if (brushAttribute != null)
                                            {
                                                var brush = new System.Windows.Media.SolidColorBrush(floorplan.String2Color(brushAttribute));
                                                if (!DefinedColors.ContainsKey(name))
                                                    DefinedColors.Add(name, brush);
                                            }
                                            break;
                                        }
                                    case "quadclient":
                                        {
                                            // ReadSubtree limits the scheme reader to this
                                            // section. Disposing it leaves the outer reader on the
                                            // section's end tag, so the loop resumes after the
                                            // section instead of re-reading its children.
                                            using (XmlReader subtree = xml.ReadSubtree())
                                            {
                                                QuadClientColors.ReadSettings(subtree);

                                            }
                                            break;
                                        }
                                    case "w.quadclient":
                                        {
                                            using (XmlReader subtree = xml.ReadSubtree())
                                            {
                                                QuadClientColors_White.ReadSettings(subtree);
                                            }
                                            break;
                                        }
                                    case "editor":
                                        {
                                            using (XmlReader subtree = xml.ReadSubtree())
                                            {
                                                EditorColors.ReadSettings(subtree);

                                            }
                                            break;
                                        }
                                    case "w.editor":
                                        {
                                            using (XmlReader subtree = xml.ReadSubtree())
                                            {
                                                EditorColors_White.ReadSettings(subtree);

                                            }
                                            break;
                                        }
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes go through SetThicknessWall so that the stored window thicknesses stay derived
        /// from the wall thickness.
        /// </summary>
        public double ThicknessWall
        {
            get { return thicknessWall; }
            set { SetThicknessWall(value); }
        }

        public double ThicknessWindowOuter
        {
            get { return this.thicknessWall; }
        }

        public double ThicknessWindowInner
        {
            get { return this.thicknessWindowInner; }
        }

        public double LightDimension
        {
            get { return this.lightDimension; }
        }

        private void SetThicknessWall(double value)
        {
            thicknessWall = value;
            thicknessWindowOuter = value;
            // The inner window line is one eighth of the wall thickness, e.g. 1.375 for the
            // default of 11.
            thicknessWindowInner = value / 8;
        }

    }
}
