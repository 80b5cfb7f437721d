/*
 * Builds a clickable tile that shows an optional icon, a caption, and either one value text or two
 * to three label/value lines, using shared design XML and per-frame configuration XML. The static
 * LoadDesignData must run before any frame is started; otherwise Start fails and only logs the
 * error. On Start, the base class first creates the click area. CreateComponents then places the
 * icon, caption and values on that area, using the data picked by Design and DisplayType.
 * ApplyCustomDesignData and ApplyConfigurationData refine the result afterwards. Stop clears these
 * components first and the base click area last.
 */
using dalnetix.Core.Extension;
using dalnetix.UI.Cell;
using dalnetix.UI.Panel;
using System;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Frame
{
    public abstract class CBasicFrame : CClickableFrame
    {
        #region Members       

        /// <summary>
        /// Design data shared by every frame on the default grid. LoadDesignData fills it once and
        /// also hands it to the CClickableFrame and CFrame statics when those are still empty, so
        /// all three levels read the same parsed element.
        /// </summary>
        protected static Data data;
        /// <summary>
        /// Separate design data for the Grid_1x3 layout. It is never copied into the base-class
        /// statics, so the click area and overlay still come from the default data.
        /// </summary>
        protected static Data data_1x3;

        protected Configuration configuration;

        private CIconVector myIcon;
        private CText myLabelCaption;
        /// <summary>
        /// Sized for at most three lines. With a single display only ValueString[0] is filled and
        /// ValueLabel stays empty.
        /// </summary>
        private CText[] myValueLabel = new CText[3];
        private CText[] myValueString = new CText[3];
        /// <summary>
        /// CreateComponents reads this to choose between one value text and a set of lines, so
        /// subclasses must set it before Start runs.
        /// </summary>
        protected DISPLAY_TYPE DisplayType = DISPLAY_TYPE.dtSingle;
        private CLine[] lines;
        private const byte valueStringNumber = 3;
        #endregion Members

        #region Construction

        /// <summary>
        /// LoadConfigurationData is virtual and runs here, before any derived constructor body.
        /// Virtual dispatch calls only the most-derived override, which creates the matching
        /// Configuration subtype, so derived constructors can already read configuration.
        /// </summary>
        public CBasicFrame(XmlReader xml) 
        {
            Design = Tiler<CFrame>.Design.Grid_2x3;
            LoadConfigurationData(xml);
        }

        #endregion Construction

        #region Properties

        public int ID { get; protected set; }

        public CIconVector Icon { get { return myIcon; } set { myIcon = value; } }
        public CText LabelCaption { get { return myLabelCaption; } set { myLabelCaption = value; } }
        public CText[] ValueLabel { get { return myValueLabel; } set { myValueLabel = value; } }
        public CText[] ValueString { get { return myValueString; } }
        public CLine[] Lines { get { return lines; } set { lines = value; } }

        protected Tiler<CFrame>.Design Design { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Grid_1x3 fills data_1x3 and every other design fills the default data. Each slot is
        /// parsed only on its first call; later calls ignore the reader.
        /// </summary>
        public static void LoadDesignData(XmlReader xml, Tiler<CFrame>.Design design)
        {
            switch (design)
            {
                default:
                    LoadDesignData(xml);
                    break;
                case Tiler<CFrame>.Design.Grid_1x3:
                    LoadDesignData_1x3(xml);
                    break;
            }
        }

        private static void LoadDesignData(XmlReader xml)
        {
            if (data == null) data = new Data(xml);
            if (CClickableFrame.data == null) CClickableFrame.data = data;
            if (CFrame.data == null) CFrame.data = data;
        }

        private static void LoadDesignData_1x3(XmlReader xml)
        {
            if (data_1x3 == null) data_1x3 = new Data(xml);
        }

        protected virtual void LoadConfigurationData(XmlReader xml)
        {
            if (configuration == null) configuration = new Configuration(xml);
        }

        /// <summary>
        /// Order matters: base.Start builds the click area and highlight, the components are then
        /// laid out on that area, and configuration is applied last so its caption replaces the
        /// design text. Exceptions are logged and swallowed, which leaves whatever was created so
        /// far.
        /// </summary>
        public override void Start()
        {
            base.Start();
            try
            {
                switch (Design)
                {
                    case Tiler<CFrame>.Design.Grid_1x3:
                        // The 1x3 tile spans two cells, so the area and highlight are widened; for
                        // example, a 120-wide area becomes 240. Both are recreated on every Start,
                        // so the doubling does not accumulate across restarts.
                        if (Area != null) Area.Size((int)(Area.Width * 2), (int)Area.Height);
                        if (HightlightBackground != null) HightlightBackground._width *= 2;
                        CreateComponents(data_1x3);
                        break;
                    default:
                        CreateComponents(data);
                        break;
                }
                ApplyCustomDesignData();
                ApplyConfigurationData();
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        private void CreateComponents(Data data)
        {
            if (data.IconData != null)
            {
                myIcon = new CIconVector(data.IconData);
                myIcon.run(Area);
            }
            if (data.CaptionData != null)
            {
                myLabelCaption = new CText(data.CaptionData);
                myLabelCaption.run(Area);
            }
            switch (DisplayType)
            {
                case DISPLAY_TYPE.dtSingle:
                    if (data.ValueData != null)
                    {
                        myValueString[0] = new CText(data.ValueData);
                        myValueString[0].run(Area);
                    }
                    break;
                case DISPLAY_TYPE.dtDouble:
                case DISPLAY_TYPE.dtTriple:
                    // The numeric value of DisplayType is passed as the line count. Each line's
                    // Label/Value pair is copied into the three-slot arrays, so at most three
                    // lines fit.
                    lines = CLine.CreateLines(Area, data.LineData, (int)DisplayType, data.LineData.Orientation);
                    for (byte line = 0; line < lines.Length; line++)
                    {
                        myValueLabel[line] = lines[line].Label;
                        myValueString[line] = lines[line].Value;
                    }
                    break;
            }
        }

        /// <summary>
        /// Hook for subclasses, called after components exist and before configuration is applied.
        /// </summary>
        protected virtual void ApplyCustomDesignData() { }

        /// <summary>
        /// Without configuration, ID stays 0 and the caption keeps its design text.
        /// </summary>
        protected virtual void ApplyConfigurationData()
        {
            if (configuration != null)
            {
                ID = configuration.ID;
                if (LabelCaption != null) LabelCaption._text = configuration.Caption;
            }
        }

        /// <summary>
        /// Fields are nulled so the next Start builds new components. Multi-line texts belong to
        /// the lines and are released by ClearLines. base.Stop runs in finally, so the click area
        /// is removed even if a clear throws.
        /// </summary>
        public override void Stop()
        {
            try
            {
                if (myIcon != null)
                {
                    myIcon.clear();
                    myIcon = null;
                }
                if (myLabelCaption != null)
                {
                    myLabelCaption.clear();
                    myLabelCaption = null;
                }
                if (DisplayType == DISPLAY_TYPE.dtSingle && myValueString[0] != null)
                {
                    myValueString[0].clear();
                    myValueString[0] = null;
                }
                CLine.ClearLines(Area, lines);
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
            finally
            {
                base.Stop();
            }
        }

        #endregion Methods

        #region Classes

        /// <summary>
        /// Reads the frame element's own attributes. A missing or non-numeric id leaves ID at 0,
        /// and a missing name or icon leaves null. The virtual LoadData is called from the
        /// constructor, so overrides call base first and then read their extra attributes from the
        /// same element.
        /// </summary>
        public class Configuration
        {
            public Configuration(XmlReader xml) { LoadData(xml); }

            public int ID { get; protected set; }
            public string Caption { get; set; }
            public string Icon { get; protected set; }

            public virtual void LoadData(XmlReader xml)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    int id = 0;
                    if (int.TryParse(xml.GetAttribute("id"), out id)) { ID = id; }
                    Caption = xml.GetAttribute("name");
                    Icon = xml.GetAttribute("icon");
                }
            }
        }

        protected class Data : CClickableFrame.Data
        {
            public Data(XmlReader xml) : base(xml) { }

            public CTextData CaptionData { get; protected set; }
            public CTextData ValueData { get; protected set; }
            public CIconVectorData IconData { get; protected set; }
            public CLine.Data LineData { get; protected set; }

            /// <summary>
            /// Receives one child-element subtree at a time from CFrame.Data.LoadData, and the
            /// first Read lands on that child itself. Known names fill the matching data, and a
            /// later element with the same name replaces the earlier value. Any other element is
            /// passed as its own subtree to CClickableFrame.Data, which picks out click_area.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "txt_caption":
                                    CaptionData = new CTextData(xml);
                                    break;
                                case "txt_value":
                                    ValueData = new CTextData(xml);
                                    break;
                                case "icon":
                                    IconData = new CIconVectorData(xml);
                                    break;
                                case "line":
                                    using (XmlReader xmlLine = xml.ReadSubtree()) LineData = new CLine.Data(xmlLine);
                                    break;
                                default:
                                    using (XmlReader xmlReader = xml.ReadSubtree()) base.LoadDataAdditions(xmlReader);
                                    break;
                            }
                            break;
                    }
                }
            }
        }
        #endregion Classes
    }
}
