/*
 * Base canvas for every tile in a Tiler grid. It declares the Start/Stop lifecycle subclasses
 * implement, a localization hook, and configuration mode, in which a lazily loaded overlay covers
 * the frame and input is disabled. Its nested Data parses the position and size attributes of a
 * design element and hands each child element to subclasses as a separate subtree.
 */
using Selsatia.Common.L10N;
using dalnetix.UI.Extension;
using dalnetix.UI.Panel;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Frame
{
    /// <summary>
    /// - UI layer -
    /// Destination: Control.         
    /// </summary>
    public abstract class CFrame : Canvas, ILocalizable
    {
        #region Members

        protected static Data data;

        #endregion Members

        #region Construction

        public CFrame()
        {
            this.Disable();
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Null when the parent is missing or is not a Tiler&lt;CFrame&gt;.
        /// </summary>
        public Tiler<CFrame> Tiler { get { return this.Parent as Tiler<CFrame>; } }

        public Canvas Overlay { get; protected set; }

        #endregion Properties

        #region Methods

        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null) data = new Data(xml);
        }

        public abstract void Start();

        public abstract void Stop();

        public virtual void Localize() { }

        /// <summary>
        /// The overlay is loaded once and reused. Enabling adds it to the children and sets
        /// IsEnabled to false; disabling removes it and sets IsEnabled back to true. The static
        /// data must be loaded first, because it names the overlay graphic.
        /// </summary>
        public virtual void OnConfigurationMode(bool enable)
        {
            LoadConfigurationOverlay();
            if (enable) Children.Add(Overlay);
            else Children.Remove(Overlay);
            IsEnabled = !enable;
        }

        protected virtual void LoadConfigurationOverlay()
        {
            if (Overlay == null) Overlay = GraphicsLoader.Load(data.ConfigurationBackgroundName); ;
        }

        #endregion Methods        

        #region Classes

        protected class Data
        {
            #region Members

            private int left;
            private int top;
            private int width;
            private int height;

            #endregion Members

            #region Construction

            public Data(XmlReader xml) { LoadData(xml); }

            #endregion Construction

            #region Properties

            public string ConfigurationBackgroundName { get; protected set; }

            public int Left { get { return left; } }
            public int Top { get { return top; } }
            public int Width { get { return width; } }
            public int Height { get { return height; } }

            #endregion Properties

            #region Methods

            /// <summary>
            /// Any attribute that is missing or not an integer leaves its field at 0, since
            /// TryParse writes 0 on failure. Each direct child element then goes to
            /// LoadDataAdditions as a subtree; disposing that reader moves the outer reader to the
            /// element's end, so nested elements never reach this loop directly.
            /// </summary>
            protected void LoadData(XmlReader xml)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    ConfigurationBackgroundName = xml.GetAttribute("config_bg");
                    int.TryParse(xml.GetAttribute("left"), out left);
                    int.TryParse(xml.GetAttribute("top"), out top);
                    int.TryParse(xml.GetAttribute("width"), out width);
                    int.TryParse(xml.GetAttribute("height"), out height);
                    LoadAttributeAdditions(xml);
                }
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            using (XmlReader xmlDesign = xml.ReadSubtree()) LoadDataAdditions(xmlDesign);
                            break;
                    }
                }
            }

            /// <summary>
            /// Subclass hooks: the first sees the root element with its attributes, the second sees
            /// one child element at a time.
            /// </summary>
            protected virtual void LoadAttributeAdditions(XmlReader xml) { }
            protected virtual void LoadDataAdditions(XmlReader xml) { }

            #endregion Methods
        }

        #endregion Classes
    }
}
