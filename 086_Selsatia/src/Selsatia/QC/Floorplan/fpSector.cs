/*
 * Models a span on a wall, given by a start position and a length along it, which serves as the
 * base type for windows, doors and roof windows. The owning wall positions the sector through
 * PositionX, PositionY and Angle. Calculate turns these and Length into the endpoints of line1,
 * and line2 copies those endpoints. Click events come from the building reached through the wall,
 * room and floor, and the sector is written to and read from XML as a "sector" element.
 */
using floorplan.Resources;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Selsatia.QC.Floorplan
{
    public class fpSector : fpComponent
    {
        protected Line line1;
        protected Line line2;

        private double pos;
        /// <summary>
        /// Changing Pos has the wall recalculate its sectors first, then this sector rebuilds its
        /// lines; assigning the same value does nothing.
        /// </summary>
        public double Pos
        { 
            get { return pos; }
            set { 
                if (pos != value)
                {
                    pos = value;
                    // Wall is still null while the constructor first sets Pos, hence the
                    // null-conditional call.
                    Wall?.Calculate();
                    Calculate();
                }
            }
        }

       

        private fpWall wall;
        public fpWall Wall
        {
            get { return wall; }
            set { SetWall(value);}
        }

        /// <summary>
        /// Needs a wall whose room, floor and building are set, since the click handlers and Room
        /// are taken from that chain.
        /// </summary>
        public fpSector(fpWall wall, double pos, double len): base( 0 ,0, len, 0)
        {
            // Set before the lines exist; Calculate(scale) skips its work while line1 is null.
            this.Pos = pos;

            this.line1 = new Line();
            this.line1.MouseLeftButtonDown += onMouseLeftButtonDown;
            this.line1.MouseEnter += onMouseEnter;
            this.line1.MouseLeave += onMouseLeave;

            this.line2 = new Line();
            this.line2.MouseLeftButtonDown += onMouseLeftButtonDown;
            this.line2.MouseEnter += onMouseEnter;
            this.line2.MouseLeave += onMouseLeave;
            
            this.Wall = wall;

            this.OnClickBefore += Wall.Room.Floor.Building.GetOnClickSectorBefore();
            this.OnClick += Wall.Room.Floor.Building.GetOnClickSector();
            this.OnClickAfter += Wall.Room.Floor.Building.GetOnClickSectorAfter();

            base.Room = wall.Room;
        }

        /// <summary>
        /// Only unhooks the mouse handlers of both lines; they stay on any canvas they were added
        /// to.
        /// </summary>
        public virtual void Clear()
        {
            this.line1.MouseLeftButtonDown -= onMouseLeftButtonDown;
            this.line1.MouseEnter -= onMouseEnter;
            this.line1.MouseLeave -= onMouseLeave;

            this.line2.MouseLeftButtonDown -= onMouseLeftButtonDown;
            this.line2.MouseEnter -= onMouseEnter;
            this.line2.MouseLeave -= onMouseLeave;
        }

        /// <summary>
        /// Format "0.0##" keeps one to three decimals with a dot, whatever the culture: 2 becomes
        /// "2.0", 0.12345 becomes "0.123".
        /// </summary>
        public override void WriteFloorPlan(System.Xml.XmlWriter xml)
        {
            xml.WriteStartElement("sector");
            if (!String.IsNullOrEmpty(Name)) xml.WriteAttributeString("name", Name);
            xml.WriteAttributeString("pos", Pos.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture));
            xml.WriteAttributeString("width", Length.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture));
            xml.WriteEndElement();
        }

        /// <summary>
        /// A missing pos or width reads as 0, and a changed Pos triggers recalculation through its
        /// setter.
        /// </summary>
        public override void ReadFloorPlan(System.Xml.XmlReader xml)
        {
            base.ReadFloorPlan(xml);
            if (xml.HasAttributes)
            {
                Pos = XmlReadDouble(xml, "pos", 0);
                Length = XmlReadDouble(xml, "width", 0);
            }
        }

        protected virtual void SetWall(fpWall value)
        {
            this.wall = value;
        }

        public bool Highlight
        {
            set { SetHighlight(value); }
        }

        /// <summary>
        /// Clears highlights on every room of the floor, then activates only this sector; false
        /// just leaves all of them cleared.
        /// </summary>
        protected virtual void SetHighlight(bool value)
        {
            foreach (fpRoom r in Wall.Room.Floor.RoomList)
            {
                r.ClearHighlight();
            }

            if (value)
            {
                this.Active = true;
            }
        }

        /// <summary>
        /// line1 starts at the sector position and runs Length * scale along Angle, with sine
        /// feeding X and cosine feeding Y. Example: angle 90, length 2, scale 50 gives an end 100
        /// to the right of the start. line2 then gets the same endpoints.
        /// </summary>
        protected virtual void Calculate(double scale)
        {
            if (line1 != null)
            {
                line1.X1 = PositionX;
                line1.Y1 = PositionY;

                Vector v1 = new Vector(PositionX, PositionY);
                double v2X = Math.Sin(ConvertDegreesToRadians(Angle)) * this.Length * scale;
                double v2Y = Math.Cos(ConvertDegreesToRadians(Angle)) * this.Length * scale;

                Vector v3 = Vector.Add(v1, new Vector(v2X, v2Y));

                line1.X2 = v3.X;
                line1.Y2 = v3.Y;

                line2 = CopyLine(line2);
            }
        }

        public override void Calculate()
        {
            base.Calculate();
            Calculate(fpDisplay.Scale);
        }

        protected Line CopyLine(Line line)
        {
            if (line == null) line = new Line();
            line.X1 = this.line1.X1;
            line.Y1 = this.line1.Y1;
            line.X2 = this.line1.X2;
            line.Y2 = this.line1.Y2;

            return line;
        }

        /// <summary>
        /// Only line1 is added to the display. Over a background image it is drawn transparent, so
        /// it stays clickable without being visible.
        /// </summary>
        public virtual void Draw(Canvas display, double scale)
        {
            Calculate(scale);

            if(Room.Floor.ShowWithBackgroudImage)
            {
                line1.Stroke = Brushes.Transparent;
            } else
            {
                line1.Stroke = fpSettings.instance.ColorScheme.Room.InActive;
            }
            
            line1.StrokeThickness = fpSettings.instance.ThicknessWindowOuter + 0.5;


            // The Contains check keeps repeated Draw calls from adding line1 twice.
            if (!display.Children.Contains(line1))
            {
                display.Children.Add(line1);
            }
        }

        public virtual void Draw()
        {
            Draw(fpDisplay.Display, fpDisplay.Scale);
        }
        protected override void SetSelected(bool value)
        {
            base.SetSelected(value);
        }

        /// <summary>
        /// In editor mode a click on a sector first has the floor run UnSelectAll with this sector
        /// passed in.
        /// </summary>
        protected override void onClickBefore()
        {
            base.onClickBefore();
            if (fpSettings.FloorPlanEditorMode)
            {
                Wall.Room.Floor.UnSelectAll(this);
            }
        }


        public override string ToString()
        {
            // An unnamed sector is shown as the localized section label followed by its ID.
            if (String.IsNullOrEmpty(Name)) return fpLanguage.section + ID.ToString();
            else return Name;
        }

        protected override ElementType GetElementTye()
        {
            return ElementType.Sector;
        }
    }
}
