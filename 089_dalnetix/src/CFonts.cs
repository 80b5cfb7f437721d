/*
 * Loads text styles and icon placement records from design XML. CFonts.onDesignData goes through
 * the children of the current element, turns each font element into a CFontItem and stores it in a
 * static table keyed by id, where getFont looks it up. CFontItem reads its size, colours and
 * shadow offsets from attributes; names starting with "w." fill the separate Day fields.
 * CIconPixelData only keeps an element's geometry and id as strings.
 */
using System;
using System.Xml;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;

namespace dalnetix
{
	/// <summary>
	/// Colours start from built-in defaults and sizes and offsets from 0; each attribute that is
	/// present replaces its default.
	/// </summary>
	public class CFontItem
	{
		internal Int32 myId;
		internal Int32 mySize;

		internal Color myColor = Color.FromRgb(255, 255, 255);
		internal Color myColorDay = Color.FromRgb(80, 80, 00);

		internal Color myShadowColor = Color.FromRgb(000, 000, 000);
		internal Color myShadowColorDay = Color.FromRgb(255, 255, 255);
		internal Int32 myShadowX;
		internal Int32 myShadowY;
		internal Int32 myShadowXDay;
		internal Int32 myShadowYDay;

		public Int32 ID
		{
			get { return myId; }
		}

		public Int32 Size
		{
			get { return mySize; }
		}

		public Color Color
		{
			get { return myColor; }
		}

		public Color ShadowColor
		{
			get { return myShadowColor; }
		}

		public Int32 ShadowX
		{
			get { return myShadowX; }
		}

		public Int32 ShadowY
		{
			get { return myShadowY; }
		}

		public Int32 ShadowXDay
		{
			get { return myShadowXDay; }
		}

		public Int32 ShadowYDay
		{
			get { return myShadowYDay; }
		}

		public CFontItem(XmlReader _xml)
		{
			loadXmlData(_xml);
		}

		private void loadXmlData(XmlReader _xml)
		{
			String attrib;
			// The id attribute is required: Int32.Parse throws when it is missing or not a number.
			// Size and the shadow offsets are parsed just as strictly when present.
			myId = Int32.Parse(_xml.GetAttribute("id"));

			if ((attrib = _xml.GetAttribute("size")) != null)
                mySize = Int32.Parse(attrib);

			if ((attrib = _xml.GetAttribute("color")) != null)
		        myColor = CTools.String2Color(attrib);

			if ((attrib = _xml.GetAttribute("w.color")) != null)
		        myColorDay = CTools.String2Color(attrib);

			if ((attrib = _xml.GetAttribute("shadow_color")) != null)
		        myShadowColor = CTools.String2Color(attrib);

			if ((attrib = _xml.GetAttribute("w.shadow_color")) != null)
				myShadowColorDay = CTools.String2Color(attrib);

			if ((attrib = _xml.GetAttribute("shadow_x")) != null)
                myShadowX = Int32.Parse(attrib);

			if ((attrib = _xml.GetAttribute("shadow_y")) != null)
                myShadowY = Int32.Parse(attrib);

			if ((attrib = _xml.GetAttribute("w.shadow_x")) != null)
                myShadowXDay = Int32.Parse(attrib);

			if ((attrib = _xml.GetAttribute("w.shadow_y")) != null)
                myShadowYDay = Int32.Parse(attrib);
		}
	}

    public static class CFonts
	{
		/// <summary>
		/// Asking for an id that was never loaded throws KeyNotFoundException.
		/// </summary>
		public static CFontItem getFont(Int32 _id)
		{
			return hFonts[_id];
		}

		/// <summary>
		/// Reading stops at the first end tag with the starting element's name. A font whose id
		/// repeats replaces the earlier entry, and an empty element adds nothing.
		/// </summary>
		public static void onDesignData(XmlReader _xml)
		{
			if (!_xml.IsEmptyElement)
			{
				string name = _xml.Name;

				while (_xml.Read())
				{
					if ((_xml.NodeType == XmlNodeType.EndElement) && (_xml.Name == name))
					{
						break;
					}

					if (_xml.NodeType == XmlNodeType.Element)
					{
						String xmlName = _xml.Name;
						if (xmlName == "font")
						{
							CFontItem font = new CFontItem(_xml);
							hFonts[font.myId] = font;
						}
					}
				}
			}
		}

		private static Dictionary<Int32, CFontItem> hFonts = new Dictionary<Int32, CFontItem>();
	}

    /// <summary>
    /// Missing attributes stay null, and nothing is parsed here.
    /// </summary>
    public class CIconPixelData {

        internal string myLeft;
        internal string myTop;
        internal string myWidth;
        internal string myHeight;
        internal string myId;

        public CIconPixelData( XmlReader _xml ) {
            loadXmlData( _xml );
        }

        private void loadXmlData( XmlReader _xml ) {

            string attrib;

            if( (attrib = _xml.GetAttribute( "left" )) != null )
                myLeft = attrib;

            if( (attrib = _xml.GetAttribute( "top" )) != null )
                myTop = attrib;

            if( (attrib = _xml.GetAttribute( "width" )) != null )
                myWidth = attrib;

            if( (attrib = _xml.GetAttribute( "height" )) != null )
                myHeight = attrib;

            if( (attrib = _xml.GetAttribute( "id" )) != null )
                myId = attrib;
        }
    }
}
