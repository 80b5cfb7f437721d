/*
 * CDesignLayout is a named rectangle read from a 'layout' XML element, and it holds its 'cell'
 * children by name. getCell looks up a cell by name; a null name yields a fresh cell that covers
 * the layout's own rectangle.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace dalnetix.UI
{
	/// <summary>
	/// Raster für ein GUI_Layout.
	/// </summary>
	public class CDesignLayout
	{

		internal int myLeft;
		internal int myTop;
		internal int myHeight;
		internal int myWidth;

		private Dictionary<string,CDesignCell>  myCellList;
		private string myName = "";

		public string Name{ get{ return myName;} }

   		public CDesignLayout()
		{
			myCellList = new Dictionary<string, CDesignCell>();
		}

                public CDesignCell getCell(string _name)
                {
                    if (_name == null)
                        return new CDesignCell { Top = myTop, Left = myLeft, Width = myWidth, Height = myHeight };

          		if (myCellList.ContainsKey(_name))
       				return myCellList[_name];

			CLog.logError(CLog.ISugar.Ecode.QUAD, "QUAD", "Die angeforderte Zelle ist im Layout nicht definiert: " + myName + "." + _name);
			// An unknown name is logged and returns null, which makes the copy in
			// CDesignLayouts.getLayoutCell throw and be logged there.
			return null;
		}

		public void onDesignData(XmlReader _xml)
		{
			myName		= _xml.GetAttribute("name");

			string xAttrVal;
			xAttrVal = _xml.GetAttribute("left");
			// int.Parse throws on a non-numeric value; CDesignLayouts catches this for each
			// layout.
			if (xAttrVal != null) myLeft = int.Parse(xAttrVal);

			xAttrVal = _xml.GetAttribute("top");
			if (xAttrVal != null) myTop = int.Parse(xAttrVal);

			xAttrVal = _xml.GetAttribute("width");
			if (xAttrVal != null) myWidth = int.Parse(xAttrVal);

			xAttrVal = _xml.GetAttribute("height");
			if (xAttrVal != null) myHeight = int.Parse(xAttrVal);

			if (!_xml.IsEmptyElement)
			{
				string xEndMarker= _xml.Name;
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
							case "cell": 
							{
								CDesignCell xCell = new CDesignCell();
								xCell.onDesignData(_xml);
								// The indexer lets a later cell with the same name replace an
								// earlier one.
								myCellList[xCell.Name] = xCell;
							}
							break;
							#endregion
						}
					}
				}
			}
		}
	}
}
