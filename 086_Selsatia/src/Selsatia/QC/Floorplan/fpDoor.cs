/*
 * Represents a door as a sector of a wall that draws an extra leaf line and a swing arc, and
 * reacts to the mouse. Both constructors create the path for the leaf and arc and attach mouse
 * handlers to it; Clear must run to detach them before the door is dropped. Door attributes
 * round-trip through ReadFloorPlan and WriteFloorPlan. Draw rebuilds the arc geometry on each call
 * from the current scale, then applies highlight colours in priority order through
 * ChangeColorState, which every state change uses to recolour the two wall lines and the arc
 * together.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using floorplan.Resources;

namespace Selsatia.QC.Floorplan
{
	public class fpDoor : fpSector
	{
		private HingeType hinge;
		private Path myPath;
		public fpDoor(fpWall wall, XmlReader xml, Double pos, Double len)
			: base(wall, pos, len)
		{
			// Attributes are read before the path exists; ReadFloorPlan does not touch it.
			ReadFloorPlan(xml);
		    myPath = new Path();
		    myPath.MouseLeftButtonDown += onMouseLeftButtonDown;
		    myPath.MouseEnter += onMouseEnter;
		    myPath.MouseLeave += onMouseLeave;
        }

		public fpDoor(fpWall wall, Double pos, Double len)
			: base(wall, pos, len)
		{
		    myPath = new Path();
		    myPath.MouseLeftButtonDown += onMouseLeftButtonDown;
		    myPath.MouseEnter += onMouseEnter;
		    myPath.MouseLeave += onMouseLeave;
        }

        public override void Clear()
        {
            myPath.MouseLeftButtonDown -= onMouseLeftButtonDown;
            myPath.MouseEnter -= onMouseEnter;
            myPath.MouseLeave -= onMouseLeave;
            base.Clear();
        }

        public HingeType Hinge {
			get { return hinge; }
			set { hinge = value;}
		}
        
        /// <summary>
        /// Declared with new, so this version runs only when called through an fpDoor reference,
        /// not through the base type.
        /// </summary>
        public new void ReadFloorPlan(XmlReader xml)
		{
			base.ReadFloorPlan(xml);
			// Linked, tag and hinge are read only when the element carries attributes.
			if (xml.HasAttributes) {
                TaggedDefault = fpComponent.XmlReadBoolean(xml, "linked", false);
                Tag = fpComponent.XmlReadInteger(xml, "tag", 0);
                string sh = xml.GetAttribute("hinge");
				// A missing or empty hinge leaves the current value; text that is not a HingeType
				// name makes Enum.Parse throw.
				if (!String.IsNullOrEmpty(sh)) {
					Hinge = (HingeType)Enum.Parse(typeof(HingeType), sh);
				}
			}
		}
		
		public override void WriteFloorPlan(XmlWriter xml)
		{
			xml.WriteStartElement("door");
			if (!String.IsNullOrEmpty(Name)) {
				xml.WriteAttributeString("name", Name);
			}			
			// The invariant culture keeps a dot as the decimal separator; for example 1.23456 is
			// written as "1.235" and 2 as "2.0".
			xml.WriteAttributeString("pos",Pos.ToString("0.0##", CultureInfo.InvariantCulture));
			xml.WriteAttributeString("width", Length.ToString("0.0##", CultureInfo.InvariantCulture));
			xml.WriteAttributeString("hinge", Hinge.ToString());
            xml.WriteAttributeString("linked", TaggedDefault.ToString());
            xml.WriteAttributeString("tag", Tag.ToString());
            xml.WriteEndElement();
		}

		public override void Draw(Canvas display, double scale)
		{
			base.Draw(display, scale);
		    if (Room.Floor.ShowWithBackgroudImage)
		    {
		        line1.Stroke = Brushes.Transparent;
                line2.Stroke = Brushes.Transparent;
            }
		    else
		    {
		        line1.Stroke = fpSettings.instance.ColorScheme.Door.InActive;
		        line2.Stroke = fpSettings.instance.ColorScheme.Door.InActive;
            }

		    line1.StrokeThickness = fpSettings.instance.ThicknessWindowOuter;
			line2.StrokeThickness = fpSettings.instance.ThicknessWindowInner;

	        PathFigure myPathFigure = new PathFigure();
	        LineSegment myLineSegment = new LineSegment();

	        // This offset is perpendicular to the door's angle, with the door length as its size.
	        // For an angle of 0, a length of 1 and a scale of 40, it gives (40, 0).
	        double x = Math.Sin(ConvertDegreesToRadians(Angle + 90)) * (Length * scale);
	        double y = Math.Cos(ConvertDegreesToRadians(Angle + 90)) * (Length * scale);

	        ArcSegment arc = new ArcSegment();

	        // Set the direction of the line
	        if (Hinge == HingeType.right)
	        {
	            // Set the first point (x,y and scale)
	            Point startPoint = new Point(line1.X1, line1.Y1);
	            myPathFigure.StartPoint = startPoint;

	            // Set last point of the line
	            Vector p1 = Vector.Add(new Vector(PositionX, PositionY), new Vector(x, y));
	            myLineSegment.Point = new Point(p1.X, p1.Y);
	            arc.Point = new Point(line1.X2,line1.Y2);
	            arc.SweepDirection = SweepDirection.Clockwise;
	        }
	        else
	        {
	            Point startPoint = new Point(line1.X2, line1.Y2);
	            myPathFigure.StartPoint = startPoint;
	            Vector p1 = Vector.Add(new Vector(line1.X2, line1.Y2), new Vector(x, y));
	            myLineSegment.Point = new Point(p1.X, p1.Y);
	            arc.Point = new Point(line1.X1,line1.Y1);
	            arc.SweepDirection = SweepDirection.Counterclockwise;
	        }

	        // The arc radius equals the scaled door length, so it joins the tip of the leaf to the
	        // far end of the opening.
	        arc.Size = new Size(Length * scale, Length * scale);
	        arc.IsLargeArc = false;
	        arc.RotationAngle = 0;

	        // Create a path to draw a line between two points
	        PathSegmentCollection myPathSegmentCollection = new PathSegmentCollection();
	        myPathSegmentCollection.Add(myLineSegment);
	        myPathSegmentCollection.Add(arc);
	        myPathFigure.Segments = myPathSegmentCollection;
	        PathFigureCollection myPathFigureCollection = new PathFigureCollection();
	        myPathFigureCollection.Add(myPathFigure);
	        PathGeometry myPathGeometry = new PathGeometry();
	        myPathGeometry.Figures = myPathFigureCollection;

	        // Draw a line
	        if (Room.Floor.ShowWithBackgroudImage)
	        {
	            myPath.Stroke = Brushes.Transparent;
	            myPath.Fill = Brushes.Transparent;
	        }
	        else
	        {
	            myPath.Stroke = fpSettings.instance.ColorScheme.Door.InActive;
	            myPath.Fill = fpSettings.instance.ColorScheme.Room.InActive;
            }
	        myPath.StrokeThickness = 1.0d;
	        myPath.Data = myPathGeometry;

			// Each element is added only if it is missing, so repeated Draw calls restyle the same
			// elements without duplicating them.
			if (!display.Children.Contains(line2)) {
				display.Children.Add(line2);
			}
            if (!display.Children.Contains(myPath))
            {
                display.Children.Add(myPath);
            }
            // Colours are applied in order: selected, then active, which overrides selected and
            // returns early, then unassigned, which shows only in assign mode.
            if (Selected)
			{
				ChangeColorState(true, fpSettings.instance.ColorScheme.Door.Selected);
            }
            if (Active) {
				ChangeColorState(true, fpSettings.instance.ColorScheme.Door.Active);
				return;
            }
			if(UnAssigned && fpSettings.AssignMode) {
				ChangeColorState(true, fpSettings.instance.ColorScheme.Door.UnAssigned);
            }
		}

		/// <summary>
		/// Returns the door scheme's active brush.
		/// </summary>
		protected override Brush GetActiveColor()
		{
			return fpSettings.instance.ColorScheme.Door.Active;
		}

        protected override void ChangeColorState(bool highlighted, Brush color)
        {
            if (highlighted)
            {
                line1.Stroke = color;
                line2.Stroke = color;
                myPath.Stroke = color;
            }
            else
            {
                // When nothing is highlighted in assign mode, a linked door stays marked with the
                // unassigned colour; otherwise it reverts to the inactive colours, with line1
                // using the room's inactive brush.
                if (fpSettings.AssignMode && TaggedDefault)
                {
                    line1.Stroke = fpSettings.instance.ColorScheme.Door.UnAssigned;
                    line2.Stroke = fpSettings.instance.ColorScheme.Door.UnAssigned;
                    myPath.Stroke = fpSettings.instance.ColorScheme.Door.UnAssigned;
                }
                else
                {
                    line1.Stroke = fpSettings.instance.ColorScheme.Room.InActive;
                    line2.Stroke = fpSettings.instance.ColorScheme.Door.InActive;
                    myPath.Stroke = fpSettings.instance.ColorScheme.Door.InActive;
                }
            }
        }

        protected override void SetActive(bool value)
		{
			base.SetActive(value);
			ChangeColorState(value, fpSettings.instance.ColorScheme.Door.Active);
			if (value){
				// The inner line is thinned to a third of the outer thickness only on activation;
				// deactivating leaves the thickness as it is.
				line2.StrokeThickness = fpSettings.instance.ThicknessWindowOuter / 3;
			}
		}
		
		public override string ToString()
		{
			if (String.IsNullOrEmpty(Name)) {
				// An unnamed door shows the localized door label, plus its tag when the tag is
				// positive, for example the label followed by " 3" for tag 3.
				return fpLanguage.door + ((Tag > 0) ? " " + Tag.ToString(): "");
			}
			else {
				return Name;
			}
		}
        protected override ElementType GetElementTye()
        {
            return ElementType.Door;
        }
    }
}
