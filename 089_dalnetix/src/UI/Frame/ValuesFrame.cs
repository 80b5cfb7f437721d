/*
 * Display-only frame that shows up to three tag values, each formatted with a configured number of
 * decimals and a unit, either as one value or as two or three label/value lines. Start takes the
 * display type from configuration before the base lays out components. ApplyConfigurationData then
 * builds the format strings, can swap captions and labels for localization keys, and marks the
 * click area inactive. Tag callbacks and Localize rewrite the value texts, and tags with ID 0 are
 * unsubscribed once loaded.
 */
using dalnetix.Core.Extension;
using dalnetix.UI.Panel;
using System;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Frame
{
    /// <summary>
    /// Down column: value label in line, text in line
    /// </summary>
    public class ValuesFrame : CTripleTagFrame
    {
        #region Members

        /// <summary>
        /// The configured scale is appended as the decimal count: scale 2 gives "{0:F2} {1}", so
        /// 3.14159 with unit "V" shows "3.14 V".
        /// </summary>
        private const string FormatSpecifier = "F";
        private string datumFormat2;
        private string datumFormat3;
        private string l10nPrefix;
        #endregion Members

        #region Construction

        public ValuesFrame(XmlReader xml) : base(xml) { }
        /// <summary>
        /// The prefix is set after the base constructors finish and is first read in
        /// ApplyConfigurationData during Start.
        /// </summary>
        public ValuesFrame(XmlReader xml, string l10nPrefix) : this(xml) { this.l10nPrefix = l10nPrefix; }

        #endregion Construction

        #region Events

        protected override void OnLoad(object sender, RoutedEventArgs args)
        {
            base.OnLoad(sender, args);
            // The base OnLoad registered all three tags. Those left at ID 0 by configuration are
            // released again, so they deliver no updates.
            if (Tag1.ID == 0) Tag1.Release(OnTag1Changed);
            if (Tag2.ID == 0) Tag2.Release(OnTag2Changed);
            if (Tag3.ID == 0) Tag3.Release(OnTag3Changed);
        }

        #endregion Events

        #region Methods

        public override void Start()
        {
            Configuration valuesFrameConfiguration = configuration as Configuration;
            // Must come before base.Start, which reads DisplayType to choose between one value
            // text and two or three lines.
            if (valuesFrameConfiguration != null) DisplayType = valuesFrameConfiguration.Type;
            base.Start();
        }

        protected override void ApplyConfigurationData()
        {
            base.ApplyConfigurationData();
            if (configuration != null)
            {
                if (CQuadEnvironment._item.UseL10N && !string.IsNullOrEmpty(l10nPrefix))
                {
                    // For example, prefix "values." with ID 7 gives "values.7.name". A tag label
                    // becomes a key only where a label was configured.
                    if (LabelCaption != null) LabelCaption._text = l10nPrefix + ID + ".name";
                    if (!string.IsNullOrEmpty(Tag1.Text)) Tag1.Text = l10nPrefix + ID + ".value.label1";
                    if (!string.IsNullOrEmpty(Tag2.Text)) Tag2.Text = l10nPrefix + ID + ".value.label2";
                    if (!string.IsNullOrEmpty(Tag3.Text)) Tag3.Text = l10nPrefix + ID + ".value.label3";
                }
                Icon._icon = configuration.Icon;
                // With Active false, CClickableFrame.OnConfigurationMode leaves the area's
                // IsEnabled alone.
                Area.Active = false;
                Configuration valuesFrameConfiguration = configuration as Configuration;
                if (valuesFrameConfiguration != null)
                {
                    Icon._icon = valuesFrameConfiguration.Icon;
                    // DatumFormat now holds a composite format for string.Format instead of the
                    // plain "G" set by CTagFrame, and every Tag1 write in this class uses
                    // string.Format.
                    DatumFormat = "{0:" + FormatSpecifier + valuesFrameConfiguration.Scale1 + "} {1}";
                    datumFormat2 = "{0:" + FormatSpecifier + valuesFrameConfiguration.Scale2 + "} {1}";
                    datumFormat3 = "{0:" + FormatSpecifier + valuesFrameConfiguration.Scale3 + "} {1}";
                }
            }
        }

        protected override void LoadConfigurationData(XmlReader xml)
        {
            if (configuration == null) configuration = new Configuration(xml);
        }

        public override void Localize()
        {
            base.Localize();
            // Skipped until the element is initialized. Each case rewrites only the texts that
            // exist for that display type.
            if (IsInitialized)
            {
                switch (DisplayType)
                {
                    case DISPLAY_TYPE.dtSingle:
                        ValueString[0]._text = string.Format(DatumFormat, Tag1.Value, Tag1.Unit);
                        break;

                    case DISPLAY_TYPE.dtDouble:
                        Lines[0].Value._text = string.Format(DatumFormat, Tag1.Value, Tag1.Unit);
                        Lines[1].Value._text = string.Format(datumFormat2, Tag2.Value, Tag2.Unit);
                        break;

                    case DISPLAY_TYPE.dtTriple:
                        Lines[0].Value._text = string.Format(DatumFormat, Tag1.Value, Tag1.Unit);
                        Lines[1].Value._text = string.Format(datumFormat2, Tag2.Value, Tag2.Unit);
                        Lines[2].Value._text = string.Format(datumFormat3, Tag3.Value, Tag3.Unit);
                        break;
                }
            }
        }

        /// <summary>
        /// Unlike CTagFrame, tagID is not compared; the update applies whenever this callback runs.
        /// With two or three lines, a numeric update also refreshes the label from Tag1.Text, which
        /// may hold a localization key.
        /// </summary>
        protected override void OnTag1Changed(int tagID, double numericValue, string textValue)
        {
            if (string.IsNullOrEmpty(textValue))
            {
                Tag1.Value = numericValue;
                if (DisplayType > DISPLAY_TYPE.dtSingle) ValueLabel[0]._text = Tag1.Text;
                ValueString[0]._text = string.Format(DatumFormat, numericValue, Tag1.Unit);
            }
            else
            {
                Tag1.Text = textValue;
                ValueString[0]._text = Tag1.Text;
            }
        }

        /// <summary>
        /// Writes Lines[1] directly, so it needs a dtDouble or dtTriple layout. A numeric update
        /// also refreshes that line's label from Tag2.Text.
        /// </summary>
        protected override void OnTag2Changed(int tagID, double numericValue, string textValue)
        {
            if (string.IsNullOrEmpty(textValue))
            {
                Tag2.Value = numericValue;
                Lines[1].Label._text = Tag2.Text;
                Lines[1].Value._text = string.Format(datumFormat2, numericValue, Tag2.Unit);
            }
            else
            {
                Tag2.Text = textValue;
                Lines[1].Value._text = Tag2.Text;
            }
        }

        /// <summary>
        /// Same as OnTag2Changed for the third line, which exists only with dtTriple.
        /// </summary>
        protected override void OnTag3Changed(int tagID, double numericValue, string textValue)
        {
            if (string.IsNullOrEmpty(textValue))
            {
                Tag3.Value = numericValue;
                Lines[2].Label._text = Tag3.Text;
                Lines[2].Value._text = string.Format(datumFormat3, numericValue, Tag3.Unit);
            }
            else
            {
                Tag3.Text = textValue;
                Lines[2].Value._text = Tag3.Text;
            }
        }

        /// <summary>
        /// Clicks have no effect on this frame.
        /// </summary>
        protected override void Show(Point point) { }

        #endregion Methods

        #region Classes

        protected class Configuration : CTripleTagFrame.Configuration
        {
            #region Members

            private byte scale1;
            private byte scale2;
            private byte scale3;
            private DISPLAY_TYPE type = DISPLAY_TYPE.dtSingle;

            #endregion Members

            #region Construction

            public Configuration(XmlReader xml) : base(xml) { }

            #endregion Construction

            #region Properties

            public DISPLAY_TYPE Type { get { return type; } }

            public byte Scale1 { get { return scale1; } }

            public byte Scale2 { get { return scale2; } }

            public byte Scale3 { get { return scale3; } }

            #endregion Properties

            #region Methods

            /// <summary>
            /// displayType is read as a number and shifted by one before parsing into DISPLAY_TYPE,
            /// so "1" is parsed as "2". A missing or non-numeric value is parsed as "1". Any result
            /// outside dtSingle..dtTriple falls back to dtSingle.
            /// </summary>
            public override void LoadData(XmlReader xml)
            {
                base.LoadData(xml);
                if (xml.HasAttributes)
                {
                    int typeValue = 0;

                    int.TryParse(xml.GetAttribute("displayType"), out typeValue);
                    type = type.Parse<DISPLAY_TYPE>((typeValue + 1).ToString(), false);
                    if (type < DISPLAY_TYPE.dtSingle || type > DISPLAY_TYPE.dtTriple) type = DISPLAY_TYPE.dtSingle;

                    // Labels and units are stored on the inherited tags; a missing attribute sets
                    // them to null.
                    Tag1.Text = xml.GetAttribute("label1");
                    Tag2.Text = xml.GetAttribute("label2");
                    Tag3.Text = xml.GetAttribute("label3");
                    Tag1.Unit = xml.GetAttribute("unit1");
                    Tag2.Unit = xml.GetAttribute("unit2");
                    Tag3.Unit = xml.GetAttribute("unit3");

                    // A scale that is missing, non-numeric or outside the byte range becomes 0,
                    // which gives "F0" with no decimals.
                    byte.TryParse(xml.GetAttribute("scale1"), out scale1);
                    byte.TryParse(xml.GetAttribute("scale2"), out scale2);
                    byte.TryParse(xml.GetAttribute("scale3"), out scale3);
                }
            }

            #endregion Methods
        }

        #endregion Classes
    }
}
