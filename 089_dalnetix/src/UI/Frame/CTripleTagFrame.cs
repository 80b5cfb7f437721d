/*
 * Extends the two-tag frame with a third tag whose ID comes from the co3 or ko3 attribute. Its
 * callback is registered in OnLoad after the base tags and released in Stop before the base
 * releases its own. OnTag3Changed only stores the value or text and leaves display to subclasses.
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
    public abstract class CTripleTagFrame : CTwinTagFrame
    {
        #region Construction

        public CTripleTagFrame(XmlReader xml) : base(xml)
        {
            // configuration was created by the most-derived LoadConfigurationData during the base
            // constructor. If it is not this Configuration type, Tag3 is a new, unbound Tag.
            Configuration tripleTagFrameConfiguration = configuration as Configuration;
            Tag3 = tripleTagFrameConfiguration != null ? tripleTagFrameConfiguration.Tag3 : new Tag();
        }

        #endregion Construction

        #region Properties

        public Tag Tag3 { get; set; }

        #endregion Properties

        #region Methods

        protected override void LoadConfigurationData(XmlReader xml)
        {
            if (configuration == null) configuration = new Configuration(xml);
        }
        
        protected override void OnLoad(object sender, RoutedEventArgs args)
        {
            base.OnLoad(sender, args);
            Tag3.Register(OnTag3Changed);
        }

        public override void Stop()
        {
            Tag3.Release(OnTag3Changed);
            base.Stop();
        }

        /// <summary>
        /// Ignores other tag IDs. An empty text means a numeric update; otherwise the text replaces
        /// the stored text. Nothing on screen changes here.
        /// </summary>
        protected virtual void OnTag3Changed(int tagID, double numericValue, string textValue)
        {
            if (tagID == Tag3.ID)
            {
                if (string.IsNullOrEmpty(textValue))
                {
                    Tag3.Value = numericValue;
                }
                else
                {
                    Tag3.Text = textValue;
                }
            }
        }

        #endregion Methods

        #region Classes
        public new class Configuration : CTwinTagFrame.Configuration
        {
            private Tag tag3 = new Tag();

            public Configuration(XmlReader xml) : base(xml) { }

            public Tag Tag3 { get { return tag3; } }

            /// <summary>
            /// Runs after the base has read the other tags from the same element. co3 takes
            /// precedence over ko3, and if neither parses the ID is 0.
            /// </summary>
            public override void LoadData(XmlReader xml)
            {
                base.LoadData(xml);
                if (xml.HasAttributes)
                {
                    int tagID = 0;
                    if (!int.TryParse(xml.GetAttribute("co3"), out tagID))
                        int.TryParse(xml.GetAttribute("ko3"), out tagID);
                    Tag3.ID = tagID;
                }
            }
        }
        #endregion Classes
    }
}
