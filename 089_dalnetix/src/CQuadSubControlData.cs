/*
 * Reads one XML element that describes a sub-control's layout. It takes top, left, width and
 * height from the attributes, plus child elements for two action buttons, a left and a right
 * button, a text and a background icon. Parsing happens at once in the constructor. Each
 * recognised child is handed to its data class; for the text and background, the left and width
 * strings are also parsed into integers. Missing or non-integer values stay 0, and a self-closing
 * element leaves every field at its default.
 */
using System;
using System.Xml;

namespace dalnetix
{
    public class CQuadSubControlData
    {
        #region Public Instance Properties

        /// <summary>
        /// Taken from the element's attributes; each stays 0 when absent or not an integer.
        /// </summary>
        internal int top = 0;
        internal int left = 0;
        internal int width = 0;
        internal int height = 0;

        #endregion Public Instance Properties

        #region Internal Instance Fields

        internal CButtonData leftButtonData = null;
        internal CButtonData rightButtonData = null;
        internal CTextData textData = null;
        internal CIconVectorData backgroundIconData = null;

        #endregion Internal Instance Fields

        #region Private Instance Fields

        /// <summary>
        /// Exposed read-only through ActionButton1Data and ActionButton2Data.
        /// </summary>
        private CButtonData actionButton1Data = null;
        private CButtonData actionButton2Data = null;

        /// <summary>
        /// Parsed from the ico_bg and txt children. TryParse writes 0 on failure, so a bad value
        /// resets them to 0.
        /// </summary>
        private int backgroundLeft = 0;
        private int backgroundWidth = 0;
        private int textLeft = 0;
        private int textWidth = 0;

        #endregion Private Instance Fields

        #region Constructors and Destructors

        public CQuadSubControlData(XmlReader xml)
        {
            this.LoadData(xml);
        }

        #endregion Constructors and Destructors

        #region Internal Instance Properties

        internal CButtonData ActionButton1Data
        {
            get { return actionButton1Data; }
        }

        internal CButtonData ActionButton2Data
        {
            get { return actionButton2Data; }
        }

        internal int BackgroundLeft
        {
            get { return backgroundLeft; }
        }

        internal int BackgroundWidth
        {
            get { return backgroundWidth; }
        }

        internal int TextLeft
        {
            get { return textLeft; }
        }

        internal int TextWidth
        {
            get { return textWidth; }
        }

        #endregion Internal Instance Properties

        #region Private Instance Methods

        /// <summary>
        /// ReadSubtree keeps reading inside this element. Disposing that reader leaves the caller's
        /// reader at the end of the element, so the caller can continue with its siblings.
        /// </summary>
        private void LoadData(XmlReader data)
        {
            using (XmlReader reader = data.ReadSubtree())
            {
                // Moves onto the element itself so its attributes can be read.
                reader.MoveToContent();

                // A self-closing element is skipped completely, attributes included.
                if (!reader.IsEmptyElement)
                {
                    if (reader.HasAttributes)
                    {
                        // One temporary is reused for every attribute; each field is assigned only
                        // when its own parse succeeds.
                        int tempInt = 0;


                        if (Int32.TryParse(reader.GetAttribute("top"), out tempInt) == true)
                            top = tempInt;

                        if (Int32.TryParse(reader.GetAttribute("left"), out tempInt) == true)
                            left = tempInt;

                        if (Int32.TryParse(reader.GetAttribute("width"), out tempInt) == true)
                            width = tempInt;

                        if (Int32.TryParse(reader.GetAttribute("height"), out tempInt) == true)
                            height = tempInt;
                    }

                    // Walks every descendant, so the names are matched at any depth. A later
                    // element with the same name replaces the earlier one.
                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (reader.Name)
                                {
                                    case "btn_action1":
                                        actionButton1Data = new CButtonData(reader);
                                        break;
                                    case "btn_action2":
                                        actionButton2Data = new CButtonData(reader);
                                        break;
                                    // neue left Button Instanz wird erstellt
                                    case "btn_left":
                                        leftButtonData = new CButtonData(reader);
                                        break;
                                    // neue right Button Instanz wird erstellt
                                    case "btn_right":
                                        rightButtonData = new CButtonData(reader);
                                        break;
                                    case "txt":
                                        textData = new CTextData(reader);

                                        // These stay strings in the text data; the integer copies
                                        // are kept here for the TextLeft and TextWidth properties.
                                        Int32.TryParse(textData.myLeft, out textLeft);
                                        Int32.TryParse(textData.myWidth, out textWidth);
                                        break;
                                    case "ico_bg":
                                        backgroundIconData = new CIconVectorData(reader);

                                        Int32.TryParse(backgroundIconData.myLeft, out backgroundLeft);
                                        Int32.TryParse(backgroundIconData.myWidth, out backgroundWidth);
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
        }

        #endregion Private Instance Methods
    }
}
