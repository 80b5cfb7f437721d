/*
 * Adds a click target and a hidden highlight to a frame, both built on Start from static design
 * data and released on Stop. A click on the area calls the abstract Show with the point, and Mark
 * and Unmark show or collapse the highlight. LoadDesignData parses the static data once and also
 * seeds CFrame's static data when that is empty, so all frames of these types share one area
 * layout.
 */
using dalnetix.UI.Extension;
using System;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Frame
{
    public abstract class CClickableFrame : CFrame, IMarkableCanvas
    {
        #region Members

        /// <summary>
        /// Hides CFrame.data. CBasicFrame.LoadDesignData may fill it with its own derived data
        /// instance.
        /// </summary>
        protected static Data data;

        private CClickArea area;
        private CIconVector hightlightBackground;
        #endregion Members

        #region Construction

        public CClickableFrame() : base() { }

        #endregion Construction

        #region Properties

        protected CClickArea Area { get { return area; } }
        protected CIconVector HightlightBackground { get { return hightlightBackground; } }

        #endregion Properties

        #region Methods

        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null) data = new Data(xml);
            if (CFrame.data == null) CFrame.data = data;
        }

        /// <summary>
        /// There is no base call here because CFrame.Start is abstract. Without a click_area
        /// element nothing is created and Area stays null.
        /// </summary>
        public override void Start()
        {
            try
            {
                if (data.AreaData != null)
                {
                    area = new CClickArea(data.AreaData);
                    Children.Add(area);
                    area.run(Show);
                    // The highlight matches the area size and starts collapsed until Mark is
                    // called.
                    hightlightBackground = CIconVector.create(data.HighlightBackgroundName, data.AreaData.Width, data.AreaData.Height, this);
                    hightlightBackground.Collapse();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Subclasses call this from their own Stop, after clearing their components.
        /// </summary>
        public override void Stop()
        {
            try
            {
                if (area != null)
                {
                    area.clear();
                    Children.Remove(area);
                    area = null;
                }
                if (hightlightBackground != null)
                {
                    hightlightBackground.clear();
                    hightlightBackground = null;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        protected abstract void Show(Point point);

        public void Mark() { if (hightlightBackground != null) hightlightBackground.Enable(); }

        public void Unmark() { if (hightlightBackground != null) hightlightBackground.Collapse(); }


        public override void OnConfigurationMode(bool enable)
        {
            base.OnConfigurationMode(enable);
            // Only an active area is toggled, so a frame that sets Active to false keeps its
            // area's IsEnabled unchanged in configuration mode.
            if (Area != null && Area.Active) Area.IsEnabled = !enable;
        }
        #endregion Methods

        #region Classes
        protected class Data : CFrame.Data
        {
            #region Construction

            public Data(XmlReader xml) : base(xml) { }

            #endregion Construction

            #region Properties

            public CClickAreaData AreaData { get; private set; }

            public string HighlightBackgroundName { get; private set; }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Only click_area matters here. Its ico_mark attribute names the highlight graphic and
            /// is read before CClickAreaData is built from the element.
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
                                case "click_area":
                                    HighlightBackgroundName = xml.GetAttribute("ico_mark");
                                    AreaData = new CClickAreaData(xml);
                                    break;
                            }
                            break;
                    }
                }
            }

            #endregion Methods
        }
        #endregion Classes
    }
}
