/*
 * Models a window on a wall as a sector that owns a list of fpBlend blinds and is drawn as an
 * outer line1 and an inner line2 on the floorplan canvas. It reads and writes its "window" XML
 * element together with the nested blends. It also passes wall changes, activation and geometry
 * recalculation on to every blend. Colors come from the fpSettings scheme, and Draw picks them by
 * priority: selected, then active, then unassigned in assign mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Xml;
using System.Windows.Controls;
using floorplan.Resources;

namespace Selsatia.QC.Floorplan
{
    public class fpWindow : fpSector
    {
        /// <summary>
        /// Blinds of this window, kept in the order they were read or appended, which is also the
        /// order in which they are written and drawn.
        /// </summary>
        public List<fpBlend> BlendList;

        private bool blendActive;
        public bool BlendActive
        {
            get { return blendActive; }
            // Setting the property also pushes the value to every blend through SetBlendActive.
            set { SetBlendActive(value);}
    }

    public fpWindow(fpWall wall, double pos, double len) : base(wall, pos, len)
    {
        BlendList = new List < fpBlend > ();
    }

    /// <summary>
    /// Geometry starts at 0,0 and is filled in from the XML by ReadFloorPlan.
    /// </summary>
    public fpWindow(fpWall wall, XmlReader xml): base (wall, 0, 0)
    {
        BlendList = new List<fpBlend>();
        ReadFloorPlan(xml);
    }

    public void ReadFloorPlan(XmlReader xml)
    {
        base.ReadFloorPlan(xml);
        if (xml.HasAttributes)
        {
            // When the attributes are absent, linked defaults to true and tag defaults to 0.
            TaggedDefault = fpComponent.XmlReadBoolean(xml, "linked", true);
            Tag = fpComponent.XmlReadInteger(xml, "tag", 0);
        }
        // Reads until the reader is exhausted and creates one fpBlend for each blend element it
        // meets, passing the reader positioned on that element.
        while (xml.Read())
        {
            switch (xml.NodeType)
            {
                case XmlNodeType.Element:
                switch (xml.Name)
                {
                    case "blend":
                    fpBlend blind = new fpBlend(this, xml);
                    BlendList.Add(blind);
                    break;
                    default:
                    break;
                }
                break;
            }
        }
    }

    public override void WriteFloorPlan(XmlWriter xml)
    {
        xml.WriteStartElement("window");
        if (!string.IsNullOrEmpty(Name))
            xml.WriteAttributeString("name", Name);
        // The "0.0##" format with the invariant culture keeps a dot separator and one to three
        // decimals, so 2 is written as "2.0" and 1.23456 as "1.235".
        xml.WriteAttributeString("pos", Pos.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture));
        xml.WriteAttributeString("width", Length.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture));
        // Boolean ToString writes "True" or "False".
        xml.WriteAttributeString("linked", TaggedDefault.ToString());
        xml.WriteAttributeString("tag", Tag.ToString());
        foreach (var blind in BlendList)
            blind.WriteFloorPlan(xml, BlendList.Count > 1);
        xml.WriteEndElement();
    }

    /// <summary>
    /// Creates a blind spanning the full window length with threshold 50, and registers it both in
    /// BlendList and in the room's ComponentList, so Wall and Wall.Room must already be set.
    /// </summary>
    public fpBlend AppendBlend()
    {
        fpBlend blend = new fpBlend(this, 0, Length);
        blend.Threshold = 50;

        BlendList.Add(blend);
        Wall.Room.ComponentList.Add(blend);

        return(blend);
    }

    public override void Clear()
    {
        foreach (var blend in BlendList)
            blend.Clear();
        
        BlendList.Clear();
        
        // Draw adds line2 to the canvas, so it is taken off here before base.Clear runs.
        if (fpDisplay.Display.Children.Contains(line2))
            fpDisplay.Display.Children.Remove(line2);
        
        base.Clear();
    }

    public void RemoveBlind(fpBlend blind)
    {
        blind.Clear();
        BlendList.Remove(blind);
    }
    
    /// <summary>
    /// Draws the objects on canvas.
    /// </summary>
    public override void Draw(Canvas display, double scale)
    {
        // Base drawing runs first; the strokes are then reset to their defaults, and the state
        // colors below may override them.
        base.Draw(display, scale);
        line1.Stroke = fpSettings.instance.ColorScheme.Wall.InActive;
        line1.StrokeThickness = fpSettings.instance.ThicknessWindowOuter;
        line2.Stroke = active ? fpSettings.instance.ColorScheme.Window.Active : fpSettings.instance.ColorScheme.Window.InActive;
        // The inner line is two thirds of the configured inner thickness (3 gives 2), the same
        // ratio that SetActive uses.
        line2.StrokeThickness = fpSettings.instance.ThicknessWindowInner * 2 / 3;
        foreach (fpBlend blind in BlendList)
            blind.Draw(display, scale);

        if (!display.Children.Contains(line2))
            display.Children.Add(line2);

        // Only the first matching state applies: selected beats active, active beats unassigned,
        // and the unassigned color shows only in assign mode.
        if (Selected)
            ChangeColorState(true, fpSettings.instance.ColorScheme.Window.Selected);
        else if (Active)
            ChangeColorState(true, fpSettings.instance.ColorScheme.Window.Active);
        else if (UnAssigned && fpSettings.AssignMode)
            ChangeColorState(true, fpSettings.instance.ColorScheme.Window.UnAssigned);   
    }

    public override void Draw()
    {
        Draw(fpDisplay.Display, fpDisplay.Scale);            
    }
    
        protected override void ChangeColorState(bool highlighted, Brush color)
        {
            if (highlighted)
            {
                line1.Stroke = color;
                line2.Stroke = color;
            }
            else
            {
                // When a window is not highlighted, a linked window in assign mode takes the
                // unassigned color on both lines.
                if (fpSettings.AssignMode && TaggedDefault)
                {
                    line1.Stroke = fpSettings.instance.ColorScheme.Window.UnAssigned;
                    line2.Stroke = fpSettings.instance.ColorScheme.Window.UnAssigned;
                }
                else
                {
                    line1.Stroke = fpSettings.instance.ColorScheme.Wall.InActive;
                    line2.Stroke = fpSettings.instance.ColorScheme.Window.InActive;
                }
            }
        }

    protected override void SetActive(bool value)
    {    
        base.SetActive(value);
        if (value)
        {
            line1.Stroke = fpSettings.instance.ColorScheme.Window.Active;
            // An active window hides its inner line, so only the outer line shows the active
            // color.
            line2.Stroke = Brushes.Transparent;
            line2.StrokeThickness = fpSettings.instance.ThicknessWindowInner * 2 / 3;
        }
        else
        {
            line1.Stroke = fpSettings.instance.ColorScheme.Wall.InActive;
            line2.Stroke = fpSettings.instance.ColorScheme.Window.InActive;
            line2.StrokeThickness = fpSettings.instance.ThicknessWindowInner * 2 / 3;
        }
    }

    protected override void SetWall(fpWall value)
    {
        base.SetWall(value);
        // BlendList is assigned in the constructor body, so if this runs before that body, the
        // list is still null. The guard creates a list so the loop can run, and the constructor
        // later replaces it.
        if (BlendList == null)
            BlendList = new List<fpBlend>();
        foreach (var blend in BlendList)
            blend.Wall = value;
    }

    public void SetBlendActive(bool value)
    {
        blendActive = value;
        foreach (fpBlend blind in BlendList)
            blind.Active = value;
    }

    protected override void Calculate(double scale)
    {
        base.Calculate(scale);
        // The same null guard applies here. Each blend is laid out from line1 and the window's
        // Angle.
        if (BlendList != null)
            foreach (var blend in BlendList)
                blend.Calculate(line1, Angle);
    }

    public override string ToString()
    {        
        // Without a name, the text falls back to the localized window word plus the tag when it is
        // positive: tag 12 gives the word followed by " 12", and tag 0 gives the word alone.
        if (string.IsNullOrEmpty(Name))
            return fpLanguage.window + (Tag > 0 ? " " + Tag.ToString() : "");
        return Name;
    }

    protected override ElementType GetElementTye()
    {
        return ElementType.Window;
    }
    }
}
