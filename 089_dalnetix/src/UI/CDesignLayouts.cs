/*
 * CDesignLayouts is a lazily created shared registry of layouts read from 'layout' XML children.
 * It resolves names of the form GRID.CELL+LAYOUT.CELL into absolute rectangles. The part before
 * '+' is resolved through CDesignGrids, and the layout cell is copied so the stored definition
 * keeps its numbers. The copy is then shifted into the grid cell and sized from it, and
 * getLayoutTextData and getLayoutIconVectorData turn the result into text and icon data objects.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace dalnetix.UI
{
	/// <summary>
	/// Singleton, das alle Layout-Definitionen zusammenfaßt.
	/// </summary>
	public class CDesignLayouts
	{
		private static CDesignLayouts myItem;
		private Dictionary<string,CDesignLayout>  myLayoutList;

		public static CDesignLayouts _item
		{
			get 
			{
				if (myItem == null)
					myItem = new CDesignLayouts();
				return myItem;
			}
		}
		public CDesignLayouts()
		{
			myLayoutList = new Dictionary<string, CDesignLayout>();
		}

		public CDesignLayout getLayout(string _name)
		{
			if (myLayoutList.ContainsKey(_name))
				return myLayoutList[_name];
			CLog.logError(CLog.ISugar.Ecode.QUAD, "QUAD", "Das angeforderte DesignLayout ist nicht definiert: " + _name);
			return null;
		}

		/// <summary>
		/// übergebener Gridname in der Form XXXX+LAYOUTNAME.CELLNAME
		/// wobei XXXX irgendein Grid-Name ist, und LayoutName+CellName beide optional sind.
		/// </summary>
		/// <param name="_name"></param>
		/// <returns></returns>
                public CDesignCell getLayoutCell(string _name)
                {
	                CDesignCell grid = null;
	                try
	                {
		                string xName = _name.Replace(" ", "");
		                // The grid part is only split off when '+' comes after the first
		                // character; 'main.B3+' returns the bare grid cell.
		                if (xName.IndexOf('+') > 0)
		                {
			                string xGridname = xName.Split(new char[] { '+' })[0];
			                xName = xName.Split(new char[] { '+' })[1];
			                grid = CDesignGrids._item.getGridCell(xGridname);
			                if (string.IsNullOrEmpty(xName))
				                return grid;
		                }
		                string xLayoutname = xName.Split(new char[] { '.' })[0];
		                CDesignLayout xlayout = getLayout(xLayoutname);
		                if (xlayout != null)
		                {
			                string xCellname2 = null;
			                if(xName.Split(new char[] { '.' }).Length > 1)
				                xCellname2 = xName.Split(new char[] { '.' })[1];
			                // Without a cell name, the copy covers the whole layout rectangle.
			                CDesignCell xcell = new CDesignCell(xlayout.getCell(xCellname2));
			                if (grid != null)
			                {
				                // A cell left of 0 is placed at the layout's left, while a nonzero
				                // left is kept as it is; either is then offset by the grid cell.
				                // With layout left 10 and grid left 153, a cell left of 0 gives
				                // 163 and a cell left of 20 gives 173.
				                if (xcell.Left == 0)
					                xcell.Left +=  xlayout.myLeft;
				                xcell.Left += grid.Left;

				                if (xcell.Top == 0)
					                xcell.Top += xlayout.myTop;
				                xcell.Top += grid.Top;

				                if (xcell.myCalcHeightRule != CDesignCell.CalcRule.crNone)
				                {
					                // The '*N' rule adds N to the grid cell's size, e.g. grid
					                // height 44 and '*10' give 54. grid is a fresh cell from
					                // getGridCell, so writing the sum back only affects the
					                // fallback below.
					                xcell.Height = grid.Height = grid.Height + xcell.myCalcHeightValue;
				                }

				                if (xcell.myCalcWidthRule != CDesignCell.CalcRule.crNone)
				                {
					                xcell.Width = grid.Width = grid.Width + xcell.myCalcWidthValue;
				                }



				                // For a whole-layout reference, zero sizes are taken from the grid
				                // cell.
				                if (xCellname2 == null)
				                {
					                if (xcell.Height == 0)
						                xcell.Height = grid.Height;
					                if (xcell.Width == 0)
						                xcell.Width = grid.Width;
				                }
			                }
			                return xcell;
		                }
	                }
	                catch (Exception xe)
	                {
		                CLog.logError(CLog.ISugar.Ecode.QUAD, "QUAD", "Die angeforderte Layout-Zelle ist nicht definiert: " + _name, xe);
	                }
	                return null;
                }


		public void onDesignData(XmlReader _xml)
		{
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
							#region Layout
							case "layout": 
							{
								CDesignLayout xLayout = new CDesignLayout();
								// A layout that fails to parse or has a duplicate name is logged
								// and skipped, and reading goes on with the next node.
								try
								{
									xLayout.onDesignData(_xml);
									myLayoutList.Add(xLayout.Name, xLayout);
								}
								catch (Exception xe)
								{
									CLog.logError(CLog.ISugar.Ecode.QUAD, "QUAD", "CDesignLayouts.onDesignData: " + xLayout.Name, xe);
								}
							}
							break;
							#endregion
						}
					}
				}
			}
		}

		public CTextData getLayoutTextData(string layoutname)
		{
			CDesignCell xGridCell = getLayoutCell(layoutname);
			if (xGridCell != null)
				return new CTextData(xGridCell.Left, xGridCell.Top, xGridCell.Width, xGridCell.FontID, xGridCell.Align);
			return null;
		}

		public CIconVectorData getLayoutIconVectorData(string layoutname)
		{
			CDesignCell xGridCell = getLayoutCell(layoutname);
			if (xGridCell != null)
				return new CIconVectorData(xGridCell.Left, xGridCell.Top, xGridCell.Width, xGridCell.Height,  xGridCell.Icon);
			return null;
		}

	}
}
