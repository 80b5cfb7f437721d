/*
 * CDesignCell holds one named rectangle of a design description, read from an XML element by
 * onDesignData, together with its nested 'dynamic' children keyed by parameter name. A width or
 * height written as '*N' is not stored as a size. It becomes an additive rule with value N, which
 * CDesignLayouts later applies on top of a grid cell's size. The copy constructor lets callers
 * move or resize a copy without changing the stored cell's numbers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Controls;
using System.IO;

namespace dalnetix.UI
{
	// Cell-Informationen
	public class CDesignCell
	{
		// Cell-Informationen
		internal Dictionary<string, CDesignCellInfo> myCellInfoList; 


		// UI-Element
		private string myName;
		private int myLeft;
		private int myTop;
		private int myWidth;
		internal int myCalcWidthValue;
		internal CalcRule myCalcWidthRule;
		private int myHeight;
		internal int myCalcHeightValue;
		internal CalcRule myCalcHeightRule;

		private int myFontID;
		private int myAlign;
		private string myIcon = "";
		private int myState;

        /// <summary>
        /// crAdd marks a size given as '*N': the final size is the grid cell's size plus N.
        /// </summary>
        public enum CalcRule
        {
            crNone = 0,
            crAdd = 1
        }

		public CDesignCell()
		{
			myCellInfoList = new Dictionary<string, CDesignCellInfo>();
		}

		public CDesignCell( CDesignCell _master )
		{
			myCellInfoList = new Dictionary<string, CDesignCellInfo>();
			// The entries are added to a new dictionary under the same keys, so adding or removing
			// keys on the copy leaves the master's dictionary unchanged.
			foreach(KeyValuePair<string, CDesignCellInfo> kvp in _master.myCellInfoList)
			{
				myCellInfoList.Add(kvp.Key, kvp.Value);
			}
			
			myName		= _master.Name;
			myLeft		= _master.Left;
			myTop		= _master.Top;
			myWidth		= _master.Width;
			myHeight	= _master.myHeight;
			myFontID	= _master.myFontID;
			myAlign		= _master.Align;
			myIcon		= _master.Icon;
			myState		= _master.State;

			myCalcHeightValue	= _master.myCalcHeightValue;
			myCalcHeightRule	= _master.myCalcHeightRule;
			myCalcWidthValue	= _master.myCalcWidthValue;
			myCalcWidthRule		= _master.myCalcWidthRule;
		}

		public string Name
		{
			get
			{
				return myName;
			}
			set 
			{
				myName = value;
			}
		}

		public int Left
		{
			get
			{
				return myLeft;
			}
			set 
			{
				myLeft = value;
			}
		}
		public int Top
		{
			get
			{
				return myTop;
			}
			set 
			{
				myTop = value;
			}
		}
		public int Width
		{
			get
			{
				return myWidth;
			}
			set 
			{
				myWidth = value;
			}
		}
		public int Height
		{
			get
			{
				return myHeight;
			}
			set 
			{
				myHeight = value;
			}
		}
		public int FontID
		{
			get
			{
				return myFontID;
			}
		}
		public int Align
		{
			get
			{
				return myAlign;
			}
		}
		public string Icon
		{
			get
			{
				return myIcon;
			}
		}
		public int State
		{
			get
			{
				return myState;
			}
		}

		public void onDesignData(XmlReader _xml)
		{
			myName = _xml.GetAttribute("name");

			string xAttrVal;
			xAttrVal = _xml.GetAttribute("left");
			// A present but unparsable value sets the field to 0, because TryParse writes 0 on
			// failure; a missing attribute leaves the field unchanged.
			if (xAttrVal != null) int.TryParse(xAttrVal, out myLeft);

			xAttrVal = _xml.GetAttribute("top");
			if (xAttrVal != null) int.TryParse(xAttrVal, out myTop);

			xAttrVal = _xml.GetAttribute("width");
			if (xAttrVal != null) 
			{
				// A leading '*' selects the additive rule, e.g. width="*10" sets crAdd with value
				// 10 and leaves myWidth at 0. An empty attribute value makes this index throw
				// IndexOutOfRangeException.
				if (xAttrVal[0] == '*')
				{
					myCalcWidthRule = CalcRule.crAdd;
					int.TryParse(xAttrVal.Substring(1), out myCalcWidthValue);
				}
				else
					int.TryParse(xAttrVal, out myWidth);
			}

			xAttrVal = _xml.GetAttribute("height");
			if (xAttrVal != null) 
			{
				if (xAttrVal[0] == '*')
				{
					myCalcHeightRule = CalcRule.crAdd;
					int.TryParse(xAttrVal.Substring(1), out myCalcHeightValue);
				}
				else
					int.TryParse(xAttrVal, out myHeight);
			}

			xAttrVal = _xml.GetAttribute("font_id");
			// Unlike the size attributes, font_id and align use int.Parse, so a non-numeric value
			// throws to the caller.
			if (xAttrVal != null) myFontID = int.Parse(xAttrVal);

			xAttrVal = _xml.GetAttribute("align");
			if (xAttrVal != null) myAlign = int.Parse(xAttrVal);

			myIcon = _xml.GetAttribute("ico");
			// An icon name without an extension gets .xaml appended, e.g. "arrow" becomes
			// "arrow.xaml".
			if (!string.IsNullOrEmpty(myIcon) && !System.IO.Path.HasExtension(myIcon))
				myIcon += ".xaml";

			// A missing state attribute passes null to TryParse, which yields 0.
			int.TryParse(_xml.GetAttribute("state"), out myState);
			
			if (!_xml.IsEmptyElement)
			{
				string xEndMarker= _xml.Name;
				// Reads child nodes until the end tag with this element's name. Only 'dynamic'
				// elements are parsed, and a later one with the same ParamName replaces an earlier
				// one.
				while (_xml.Read())
				{
					if (_xml.NodeType == XmlNodeType.EndElement && _xml.Name.Equals(xEndMarker))
						break;

					else if (_xml.NodeType == XmlNodeType.Element)
					{
						string xElementName = _xml.Name;
						switch(xElementName)
						{
							#region Cell
							case "dynamic": 
							{
								CDesignCellInfo xCellInfo = new CDesignCellInfo();
								xCellInfo.onDesignData(_xml);
								myCellInfoList[xCellInfo.ParamName] = xCellInfo;
							}
								break;
							#endregion
							default:
								break;
						}
					}
				}
			}
		}

		public CDesignCellInfo getCellInfo(string _paramName)
		{
			if (myCellInfoList.ContainsKey(_paramName))
				return myCellInfoList[_paramName];

			return null;
		}
	}
}
