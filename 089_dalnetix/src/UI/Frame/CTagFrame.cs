/*
 * Frame that shows the live value of one data tag whose ID comes from configuration XML. The
 * change callback is registered when the element raises Loaded after Start and is released on
 * Stop. Updates for that tag are written to the first value text, either as a number formatted
 * with DatumFormat or as the received text.
 */
using System.Windows;
using System.Xml;
using dalnetix.Data;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Frame
{
    /// <summary>
    /// - UI layer -
    /// </summary>
    public abstract class CTagFrame : CBasicFrame
    {
        #region Members

        private RoutedEventHandler loadHandler;

        #endregion Members

        #region Construction

        public CTagFrame(XmlReader xml) : base(xml)
        {
            DatumFormat = "G";
            // configuration was already built by the most-derived LoadConfigurationData during the
            // base constructor. If the cast fails, Tag1 is a new, unconfigured Tag.
            Configuration tagFrameConfiguration = configuration as Configuration;
            Tag1 = tagFrameConfiguration != null ? tagFrameConfiguration.Tag1 : new Tag();
            // Kept in a field so Stop detaches the same delegate instance that Start attached.
            loadHandler = new RoutedEventHandler(OnLoad);
        }

        #endregion Construction

        #region Properties

        public Tag Tag1 { get; set; }

        public string DatumFormat { get; protected set; }

        #endregion Properties

        #region Methods

        public override void Start()
        {
            base.Start();
            Loaded += loadHandler;
        }

        protected override void LoadConfigurationData(XmlReader xml)
        {
            if (configuration == null) configuration = new Configuration(xml);
        }

        /// <summary>
        /// Registration happens on Loaded rather than in Start, so callbacks begin only after the
        /// element has been loaded.
        /// </summary>
        protected virtual void OnLoad(object sender, RoutedEventArgs args)
        {
            Tag1.Register(OnTag1Changed);
        }

        public override void Stop()
        {
            Tag1.Release(OnTag1Changed);
            Loaded -= loadHandler;
            base.Stop();
        }

        /// <summary>
        /// Notifications for other tag IDs are ignored. An empty text marks a numeric update; for
        /// example, 12.5 with "G" shows "12.5". Any non-empty text is stored and shown as is.
        /// </summary>
        protected virtual void OnTag1Changed(int tagID, double numericValue, string textValue)
        {
            if (tagID == Tag1.ID)
            {
                if (string.IsNullOrEmpty(textValue))
                {
                    Tag1.Value = numericValue;
                    ValueString[0]._text = Tag1.Value.ToString(DatumFormat);
                }
                else
                {
                    Tag1.Text = textValue;
                    ValueString[0]._text = Tag1.Text;
                }
            }
        }

        #endregion Methods

        #region Classes

        public new class Configuration : CBasicFrame.Configuration
        {
            private Tag tag1 = new Tag();

            public Configuration(XmlReader xml) : base(xml) { }

            public Tag Tag1 { get { return tag1; } }

            /// <summary>
            /// co1 is tried first and ko1 only when co1 is missing or not an integer; if neither
            /// parses, the tag ID is 0.
            /// </summary>
            public override void LoadData(XmlReader xml)
            {
                base.LoadData(xml);
                if (xml.HasAttributes)
                {
                    int tagID = 0;
                    if (!int.TryParse(xml.GetAttribute("co1"), out tagID))
                        int.TryParse(xml.GetAttribute("ko1"), out tagID);
                    Tag1.ID = tagID;
                }
            }
        }
        #endregion Classes
    }
}
