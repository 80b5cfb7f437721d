/*
 * Models a blinds element attached to a window and drawn as one extra line just outside it. An
 * instance is built from a window, either with an explicit position and width or from a floorplan
 * XML element. Calculate has to run before Draw, because it creates the line that Draw adds to the
 * canvas and that the colour and thickness methods change. Setting Value either switches the
 * Active state against Threshold or maps the value to a stroke thickness, depending on Type. All
 * brushes come from the Blinds part of the shared colour scheme.
 */
using floorplan.Resources;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;

namespace Selsatia.QC.Floorplan
{
    /// <summary>
    /// Floor Plan Blinds Component
    /// </summary>
    public class fpBlend : fpSector
    {
        /// <summary>
        /// Holds the last value given to the Value setter, unchanged; the getter returns it
        /// whatever Type is.
        /// </summary>
        double value;
        /// <summary>
        /// Stays null until Calculate runs, so every method that touches it either checks for null
        /// or depends on Calculate having run first.
        /// </summary>
        private Line line_blend;
        public double Position { get; set; }
        public double Width { get; set; }
        public double Threshold { get; set; }
        public fpWindow Window { get; set; }

        /// <summary>
        /// Constructor for a Blend element for the floorplan
        /// </summary>
        /// <param name="window"></param>
        /// <param name="pos"></param>
        /// <param name="len"></param>
        public fpBlend(fpWindow window, double pos, double len) : base(window.Wall, pos, len)
        {
            Window = window;
            Position = pos;
            Width = len;
            if (fpSettings.FloorPlanEditorMode)
            {
                Value = 100;
            }
            Type = BlindsType.Value;
        }

        /// <summary>
        /// Constructor for a Blend element to be read from a Floorplan XML file
        /// </summary>
        /// <param name="window"></param>
        /// <param name="xml"></param>
        public fpBlend(fpWindow window, XmlReader xml) : base(window.Wall, 0, 0)
        {
            // Position and width come from the window, not the XML; ReadFloorPlan below reads no
            // pos or width attributes.
            Window = window;
            Position = window.Pos;
            Width = window.Length;
            if (fpSettings.FloorPlanEditorMode)
            {
                // line_blend is still null at this point, so this only stores 100 and no stroke is
                // changed.
                Value = 100;
            }
            Type = BlindsType.Value;
            ReadFloorPlan(xml);
        }

        /// <summary>
        /// Reads the name through the base reader, then the linked flag, tag and threshold. The
        /// fallbacks are true, 0 and 0, so a blind with no attributes ends up linked by default and
        /// untagged.
        /// </summary>
        private void ReadFloorPlan(XmlReader xml)
        {
            base.ReadFloorPlan(xml);

            if (xml.HasAttributes == true)
            {
                TaggedDefault = XmlReadBoolean(xml, "linked", true);
                Tag = XmlReadInteger(xml, "tag", 0);
                // The threshold is read as an integer but stored as a double; the writer likewise
                // formats it with no decimals.
                Threshold = XmlReadInteger(xml, "threshold", 0);
            }
        }

        /// <summary>
        /// Write the Floorplan XML for the Blend component
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="withPosition"></param>
        public void WriteFloorPlan(XmlWriter xml, bool withPosition)
        {
            xml.WriteStartElement("blend");

            if (Name != "" && Name != null)
            {
                xml.WriteAttributeString("name", Name);
            }

            // When withPosition is false, no pos or width is written, and a reader then takes both
            // from the enclosing window.
            if(withPosition)
            {
                xml.WriteAttributeString("pos", Position.ToString("0.0##", CultureInfo.InvariantCulture));
                xml.WriteAttributeString("width", Width.ToString("0.0##", CultureInfo.InvariantCulture));
            }

            // A threshold of 0 is left out, which matches the reader's fallback of 0 on the way
            // back in.
            if(Threshold > 0)
            {
                xml.WriteAttributeString("threshold", Threshold.ToString("0", CultureInfo.InvariantCulture));
            }

            // A bool written this way becomes "True" or "False".
            xml.WriteAttributeString("linked", this.TaggedDefault.ToString());

            xml.WriteAttributeString("tag", Tag.ToString());

            // close element tag "</blend>" with WriteEndElement
            xml.WriteEndElement();
        }

        /// <summary>
        /// Draw the Blend component onto the provided display canvas
        /// Also determines the current state of the component (Selected, Active, Assigned, Unassigned)
        /// </summary>
        /// <param name="display"></param>
        /// <param name="scale"></param>
        public void Draw(Canvas display, double scale)
        {
            // The containment check means repeated Draw calls add the line only once. When none of
            // the three states below apply, the stroke is left as it was.
            if (!display.Children.Contains(line_blend))
            {
                display.Children.Add(line_blend);
            }

            if (this.Selected)
            {
                this.ChangeColorState(true, fpSettings.instance.ColorScheme.Blinds.Selected);
            }
            else if (this.Active)
            {
                this.ChangeColorState(true, fpSettings.instance.ColorScheme.Blinds.Active);
            }
            else if (this.UnAssigned && fpSettings.AssignMode)
            {
                this.ChangeColorState(true, fpSettings.instance.ColorScheme.Blinds.UnAssigned);
            }
        }

        /// <summary>
        /// Calculates the Blend component from the dimensions of the window
        /// </summary>
        /// <param name="window_line"></param>
        /// <param name="window_angle"></param>
        public void Calculate(Line window_line, double window_angle)
        {       
            // The offset of half the inner window thickness plus 3 places the blinds line just
            // outside the window's own line, on the side CalculateOutsideLine chooses.
            this.line_blend = CalculateOutsideLine(this.line_blend, window_line, window_angle, (fpSettings.instance.ThicknessWindowInner/2)+3);
        }

        public BlindsType Type { get; set; }        

        /// <summary>
        /// An active blind is drawn 4 thick in the active brush, an inactive one 1 thick. This
        /// overrides any thickness SetBlendValue set earlier.
        /// </summary>
        protected override void SetActive(bool value)
        {
            base.SetActive(value);
            if (this.line_blend != null)
            {
                if (value)
                {
                    this.line_blend.Stroke = fpSettings.instance.ColorScheme.Blinds.Active;
                    this.line_blend.StrokeThickness = 4;
                }
                else
                {
                    this.line_blend.Stroke = fpSettings.instance.ColorScheme.Blinds.InActive;
                    this.line_blend.StrokeThickness = 1;
                }
            }
        }

        /// <summary>
        /// In assign mode an unassigned blind shows the unassigned brush even while active, so
        /// missing tags stay visible.
        /// </summary>
        protected override Brush GetActiveColor()
        {
            if (fpSettings.AssignMode && this.UnAssigned)
            {
                return fpSettings.instance.ColorScheme.Blinds.UnAssigned;
            }
            return fpSettings.instance.ColorScheme.Blinds.Active;
        }

        /// <summary>
        /// Only a non-highlighted change also recolours the inherited line1, so the window line and
        /// the blinds line share one brush there.
        /// </summary>
        protected override void ChangeColorState(bool highlighted, Brush color)
        {
            if (highlighted)
            {
                this.line_blend.Stroke = color;
            }
            else
            {
                if (fpSettings.AssignMode && this.TaggedDefault)
                {
                    if (this.UnAssigned)
                    {
                        this.line_blend.Stroke = this.line1.Stroke = fpSettings.instance.ColorScheme.Blinds.UnAssigned;
                    }
                    else
                    {
                        this.line_blend.Stroke = this.line1.Stroke = fpSettings.instance.ColorScheme.Blinds.Assigned;
                    }
                }
                else
                {
                    this.line_blend.Stroke = this.line1.Stroke = fpSettings.instance.ColorScheme.Blinds.InActive;
                }
            }
        }

        /// <summary>
        /// Maps the value to thickness in bands. For example, 3 gives the inactive brush at 1, 60
        /// falls under 74 and gives 3, and 100 gives 5. The value is not clamped, so a negative
        /// value counts as inactive and anything from 96 up gets 5.
        /// </summary>
        private void SetBlendValue(double value)
        {
            if (this.line_blend != null)
            {
                if (value < 5)
                {
                    this.line_blend.Stroke = fpSettings.instance.ColorScheme.Blinds.InActive;
                    this.line_blend.StrokeThickness = 1;
                }
                else if (value < 28)
                {
                    this.line_blend.Stroke = GetActiveColor();
                    this.line_blend.StrokeThickness = 1;
                }
                else if (value < 51)
                {
                    this.line_blend.Stroke = GetActiveColor();
                    this.line_blend.StrokeThickness = 2;
                }
                else if (value < 74)
                {
                    this.line_blend.Stroke = GetActiveColor();
                    this.line_blend.StrokeThickness = 3;
                }
                else if (value < 96)
                {
                    this.line_blend.Stroke = GetActiveColor();
                    this.line_blend.StrokeThickness = 4;
                }
                else
                {
                    this.line_blend.Stroke = GetActiveColor();
                    this.line_blend.StrokeThickness = 5;
                }
            }
        }

        private void SetValue(double value)
        {
            this.value = value;
            // A State blind becomes active once the value reaches the threshold. With Threshold
            // 50, a value of 50 activates it and 49.9 does not. Any other type only stores the
            // value.
            switch (this.Type)
            {
                case BlindsType.State:
                    this.Active = value >= this.Threshold;
                    break;
                case BlindsType.Value:
                    SetBlendValue(value);
                    break;
            }
        }

        public double Value
        {
            get
            {
                return this.value;
            }
            set
            {
                SetValue(value);
            }
        }

        public override string ToString()
        {
            if(string.IsNullOrEmpty(Name) == false)
            {
                return Name;
            }
            else
            {
                // With no name and tag 12, this returns the localized blinds label followed by "
                // 12". With tag 0, it returns the label alone.
                return fpLanguage.blinds + (Tag > 0 ? " " + Tag.ToString() : "");
            }
            
        }

        /// <summary>
        /// Reporting Blinds makes the base CanBeTagged and IsAssignableElement true, and makes
        /// TaggedDefault true unless it was set explicitly.
        /// </summary>
        protected override ElementType GetElementTye()
        {
            return ElementType.Blinds;
        }
    }
}
