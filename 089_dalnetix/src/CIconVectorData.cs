/*
 * Holds the icon name for a CIconVector on top of the base control layout data, either read from
 * XML or set directly.
 */
using System;
using dalnetix.UI;
using System.Xml;
using dalnetix.Core.Extension;

namespace dalnetix
{
	public class CIconVectorData : CBaseControlData
	{
		internal String myId;

		public CIconVectorData()
		{
		}

		public CIconVectorData(XmlReader _xml)
		{
			loadXmlData(_xml);
		}

		/// <summary>
		/// Sets the numeric layout fields and their string forms from the same values.
		/// </summary>
		public CIconVectorData(int left, int top, int width, int height, string icon)
		{
			this.left = left;
			this.top = top;
			this.width = width;
			this.height = height;
			this.myLeft = left.ToString();
			this.myTop = top.ToString();
			this.myWidth = width.ToString();
			this.myHeight = height.ToString();
			this._icon = icon;
		}

		public String _icon
		{
			get { return myId; }
			set { myId = value; }
		}

		protected void loadXmlData(XmlReader _xml)
		{
			base.loadXmlData(_xml);
			String tmp = _xml.GetAttribute("id");
			if (tmp != null)
			{
				myId = tmp;
			}
			// "ico" is read after "id", so it wins when an element has both attributes.
			tmp = _xml.GetAttribute("ico");
			if (tmp != null)
			{
				myId = tmp;
			}
		}
	}
}
