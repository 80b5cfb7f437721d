/*
 * Represents one wall of a room, with a length, an angle and the sectors (windows, doors, roof
 * windows and plain sectors) placed along it. A wall comes either from a length and angle or from
 * an XML "wall" element with nested sector elements, and it is written back in the same form.
 * Calculate places each sector at its Pos along the wall in display units. The Append methods and
 * DeleteElement keep the wall's SectorList in step with the room's SectorList and ComponentList,
 * and report assignable items through AssignableComponentChanged.
 */
using floorplan.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Xml;

namespace Selsatia.QC.Floorplan
{
    public class fpWall : fpComponent
    {
        private Line line;

        public bool AllowOutside { get; set; }

        /// <summary>
        /// Sectors in the order they were read or appended; this order is also the XML write order.
        /// </summary>
        public List<fpSector> SectorList;

        /// <summary>
        /// Callback raised for windows, roof windows and doors as they are read or appended, and
        /// for door, window, blinds or light elements on deletion.
        /// </summary>
        public DelegateAssignableComponentChanged AssignableComponentChanged;

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;

        public Line Line
        {
            get { return this.line; }
            set { this.line = value; }
        }

        /// <summary>
        /// The room may be null, as in the pending wall from the room creator. In that case no
        /// selection handler is attached.
        /// </summary>
        public fpWall(fpRoom room, double len, double angle) : base(len, angle)
        {
            Room = room;

            SectorList = new List<fpSector>();

            this.line = CreateLine();

            Length = len;
            Angle = angle;
            AngleRelative = angle;

            if (this.Room != null)
            {
                this.OnSelectComponent += this.Room.Floor.Building.GetOnSelectComponent();
            }
        }

        /// <summary>
        /// Reads the wall's attributes, then consumes every remaining node of the reader, adding
        /// each window, roofwindow, door or sector element as a sector of this wall.
        /// </summary>
        public fpWall(fpRoom room, XmlReader xml, DelegateAssignableComponentChanged onAssignableComponentChanged) : base(0, 0)
        {
            Room = room;
            AssignableComponentChanged = onAssignableComponentChanged;

            SectorList = new List<fpSector>();
            this.line = CreateLine();

            // Moves to the wall element so its attributes can be read.
            xml.MoveToContent();

            if (xml.HasAttributes)
            {
                Name = xml.GetAttribute("name");
                Length = XmlReadDouble(xml, "length", 0);
                Angle = XmlReadDouble(xml, "angle", 0);
                // The written "angle" is AngleRelative, so on reading it seeds both Angle and
                // AngleRelative.
                AngleRelative = Angle;
                AllowOutside = XmlReadBoolean(xml, "allow_outside", false);
            }

            while (xml.Read())
            {
                double pos = 0;
                double width = 0;

                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:

                        switch (xml.Name)
                        {
                            case "window":

                                // Windows get a subtree reader, which confines their parsing to
                                // their own element; roof windows and doors receive the main
                                // reader.
                                using (XmlReader readerWindow = xml.ReadSubtree())
                                {
                                    fpWindow window = new fpWindow(this, readerWindow);
                                    if (AssignableComponentChanged != null) AssignableComponentChanged(window);
                                    SectorList.Add(window);
                                }
                                break;

                            case "roofwindow":
                                fpRoofWindow rw = new fpRoofWindow( this, xml ) ;
                                if (AssignableComponentChanged != null) AssignableComponentChanged( rw ) ;
                                SectorList.Add( rw ) ;
                                break;


                            case "door":
                                // pos and width are reset to 0 on every node, so the door receives
                                // 0 for both along with the reader.
                                fpDoor door = new fpDoor(this, xml, pos, width);
                                if (AssignableComponentChanged != null) AssignableComponentChanged(door);
                                SectorList.Add(door);

                                break;

                            // Plain sectors are not reported through AssignableComponentChanged.
                            case "sector":
                                pos = XmlReadDouble(xml, "pos", 0);
                                width = XmlReadDouble(xml, "width", 0);

                                fpSector sector = new fpSector(this, pos, width);
                                SectorList.Add(sector);

                                break;

                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Tag holds the wall so that a hit on the line can be mapped back to it; mouse events go
        /// to the component's handlers.
        /// </summary>
        private Line CreateLine()
        {
            Line l = new Line { Tag = this, StrokeThickness = 5 };
            l.MouseEnter += onMouseEnter;
            l.MouseLeave += onMouseLeave;
            l.MouseLeftButtonDown += onMouseLeftButtonDown;

            return l;
        }

        public void Draw()
        {

        }

        public override void Clear()
        {
            line.MouseEnter -= onMouseEnter;
            line.MouseLeave -= onMouseLeave;
            line.MouseLeftButtonDown -= onMouseLeftButtonDown;
        }


        /// <summary>
        /// Selection changes are ignored unless the wall's room is selected. Selecting a wall
        /// clears other selections, redraws it as selected and makes its room the floor's selected
        /// room.
        /// </summary>
        protected override void SetSelected(bool value)
        {
            if (Room.Selected)
            {
                base.SetSelected(value);

                if (value)
                {
                    Room.Floor.UnSelectAll(this);
                    Room.DrawWall(this, value);
                    Room.Floor.SelectedRoom = Room;
                }

            }
        }

        /// <summary>
        /// Hover colouring is shown only on walls of the selected room.
        /// </summary>
        public override void UpdateColorState()
        {
            if (Room.Selected)
            {
                Room.DrawPreSelect(this, HoverState);
            }
        }

        protected override void SetActive(bool value)
        {
            base.SetActive(value);
        }

        /// <summary>
        /// Lengths and angles use the invariant "0.0##" format, and AllowOutside is written with
        /// bool.ToString.
        /// </summary>
        public override void WriteFloorPlan(XmlWriter xml)
        {
            xml.WriteStartElement("wall");

            if (!String.IsNullOrEmpty(Name)) xml.WriteAttributeString("name", Name.ToString());
            xml.WriteAttributeString("length", Length.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture));
            xml.WriteAttributeString("angle", AngleRelative.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture));
            xml.WriteAttributeString("allow_outside", AllowOutside.ToString());
            foreach (fpSector s in SectorList)
            {
                s.WriteFloorPlan(xml);
            }

            xml.WriteEndElement();
        }

        /// <summary>
        /// New windows start at a quarter of the length and span half of it, both rounded to 0.1.
        /// Example: length 4 gives a window from 1 to 3.
        /// </summary>
        public fpWindow AppendWindow()
        {
            double p = Math.Round(Length / 4, 1);
            double w = Math.Round(Length / 2, 1);
            fpWindow window = new fpWindow(this, p, w);
            SectorList.Add(window);
            // The window is added to the wall and to both room lists, so Room must be set.
            Room.SectorList.Add(window);
            Room.ComponentList.Add(window);

            if (AssignableComponentChanged != null) AssignableComponentChanged(window);

            return window;
        }

        public fpDoor AppendDoor()
        {
            double p = Math.Round(Length / 4, 1);
            // Doors take a fixed width of 0.87 at a quarter of the wall length.
            double w = 0.87;
            fpDoor door = new fpDoor(this, p, w);
            SectorList.Add(door);
            Room.SectorList.Add(door);
            Room.ComponentList.Add(door);

            if (AssignableComponentChanged != null) AssignableComponentChanged(door);

            return door;
        }

        /// <summary>
        /// Same placement as AppendWindow, but no AssignableComponentChanged is raised for a plain
        /// sector.
        /// </summary>
        public fpSector AppendSector()
        {
            double p = Math.Round(Length / 4, 1);
            double w = Math.Round(Length / 2, 1);
            fpSector sector = new fpSector(this, p, w);
            SectorList.Add(sector);
            Room.SectorList.Add(sector);
            Room.ComponentList.Add(sector);

            return sector;
        }

        /// <summary>
        /// Removes the element from the wall and both room lists, reports assignable types, then
        /// unhooks its mouse handlers.
        /// </summary>
        public void DeleteElement(fpSector element)
        {
            if (SectorList.Contains(element)) SectorList.Remove(element);
            if (Room.ComponentList.Contains(element)) Room.ComponentList.Remove(element);
            if (Room.SectorList.Contains(element)) Room.SectorList.Remove(element);
            // The non-short-circuit | evaluates every comparison; the effect is the same as ||.
            if (element.ElementType == ElementType.Door | element.ElementType == ElementType.Window | element.ElementType == ElementType.Blinds | element.ElementType == ElementType.Light)
            {
                if (AssignableComponentChanged != null) AssignableComponentChanged(element);
            }

            element.Clear();
            element = null;
        }

        /// <summary>
        /// Each sector starts at this wall's position plus Pos * scale along Angle, with sine for X
        /// and cosine for Y, and takes the wall's angle. Example: a wall at (100,200) with angle 0,
        /// Pos 1.5 and scale 40 puts the sector at (100,260).
        /// </summary>
        public void calculate(double scale)
        {
            if (SectorList != null)
            {
                foreach (fpSector s in SectorList)
                {
                    Vector v1 = new Vector(PositionX, PositionY);
                    double v2X = Math.Sin(ConvertDegreesToRadians(Angle)) * s.Pos * scale;
                    double v2Y = Math.Cos(ConvertDegreesToRadians(Angle)) * s.Pos * scale;

                    v1 = Vector.Add(v1, new Vector(v2X, v2Y));
                    s.PositionX = v1.X;
                    s.PositionY = v1.Y;

                    s.Angle = Angle;
                }
            }
        }

        /// <summary>
        /// Sector positions come from this wall's PositionX, PositionY and Angle after
        /// base.Calculate has run.
        /// </summary>
        public override void Calculate()
        {
            base.Calculate();
            calculate(fpDisplay.Scale);
        }


        public override string ToString()
        {
            // An unnamed wall shows its length to one decimal and its angle to whole degrees, for
            // example "[ 3.5m 90°]" after the localized label.
            if (string.IsNullOrEmpty(Name)) return fpLanguage.wall + string.Format("[ {0:F1}m {1:F0}°]", Length, Angle);
            else return Name;
        }

        protected override ElementType GetElementTye()
        {
            return ElementType.Wall;
        }
    }
}
