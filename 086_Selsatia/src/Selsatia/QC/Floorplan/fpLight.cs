/*
 * Represents a light fixture in a room of a floor plan. It is loaded from and saved to a light XML
 * element, and drawn on a WPF canvas as a square, a circle or a line, depending on its LightType.
 * The shape field holds the one WPF element that stands for the light on the canvas. Draw replaces
 * that element when the type needs another kind of shape and attaches the mouse handlers when it
 * adds it, and Clear detaches them again. Colours come from the settings colour scheme through
 * ChangeColorState, SetActive and onClick, while SetHighlight clears Active on every light in the
 * room's list before it optionally activates this one.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.Windows.Controls;
using System.Globalization;

using global::floorplan.Resources;

namespace Selsatia.QC.Floorplan
{
    public class fpLight : fpComponent
    {
        /// <summary>
        /// Stays null until the first Draw, and Draw replaces it when the current type needs a
        /// different shape class.
        /// </summary>
        protected Shape shape = null;

        /// <summary>
        /// Decides which XML attributes are read and written and which shape Draw builds: State as
        /// a square, Downlight as a circle, Lightband as a line.
        /// </summary>
        public LightType Type { get; set; }

        /// <summary>
        /// Constructor for reading a floor plan
        /// </summary>
        /// <param name="xml"></param>
        public fpLight(fpRoom room, XmlReader xml)
            : base(0d, 0d)
        {
            // Room must be set before ReadFloorPlan and the handler wiring below; a null room is
            // accepted, and then no building select handler is attached.
            this.Room = room;
            this.ReadFloorPlan(xml);

            // attach to global onclick event for component
            if (room != null)
                this.OnSelectComponent += this.Room.Floor.Building.GetOnSelectComponent();
        }

        /// <summary>
        /// fpLight constructor
        /// </summary>
        public fpLight(fpRoom room, double pos_x, double pos_y) 
            : base(0d, 0d)
        {
            this.Room = room;
            this.PositionX = pos_x;
            this.PositionY = pos_y;

            // attach to global onclick event for component
            if (room != null)
                this.OnSelectComponent += this.Room.Floor.Building.GetOnSelectComponent();
        }

        /// <summary>
        /// Removes the three mouse handlers that Draw attached when it added the shape; the shape
        /// itself stays in the field and on the canvas.
        /// </summary>
        public void Clear()
        {
            if (this.shape != null)
            {
                this.shape.MouseLeftButtonDown -= onMouseLeftButtonDown;
                this.shape.MouseEnter -= onMouseEnter;
                this.shape.MouseLeave -= onMouseLeave;
            }
        }

        private bool GetIsMasterLight()
        {
            return false;
        }

        /// <summary>
        /// Write-only: true leaves this as the only active light of the room list, and false
        /// deactivates all of them.
        /// </summary>
        public bool Highlight
        {
            set
            {
                SetHighlight(value);
            }
        }

        public void ReadFloorPlan(XmlReader xml)
        {
            // MoveToContent puts the reader on the element, so the attribute reads below see this
            // light element's attributes.
            xml.MoveToContent();
            if (xml.HasAttributes)
            {
                this.Tag = XmlReadInteger(xml, "tag"); // select old link tag
                this.TaggedDefault = XmlReadBoolean(xml, "linked", true); // select old link

                this.Name = xml.GetAttribute("name");

                // When the type attribute is missing or is not a LightType name, TryParse sets
                // type to the enum's zero value, so the State preset does not survive a failed
                // parse.
                LightType type = LightType.State;
                Enum.TryParse(xml.GetAttribute("type"), out type);
                this.Type = type;

                // Every type reads pos_x and pos_y, and only Lightband also reads length and
                // angle, which matches what WriteFloorPlan emits.
                switch (this.Type)
                {

                    case LightType.Downlight:

                        this.PositionX = XmlReadDouble(xml, "pos_x");
                        this.PositionY = XmlReadDouble(xml, "pos_y");
                        break;

                    case LightType.Lightband:

                        this.PositionX = XmlReadDouble(xml, "pos_x");
                        this.PositionY = XmlReadDouble(xml, "pos_y");
                        this.Length = XmlReadDouble(xml, "length");
                        this.Angle = XmlReadDouble(xml, "angle");
                        break;

                    default:  // LightType.State

                        this.PositionX = XmlReadDouble(xml, "pos_x");
                        this.PositionY = XmlReadDouble(xml, "pos_y");
                        break;

                }
            }
        }

        public override void WriteFloorPlan(XmlWriter xml)
        {
            // Positions and lengths are written in the invariant culture with the format 0.0##, so
            // 3 becomes "3.0", 2.5 becomes "2.5" and 1.23456 becomes "1.235" whatever the locale.
            xml.WriteStartElement("light");
            if (!(string.IsNullOrEmpty(this.Name)))
                xml.WriteAttributeString("name", this.Name.ToString());
            xml.WriteAttributeString("type", this.Type.ToString());
            xml.WriteAttributeString("pos_x", this.PositionX.ToString("0.0##", CultureInfo.InvariantCulture));
            xml.WriteAttributeString("pos_y", this.PositionY.ToString("0.0##", CultureInfo.InvariantCulture));
            // Only Lightband carries length and angle, mirroring ReadFloorPlan.
            switch (this.Type)
            {
                case LightType.Downlight:
                    break;
                case LightType.Lightband:
                    xml.WriteAttributeString("length", this.Length.ToString("0.0##", CultureInfo.InvariantCulture));
                    xml.WriteAttributeString("angle", this.Angle.ToString("0.0##", CultureInfo.InvariantCulture));
                    break;
                default:
                    break;
            }
            // using an extra attribute tag for Selector tags (correct tag is no longer overwritten!) 
            xml.WriteAttributeString("linked", this.TaggedDefault.ToString()); // select old link
            xml.WriteAttributeString("tag", this.Tag.ToString()); // select old link tag (not to be used anymore, but kept for backwards comptability) 
            xml.WriteEndElement();
        }

        /// <summary>
        /// For a Lightband drawn as a Line, the end point is set from the start point plus Length
        /// times fpDisplay.Scale along Angle, with sine on x and cosine on y, so angle 0 points
        /// along +y. For example, Length 2, Scale 50 and Angle 90 give dx 100 and dy about 0.
        /// </summary>
        public override void Calculate()
        {
            base.Calculate();

            if (this.shape != null)
            {
                if (this.Type == LightType.Lightband)
                {
                    if (this.shape is Line)
                    {
                        Line line = this.shape as Line;

                        Vector p1 = new Vector(line.X1, line.Y1);
                        double dx = Math.Sin(ConvertDegreesToRadians(this.Angle)) * Length * fpDisplay.Scale;
                        double dy = Math.Cos(ConvertDegreesToRadians(this.Angle)) * Length * fpDisplay.Scale;
                        Vector p2 = Vector.Add(p1, new Vector(dx, dy));

                        line.X2 = p2.X;
                        line.Y2 = p2.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Backing value for Degrees; setting Degrees runs Rotate.
        /// </summary>
        double degrees = 0;

        public double Degrees
        {
            get
            {
                return degrees;
            }
            set
            {
                degrees = value;
                Rotate();
            }
        }


        /// <summary>
        /// Brings Degrees into the range (-360, 360) in steps of 360, so 450 becomes 90. If the
        /// shape is a Line, it then sets X2 to cos(Degrees) and Y2 to sin(Degrees), each times
        /// Length times fpDisplay.Scale; Degrees 90, Length 2 and Scale 50 give X2 about 0 and Y2
        /// 100.
        /// </summary>
        private void Rotate()
        {

            // Normalize
            while (Degrees >= 360)
            {
                Degrees -= 360;
            }
            while (Degrees <= -360)
            {
                Degrees += 360;
            }

            Line line = shape as Line;

            if (line == null)
                return;

            Point p1 = new Point(line.X1, line.Y1);

            Vector p2 = new Vector(Math.Sin(ConvertDegreesToRadians(Angle)) * Length / 2 * fpDisplay.Scale, Math.Cos(ConvertDegreesToRadians(Angle)) * Length / 2 * fpDisplay.Scale);

            Vector p = Vector.Add(new Vector(p1.X, p1.Y), p2);

            line.X1 = line.X1;
            line.Y1 = line.Y1;

            double angleInRadians = Degrees * (Math.PI / 180);

            double l = Length * fpDisplay.Scale;

            double cosine = Math.Sin(angleInRadians);
            double sine   = Math.Cos(angleInRadians);
            double tangent = Math.Tan(angleInRadians);

            line.Y2 = cosine * l;
            line.X2 = sine * l;

        }

        /// <summary>
        /// Makes shape match Type, positions and strokes it, adds it to the canvas with its mouse
        /// handlers if it is not there yet, and then applies the Selected and Active colours.
        /// </summary>
        public void Draw(Canvas display, Point offset, double scale)
        {

            // Without a canvas nothing happens and the shape field is left as it is.
            if (display == null)
                return;


            // Any exception raised while building or styling the shape is caught and discarded, so
            // Draw does not throw to its caller.
            try
            {


                switch (Type)
                {
                    case LightType.State:

                        // A shape of another kind, left over from an earlier type, is taken off
                        // the canvas so that only one element represents this light.
                        if ((shape != null) && (false == (shape is System.Windows.Shapes.Rectangle)))
                        {
                            display.Children.Remove(shape);
                            shape = null;
                        }

                        if (shape == null)
                        {
                            shape = new System.Windows.Shapes.Rectangle();
                        }

                        shape.SetValue(Canvas.LeftProperty, PositionLeft);
                        shape.SetValue(Canvas.TopProperty, PositionTop);
                        // The square has the configured LightDimension as its side and its
                        // top-left corner at PositionLeft/PositionTop.
                        shape.Width = fpSettings.instance.LightDimension;
                        shape.Height = fpSettings.instance.LightDimension;

                        shape.Stroke = fpSettings.instance.ColorScheme.Light.InActive;
                        shape.StrokeThickness = 1;
                        break;

                    case LightType.Downlight:

                        if ((shape != null) && (false == (shape is System.Windows.Shapes.Ellipse)))
                        {
                            display.Children.Remove(shape);
                            shape = null;
                        }

                        if (shape == null)
                        {
                            shape = new System.Windows.Shapes.Ellipse();
                        }
                        
                        // The radius is 0.15 of scale and the circle is centred on the position:
                        // with scale 40 the radius is 6, so the circle is 12 by 12 with its corner
                        // 6 left of and 6 above the position.
                        double width = scale * 0.15;

                        shape.SetValue(Canvas.LeftProperty, PositionLeft - width);
                        shape.SetValue(Canvas.TopProperty, PositionTop - width);
                        shape.Width = Math.Round(width * 2);
                        shape.Height = Math.Round(width * 2);
                        shape.Stroke = fpSettings.instance.ColorScheme.Light.InActive;
                        shape.StrokeThickness = 0.8;
                        break;

                    case LightType.Lightband:

                        // The band's stroke thickness, 0.15 of scale, is also the amount by which
                        // the line's canvas origin is moved up and left.
                        double steepness = scale * 0.15;

                        if ((shape != null) && (false == (shape is System.Windows.Shapes.Line)))
                        {
                            display.Children.Remove(shape);
                            shape = null;
                        }

                        if ((shape == null) || (false == (shape is System.Windows.Shapes.Line)))
                        {
                            shape = new System.Windows.Shapes.Line();
                            this.Length = this.Length;
                            this.Angle = this.Angle;
                        }

                        // Calculate sets the line's end point from Length and Angle before the
                        // stroke is applied.
                        this.Calculate();

                        shape.Stroke = fpSettings.instance.ColorScheme.Light.InActive;
                        shape.StrokeThickness = steepness;

                        shape.SetValue(Canvas.LeftProperty, PositionLeft - steepness);
                        shape.SetValue(Canvas.TopProperty, PositionTop - steepness);

                        break;

                }


                shape.Fill = Brushes.Transparent;

                // Handlers are attached only when the shape is added, so redrawing a shape already
                // on the canvas does not subscribe them twice.
                if (!(display.Children.Contains(shape)))
                {
                    shape.MouseLeftButtonDown += onMouseLeftButtonDown;
                    shape.MouseEnter += onMouseEnter;
                    shape.MouseLeave += onMouseLeave;

                    display.Children.Add(shape);
                }


                // Selected is applied first and Active afterwards, so a light that is both active
                // and selected shows the active colour.
                if (Selected)
                {
                    this.ChangeColorState(true, fpSettings.instance.ColorScheme.Light.Selected);
                }

                if (Active)
                {
                    this.ChangeColorState(true, fpSettings.instance.ColorScheme.Light.Active);
                }


            }
            catch (Exception)
            {
            }
        }

        public override void Draw()
        {
            // Lights without a room are not drawn.
            if (Room != null) Draw(fpDisplay.Display, Room.origin, fpDisplay.Scale);
        }

        #region "Brushes"

        protected override Brush GetActiveColor()
        {
            return fpSettings.instance.ColorScheme.Light.Active;
        }

        /// <summary>
        /// When highlighted, stroke and fill both take the given colour. Otherwise the fill is
        /// cleared and the stroke is UnAssigned in assign mode for lights with TaggedDefault, and
        /// InActive in every other case.
        /// </summary>
        protected override void ChangeColorState(bool highlighted, Brush color)
        {

            if (shape != null)
            {
                if (highlighted)
                {
                    shape.Stroke = color;
                    shape.Fill = color;
                }
                else
                {
                    if (fpSettings.AssignMode && this.TaggedDefault)
                    {
                        shape.Stroke = fpSettings.instance.ColorScheme.Light.UnAssigned;
                        shape.Fill = Brushes.Transparent;
                    }
                    else
                    {
                        shape.Stroke = fpSettings.instance.ColorScheme.Light.InActive;
                        shape.Fill = Brushes.Transparent;
                    }
                }
            }
        }

        /// <summary>
        /// When deactivating, the brush passed is ignored, because ChangeColorState picks its own
        /// colours for the unhighlighted case.
        /// </summary>
        protected override void SetActive(bool value)
        {
            base.SetActive(value);

            if (value)
            {
                this.ChangeColorState(value, fpSettings.instance.ColorScheme.Light.Active);
            }
            else
            {
                this.ChangeColorState(value, fpSettings.instance.ColorScheme.Light.InActive);
            }

        }

        #endregion

        /// <summary>
        /// Reads Room.LightList, so Room must be non-null here.
        /// </summary>
        protected virtual void SetHighlight(bool value)
        {
            foreach (fpLight light in Room.LightList)
            {
                light.Active = false;
            }
            if (value)
            {
                Active = true;
            }
        }

        /// <summary>
        /// Works only in editor mode: the rest of the floor is deselected first, then this light is
        /// coloured and marked selected.
        /// </summary>
        protected override void onClick()
        {
            if (Selsatia.QC.Floorplan.fpSettings.FloorPlanEditorMode)
            {
                this.Room.Floor.UnSelectAll(this);

                this.ChangeColorState(true, fpSettings.instance.ColorScheme.Light.Selected);

                this.Selected = true;
            }
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Name))
            {
                // With tag 3 the result is the localized light label followed by " 3"; with a tag
                // of 0 or below it is the label alone.
                return fpLanguage.light + (this.Tag > 0 ? " " + Tag.ToString() : "");
            }
            else
            {
                return this.Name;
            }
        }


        protected override ElementType GetElementTye()
        {
            return ElementType.Light;
        }

    }
}
