/*
 * Adds outline settings (shape type, colour, thickness, margin and fill) to the icon data;
 * CIconVector.runShape(Canvas, data) uses them to draw a shape around the icon. Attributes that
 * are missing or fail to parse keep the defaults set in the parameterless constructor.
 */
using System;
using dalnetix.UI;
using System.Xml;
using System.Windows.Media;
using dalnetix.Core.Extension;

namespace dalnetix
{
	public class CIconVectorShapeData : CIconVectorData
	{
		public SHAPE_TYPE ShapeType
		{
			get;
			set;
		}

		public int Margin
		{
			get;
			set;
		}

		public int Thickness
		{
			get;
			set;
		}

		public bool Fill
		{
			get;
			set;
		}

		public string ColorString
		{
			get;
			set;
		}

		/// <summary>
		/// Builds a new SolidColorBrush on every access, from the current ColorString.
		/// </summary>
		public Brush Brush
		{
			get
			{
				return GetBrush();
			}
		}

		public CIconVectorShapeData()
		{
			Margin = 0;
			Thickness = 1;
			Fill = false;
		}

		public CIconVectorShapeData(XmlReader _xml) : this()
		{
			loadXmlData(_xml);
		}

		protected void loadXmlData(XmlReader _xml)
		{
			base.loadXmlData(_xml);
			string tmp = _xml.GetAttribute("type");
			if (!string.IsNullOrEmpty(tmp))
			{
				ShapeType = ShapeType.Parse<SHAPE_TYPE>(tmp, true);
			}
			tmp = _xml.GetAttribute("color");
			if (!string.IsNullOrEmpty(tmp))
			{
				ColorString = tmp;
			}
			int t = 0;
			if (Int32.TryParse(_xml.GetAttribute("thickness"), out t))
			{
				Thickness = t;
			}
			if (Int32.TryParse(_xml.GetAttribute("margin"), out t))
			{
				Margin = t;
			}
			bool f = false;
			if (Boolean.TryParse(_xml.GetAttribute("fill"), out f))
			{
				Fill = f;
			}
		}

		public Brush GetBrush()
		{
			return new SolidColorBrush(GetColor());
		}

		public System.Windows.Media.Color GetColor()
		{
			return String2Color(ColorString);
		}

		/// <summary>
		/// Reads hex pairs from the end: the last pair is blue, then green, red and alpha, and any
		/// missing pair keeps its default. For example, "FF8000" gives r 255, g 128, b 0, a 255,
		/// and "1A" gives only b 26. Byte.Parse throws on a non-hex pair, and null gives opaque
		/// red.
		/// </summary>
		public static Color String2Color(String _data)
		{
			if (_data != null)
			{
				int len = _data.Length;
				byte a=255;
				byte r=0;
				byte g=0;
				byte b=0;
				if (len >= 2)
				{
					b = Byte.Parse(_data.Substring(len - 2, 2), System.Globalization.NumberStyles.HexNumber);
				}
				if (len >= 4)
				{
					g = Byte.Parse(_data.Substring(len - 4, 2), System.Globalization.NumberStyles.HexNumber);
				}
				if (len >= 6)
				{
					r = Byte.Parse(_data.Substring(len - 6, 2), System.Globalization.NumberStyles.HexNumber);
				}
				if (len >= 8)
				{
					a = Byte.Parse(_data.Substring(len - 8, 2), System.Globalization.NumberStyles.HexNumber);
				}

				return System.Windows.Media.Color.FromArgb(a, r, g, b);
			}
			else
			{
				return System.Windows.Media.Color.FromRgb(255, 0, 0);
			}
		}
	}
}
