/*
 * Holds the styling of a text element as the raw attribute strings of its XML, without parsing
 * them, for other code to convert. Attributes prefixed with "w." are kept in the matching Day
 * fields, and an absent attribute leaves its field null. Clone returns a separate object with
 * every field copied.
 */
namespace dalnetix
{
    using System;
    using System.Xml;

    public class CTextData
    {
        internal String myLeft;
        internal String myTop;
        internal String mySize;
        internal String myWidth;

        private String myAlign;
        private String myFont;

        private String myColor;
        private String myColorDay;

        internal String myText;

        internal String myShadowColor;
        internal String myShadowColorDay;

        internal String myShadowX;
        internal String myShadowY;
        internal String myShadowXDay;
        internal String myShadowYDay;
        //--------------------------------------------------------------------------------------------------
        public CTextData(XmlReader xml)
        {
            // Reads only the attributes of the current element and does not advance the reader.
            loadXmlData(xml);
        }
        //------------------------------------------------------------------------------------------------
        public CTextData(int left, int top, int width, int font, int align)
        {
            // Numbers are stored as decimal strings to match the XML form; the color, text, size
            // and shadow fields stay null.
            myLeft = left.ToString();
            myTop = top.ToString();
            myWidth = width.ToString();

            myFont = font.ToString();
            myAlign = align.ToString();
        }
        //--------------------------------------------------------------------------------------------------
        public CTextData() { }

        //--------------------------------------------------------------------------------------------------
        public CTextData Clone()
        {
            // All fifteen fields are copied, and because strings are immutable, changing the clone
            // through its setters leaves the source unchanged.
            return new CTextData()
            {
                myLeft = myLeft,
                myTop = myTop,
                myWidth = myWidth,
                myAlign = myAlign,
                myFont = myFont,
                myColor = myColor,
                myColorDay = myColorDay,
                myText = myText,
                mySize = mySize,
                myShadowColor = myShadowColor,
                myShadowColorDay = myShadowColorDay,
                myShadowX = myShadowX,
                myShadowY = myShadowY,
                myShadowXDay = myShadowXDay,
                myShadowYDay = myShadowYDay
            };
        }

        //--------------------------------------------------------------------------------------------------
        public String Align { get { return myAlign; } set { myAlign = value; } }
        public String Font { get { return myFont; } set { myFont = value; } }
        public String Color { get { return myColor; } set { myColor = value; } }
        public String ColorDay { get { return myColorDay; } set { myColorDay = value; } }
        /// <summary>
        /// _text has no setter, so outside this assembly the text can come only from the XML or a
        /// clone.
        /// </summary>
        public String _text { get { return myText; } }
        public String Left { get { return myLeft; } set { myLeft = value; } }
        public String Width { get { return myWidth; } set { myWidth = value; } }

        //---------------------------------------------------------------------------------------
        private void loadXmlData(XmlReader xml)
        {
            myLeft = xml.GetAttribute("left");
            myTop = xml.GetAttribute("top");
            myWidth = xml.GetAttribute("width");
            myAlign = xml.GetAttribute("align");
            myFont = xml.GetAttribute("font");
            myColor = xml.GetAttribute("color");
            // The day variants w.color, w.shadow_color, w.shadow_x and w.shadow_y fill the Day
            // fields alongside their plain counterparts.
            myColorDay = xml.GetAttribute("w.color");
            myText = xml.GetAttribute("text");
            mySize = xml.GetAttribute("size");
            myShadowColor = xml.GetAttribute("shadow_color");
            myShadowColorDay = xml.GetAttribute("w.shadow_color");
            myShadowX = xml.GetAttribute("shadow_x");
            myShadowY = xml.GetAttribute("shadow_y");
            myShadowXDay = xml.GetAttribute("w.shadow_x");
            myShadowYDay = xml.GetAttribute("w.shadow_y");
        }
    }
}
