/*
 * CDesignGrid divides a rectangle into columns and rows of equal cells separated by fixed gaps. It
 * turns a textual cell name into the pixel rectangle of a cell, of a gap band, or of a span
 * between two cells. CDesignGrids is a lazily created shared registry of such grids, filled from
 * the 'grid' children of an XML element, and it resolves names of the form GRID.CELL. The cell
 * size is computed when onDesignData or defineGrid sets the dimensions, and getGridCell builds a
 * new CDesignCell on each call.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace dalnetix.UI
{
	/// <summary>
	/// Raster für eine GUI_Grid
	/// </summary>
	public class CDesignGrid
	{
		// Position und Größe des Rasters
		private int myTop;
		private int myLeft;
		private int myWidth;
		private int myHeight;
		public string Name{ get{ return myName;} }

		private string myName = "";
		
		// Raster-Definition
		private int dimX=6;
		private int dimY=5;
		private int xWidth=5;
		private int xHeight=5;

		// Breite der Cells
		private double cellWidth=20;
		private double cellHeight=20;

		List<CDesignCell> myGridList;

		public CDesignGrid()
		{
			myGridList = new List<CDesignCell>();
		}

		public CDesignCell getGridItem(string _name)
		{
			foreach(CDesignCell xItem in myGridList)
			{
				if (xItem.Name == _name)
					return xItem;
			}
			return null;
                }

		/// <summary>
		/// Returns false and keeps the previous cell sizes when any dimension is zero. The division
		/// is on integers, so the remainder is dropped. With the defaults (300x250, 6 columns, 5
		/// rows, gaps of 5), totalX is 7*5=35 and cellWidth is (300-35)/6=44; cellHeight is
		/// (250-30)/5=44.
		/// </summary>
		private bool calculateGrid()
		{
			if (myWidth == 0 || myHeight == 0 || 
				xWidth == 0 || xHeight == 0 || dimX == 0 || dimY == 0)
			{
				return false;
			}
			// Summe aller Rand-Abstände innerhalb des Rasters
			int totalX = (dimX+1)*xWidth;
			int totalY = (dimY+1)*xHeight;

			cellWidth =(myWidth - totalX)/dimX;
			cellHeight=(myHeight- totalY)/dimY;

			return true;
		}

		/// <summary>
		/// A name is a letter, an optional 'x', a number and an optional trailing 'x'. The letter
		/// picks the vertical position (A=1) and the number the horizontal one; an 'x' selects the
		/// gap band after that cell instead of the cell itself. A leading 'x' in place of the
		/// letter means the top gap, and 'A1-B3' spans from A1 to the far corner of B3. A malformed
		/// name raises an indexing or parse exception, which is logged and gives null.
		/// </summary>
		public CDesignCell getGridCell(string _name)
		{
			string xCellLeft = null;
			string xCellRight = null;
			int xColumn=0;
			int xRow=0;
			int xXOffsSideFactor = 0;		// 0 außen, 1 innen
			int xYOffsSideFactor = 0;		// 0 außen, 1 innen

			string xColNumberString="";
			
			try
			{
				// Finde ggf einen Gridzellen-Bereich in der Form
				if (_name.IndexOf('-') > 0)
				{
					// von Name1 bis Name2
					xCellLeft = _name.Split(new char[]{'-'})[0];
					xCellRight = _name.Split(new char[]{'-'})[1];
				}
				else
				{
					xCellLeft = _name;
				}

				// lese Spalten-Nummer aus dem 'Name'
				char xX = xCellLeft[0];
				switch(xX)
				{
					case 'x':  // x
						xXOffsSideFactor = 1;
						xColNumberString = xCellLeft.Substring(1);
						break;
					default:
						xColumn = xX - 'A' + 1;  // A=1, B=2, ...

						if (xCellLeft[1] == 'x')
						{
							// Ax
							xXOffsSideFactor++;
						}
						xColNumberString = xCellLeft.Substring(1+xXOffsSideFactor);
						break;
				}
				// lese Zeilen-Nummer aus dem 'Name'
				if (xColNumberString != "x")
				{
					if (xColNumberString[xColNumberString.Length-1] == 'x')
					{
						xYOffsSideFactor++;
						xColNumberString = xColNumberString.Substring(0, xColNumberString.Length-1);
					}
					xRow = int.Parse(xColNumberString);
				}
				else
				{
					// A number part of just 'x' gives row 0 with the side factor, which puts Left
					// at myLeft, the leftmost gap.
					xYOffsSideFactor = 1;
				}
		
				// sichtbare GUI-Grid-Zelle zurückgeben
				CDesignCell xGridCell = new CDesignCell();
				xGridCell.Name = _name;
				if (xYOffsSideFactor > 0)
				{
					xGridCell.Width = xWidth;
				}
				else
				{
					xGridCell.Width = (int)cellWidth;
				}
				if (xXOffsSideFactor > 0)
				{
					xGridCell.Height = xHeight;
				}
				else
				{
					xGridCell.Height = (int)cellHeight;
				}

				// With the defaults (left and top 50, gaps 5, cells 44), B3 gets Left
				// 50+3*5+2*44=153 and Top 50+2*5+1*44=104, and is 44 wide and high.
				xGridCell.Left = (int)(myLeft + xRow * xWidth + (xRow-1) * cellWidth + cellWidth * xYOffsSideFactor);
				xGridCell.Top = (int)(myTop + xColumn * xHeight + (xColumn-1) * cellHeight + cellHeight * xXOffsSideFactor);

				// Suche ggf. das 2. Element
				if (xCellRight != null && xCellRight != "")
				{
					// The end cell is resolved recursively, and the span runs to that cell's far
					// corner. For example, A1-B3 gives Left 55 and width 153+44-55=142. An end
					// cell that resolves to null makes the access throw, and that exception is
					// logged.
					CDesignCell xCell2 = getGridCell(xCellRight);
					
					xGridCell.Width = xCell2.Left + xCell2.Width - xGridCell.Left;
					xGridCell.Height = xCell2.Top + xCell2.Height - xGridCell.Top;

				}
				return xGridCell;
			}
			catch(Exception xe)
			{
				CLog.logError(CLog.ISugar.Ecode.QUAD, "QUAD", "Die angeforderte Grid-Zelle ist nicht definiert: " + _name, xe);
			}

			return null;

		}

		/// <summary>
		/// Funktion zum Laden der Raster-Aufteilung
		/// </summary>
		/// <param name="_xml">Ref-Element für aktuelles Grid</param>
		public void onDesignData(XmlReader _xml)
		{
			myName		= _xml.GetAttribute("name");

			// Rest der Attribute
			if (!int.TryParse(_xml.GetAttribute("left"), out myLeft))
				myLeft = 50;
			if (!int.TryParse(_xml.GetAttribute("top"), out myTop))
				myTop  = 50;
			if (!int.TryParse(_xml.GetAttribute("width"), out myWidth))
				myWidth = 300;
			if (!int.TryParse(_xml.GetAttribute("height"), out myHeight))
				myHeight = 250;
			if (!int.TryParse(_xml.GetAttribute("columns"), out dimX))
				dimX = 6;
			if (!int.TryParse(_xml.GetAttribute("rows"), out dimY))
				dimY = 5;
			if (!int.TryParse(_xml.GetAttribute("distanceX"), out xWidth))
				xWidth = 5;
			if (!int.TryParse(_xml.GetAttribute("distanceY"), out xHeight))
				xHeight = 5;

			calculateGrid();
		}
		
		// vorerst nur für spätere Erweiterung
		public void defineGrid(int _left, int _top, int _width, int _height, int _xWidth, int _xHeight, int _dimX, int _dimY)
		{
			myTop = _top;
			myLeft = _left;
			myWidth = _width;
			myHeight = _height;
			dimX = _dimX;
			dimY = _dimY;
			xWidth = _xWidth;
			xHeight = _xHeight;

			calculateGrid();
		}
	}

	/// <summary>
	/// Singleton, das alle GridDefinitionen zusammenfaßt
	/// </summary>
	public class CDesignGrids
	{
		private static CDesignGrids myItem;
		private Dictionary<string,CDesignGrid>  myGridList;

		public static CDesignGrids _item
		{
			get 
			{
				// The instance is created on first access and shared by every later caller.
				if (myItem == null)
					myItem = new CDesignGrids();
				return myItem;
			}
		}
		public CDesignGrids()
		{
			myGridList = new Dictionary<string, CDesignGrid>();
		}

		public CDesignGrid getGrid(string _name)
		{
			if (myGridList.ContainsKey(_name))
				return myGridList[_name];
			CLog.logError(CLog.ISugar.Ecode.QUAD, "QUAD", "Das angeforderte DesignGrid ist nicht definiert: " + _name);
			return null;
		}

		/// <summary>
		/// übergebener Gridname in der Form GRIDNAME.GRIDCELLNAME
		/// </summary>
		/// <param name="_name"></param>
		/// <returns></returns>
                public CDesignCell getGridCell(string _name)
                {
	                try
	                {
		                // Spaces are removed first, so 'main . B3' resolves like 'main.B3'. A name
		                // without a dot throws on the index, and the exception is logged.
		                string gridName = _name.Replace(" ", "");
		                string gridName2 = gridName.Split(new char[] { '.' })[0];
		                string gridName3 = gridName.Split(new char[] { '.' })[1];
		                CDesignGrid grid = getGrid(gridName2);
		                if (grid != null)
			                return grid.getGridCell(gridName3);
	                }
	                catch (Exception xe)
	                {
		                CLog.logError(CLog.ISugar.Ecode.QUAD, "QUAD", "Die angeforderte Grid-Zelle ist nicht definiert: " + _name, xe);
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
							#region Grid
							case "grid": 
							{
								CDesignGrid xGrid = new CDesignGrid();
								xGrid.onDesignData(_xml);
								// Add throws on a second grid with the same name or on a missing
								// name, and nothing in this method catches it.
								myGridList.Add(xGrid.Name, xGrid);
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
	}
}
