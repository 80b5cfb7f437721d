/*
 * Loads and draws a roof window that sits on a wall segment. It uses the two lines from fpSector
 * plus a rectangle whose depth comes from the height attribute. ReadFloorPlan adds height and an
 * optional integer tag to what the base reads, and Draw styles the lines after the base draw and
 * adds the rectangle and the inner line to the canvas. A click toggles Active, and SetActive
 * restyles both lines for each state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;

namespace Selsatia.QC.Floorplan
{

    public class fpRoofWindow : fpSector
    {
        /// <summary>
        /// Taken from the optional tag attribute; it is 0 when the attribute is absent, and also 0
        /// when it does not parse, because TryParse writes 0 on failure.
        /// </summary>
        private int tag;

        public int Tag
        {
            get { return tag; }
        }

        /// <summary>
        /// Depth of the rectangle in plan units; Draw multiplies it by scale.
        /// </summary>
        private double height;

        private Rectangle rectangle;

        public fpRoofWindow(fpWall wall, double pos, double len)
            : base(wall, pos, len)
        {
        }

        public fpRoofWindow(fpWall wall, XmlReader xml)
            : base(wall, 0, 0)
        {
            ReadFloorPlan(xml);
        }

        public void ReadFloorPlan(XmlReader xml)
        {
            base.ReadFloorPlan(xml);
            if (xml.HasAttributes)
            {
                height = XmlReadDouble(xml, "height");
                string sNode = xml.GetAttribute("tag");
                if (!string.IsNullOrEmpty(sNode))
                {
                    int.TryParse(sNode, out tag);
                }
            }
        }

        public override void Draw(Canvas display, double scale)
        {
            base.Draw(display, scale);

            line1.Stroke = fpSettings.instance.ColorScheme.Room.InActive;
            line1.StrokeThickness = fpSettings.instance.ThicknessWindowOuter;
            line2.Stroke = (active) ? fpSettings.instance.ColorScheme.Window.Active : fpSettings.instance.ColorScheme.Window.InActive;
            line2.StrokeThickness = fpSettings.instance.ThicknessWindowInner;

            // A new rectangle is created on every Draw call.
            rectangle = new Rectangle();
            double diffX = line1.X2 - line1.X1;

            // The left edge is whichever end of line1 has the smaller X, and the width is the
            // absolute X difference: X1 10 and X2 4 place it at X2 with width 6.
            if (diffX > 0)
            {
                rectangle.SetValue(Canvas.LeftProperty, line1.X1);
                rectangle.SetValue(Canvas.TopProperty, line1.Y1);
            }
            else
            {
                rectangle.SetValue(Canvas.LeftProperty, line1.X2);
                rectangle.SetValue(Canvas.TopProperty, line1.Y2);
            }

            rectangle.Width = Math.Abs(diffX);
            rectangle.Height = height * scale;
            rectangle.Stroke = Brushes.Green;
            rectangle.StrokeThickness = 1;

            display.Children.Add(rectangle);
            display.Children.Add(line2);
        }

        protected override void SetActive(bool value)
        {
            base.SetActive(value);

            if (value)
            {
                line1.Stroke = fpSettings.instance.ColorScheme.Window.Active;
                line2.Stroke = fpSettings.instance.ColorScheme.Window.InActive;
                // When active, the outer line takes the active window colour and the inner line
                // thins to a third of the outer thickness.
                line2.StrokeThickness = fpSettings.instance.ThicknessWindowOuter / 3;
            }
            else
            {
                line1.Stroke = fpSettings.instance.ColorScheme.Room.InActive;
                line2.Stroke = fpSettings.instance.ColorScheme.Window.InActive;
                line2.StrokeThickness = fpSettings.instance.ThicknessWindowInner;
            }
        }

        protected override void onClick()
        {
            // Reads the active field and writes through the Active property, which flips the state
            // on each click.
            Active = !active;
        }

        protected override ElementType GetElementTye()
        {
            return ElementType.RoofWindow;
        }
    }
}
