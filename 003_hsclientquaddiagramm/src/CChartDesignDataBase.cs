/*
 * Lays out and refreshes WPF time-series charts. Shared per-variant resources are parsed once by
 * loadBaseData into static arrays indexed by an axis key: legends, axis ticks, unit and factor
 * labels, and three line styles. Each chart instance reads its own geometry and axis settings from
 * XML. run builds a hidden canvas tree from both, show makes it visible and starts a fetch, and
 * onReload decides on each cycle whether a new archive request is due or only the live value
 * pointers need updating. Archive results arrive through onArchivItemComplete, which turns
 * count/sum/min/max arrays into one value per tick and tracks per-axis extremes; the subclass
 * onArchivComplete then redraws tick labels and line segments. CChartDesignData1 draws one Y axis
 * with key 0, CChartDesignData2 draws two with key 1, and CChartScale supplies per-axis limits,
 * precision and unit.
 */
using System;
using System.Collections.Generic;

namespace hs_client_quad_diagramm
{
	/// <summary>
	/// Style of one curve colour, read from a line_1, line_2 or line_3 element: the stroke colour,
	/// plus where its value pointer icon sits and how far it can travel.
	/// </summary>
	class CChartLineBase
	{
		//==========================================================================================
		internal System.Windows.Media.Color lineColor = System.Windows.Media.Color.FromRgb(0, 0, 0);
		internal dalnetix.CIconVectorData valuePointerData;
		/// <summary>
		/// Pixel top of the pointer's travel. With valuePointerRange it defines a band from
		/// valuePointerFrom (axis maximum) down to valuePointerFrom + valuePointerRange (axis
		/// minimum); see syncDisplayTag.
		/// </summary>
		internal int valuePointerFrom;
		internal int valuePointerRange;
		/// <summary>
		/// Pointer X position per Y axis: index 0 comes from left, index 1 from left_2, and run
		/// picks the entry by the line's Axis.
		/// </summary>
		internal int[] valuePointerXPos = new int[2];

		//==========================================================================================
		internal CChartLineBase( System.Xml.XmlReader _xml)
		{
			loadXmlData(_xml);
		}

		//==========================================================================================
		protected void loadXmlData( System.Xml.XmlReader _xml)
		{
			// int.TryParse sets its target to 0 when an attribute is missing or not numeric, so
			// the numeric fields never throw. Any exception from the colour or icon parsing is
			// logged and leaves the fields after it at their defaults.
			try
			{
				lineColor = dalnetix.CTools.String2Color(_xml.GetAttribute("color"));
				valuePointerData = new dalnetix.CIconVectorData(_xml);
				int.TryParse(_xml.GetAttribute("top"), out valuePointerFrom);
				int.TryParse(_xml.GetAttribute("range"), out valuePointerRange);
				int.TryParse(_xml.GetAttribute("left"), out valuePointerXPos[0]);
				int.TryParse(_xml.GetAttribute("left_2"), out valuePointerXPos[1]);
			}
			catch (Exception e)
			{
				dalnetix.CLog.logError(e.ToString());
			}
		}
	}

	//===========================================================================================
	class CChartDesignDataBase
	{
		//==========================================================================================
		protected int myChartType = -1;

		//==========================================================================================
		protected int myReloadSpan = 60;											// Zeitabstand wie oft Daten neu geholt werden sollen (in Minuten)
		/// <summary>
		/// Time the last request started. MinValue makes the first checkFetchData fetch at once,
		/// and run resets it so a chart that is built again fetches on show.
		/// </summary>
		protected DateTime lastDataFetch = DateTime.MinValue;

		//==========================================================================================
		protected DateTime startDate = DateTime.MinValue;							// Wurde beim letzten Fetch das Startdatum ermittelt

		//==========================================================================================
		protected string timeTickFormat = "";										// Wie soll Zeit dargestellt werden

		//==========================================================================================
		// XML-Daten - geladen
		//==========================================================================================
		protected string myTitle;													// Titel der Charts in beiden Sprachen
		/// <summary>
		/// Vector icon description passed unchanged to CIconVector.create in run.
		/// </summary>
		protected string myBgIconData;												// Daten für den Icon des Hintergrunds

		/// <summary>
		/// Static resources shared by every instance with the same axis key. The first index is the
		/// key (0 for CChartDesignData1, 1 for CChartDesignData2) and is filled by loadBaseData.
		/// run only reads them, so loadBaseData for a key must come before run on any chart using
		/// that key.
		/// </summary>
		protected static List<dalnetix.CTextData>[] legendBaseList = new List<dalnetix.CTextData>[2];
		/// <summary>
		/// Second index is the Y axis: 0 primary, 1 secondary; factorTextData and yTickDataList use
		/// the same layout.
		/// </summary>
		protected static dalnetix.CTextData[][] unitTextData = new dalnetix.CTextData[2][];
		protected static dalnetix.CTextData[][] factorTextData = new dalnetix.CTextData[2][];
		protected static List<dalnetix.CTextData>[][] yTickDataList = new List<dalnetix.CTextData>[2][];
		/// <summary>
		/// Second index is the line colour 0..2 that CChartLine._color selects. run dereferences
		/// all three entries, so line_1, line_2 and line_3 must all be present in the base XML.
		/// </summary>
		protected static CChartLineBase[][] chartLineBase = new CChartLineBase[2][];
		/// <summary>
		/// The Main list serves chart types other than 2 and 3; the Alt list serves types 2 and 3
		/// (see run).
		/// </summary>
		protected static List<dalnetix.CTextData>[] xTickDataListMain = new List<dalnetix.CTextData>[2];
		protected static List<dalnetix.CTextData>[] xTickDataListAlt = new List<dalnetix.CTextData>[2];

		//==========================================================================================
		// dynamische Variable
		//==========================================================================================
		protected System.Windows.Controls.Canvas myDisplay;						// Display, wo das Chart dargestellt wird
		protected System.Windows.Controls.Canvas baseCanvas;						// Container für das gesamte Chart
		protected dalnetix.CIconVector myBgIcon;							// Hintergrund des Charts
		/// <summary>
		/// While true, further fetchData calls do nothing. It is set in fetchData and cleared when
		/// a fetch throws or in the subclass onArchivComplete.
		/// </summary>
		protected bool dataFetchAktiv;												// Wurde der Prozess zum Datalesen gestartet
		protected List<dalnetix.CText> legendList;						// Liste der Texte der Legende links unten
		
		// Arrays für die Archivdaten der X Kurven
		protected int[] archDataId;
		/// <summary>
		/// Y axis (0 or 1) of each line, copied from CChartLine.Axis; used as the index into
		/// archCompleteMin and archCompleteMax.
		/// </summary>
		protected int[] archDataAxis;
		/// <summary>
		/// Scale precision of the line's axis plus 2, passed along with the archive request.
		/// </summary>
		protected int[] archDataPrec;
		/// <summary>
		/// Per-line, per-tick arrays as delivered by the archive callback. A line's arrays stay
		/// null until its item arrives, and loadChartData nulls them before each request.
		/// </summary>
		protected int[][] archDataCount;
		protected double[][] archDataSum;
		protected double[][] archDataMin;
		protected double[][] archDataMax;
		/// <summary>
		/// Value per tick after applying the line's Calc mode and hold filling. NaN marks a gap
		/// that drawData leaves undrawn.
		/// </summary>
		protected double[][] archDataValue;
		/// <summary>
		/// Equals myChartLines.Count at the time of run; every archData array has this length.
		/// </summary>
		protected int archLinesCount;
		
		// Parameter des Diagramprogramms
		protected int graphLeft;
		protected int graphTop;
		protected int graphHeight;
		protected int graphWidth;
		/// <summary>
		/// Holds only the line segments drawn by drawData. It is emptied before each redraw and set
		/// to null by clear, and the archive callbacks test that null to ignore results arriving
		/// after clear.
		/// </summary>
		protected System.Windows.Controls.Canvas graphCanvas;
		protected List<CChartLine> myChartLines;									// Übergebene Liste von Kurven für das Diagramm
		protected CChartScale[] myChartScale;										// Skalierungswerte für das Diagramm
		protected List<dalnetix.CText> xTickList;						// Liste der Texte für die X-Achse
		protected List<dalnetix.CText>[] yTickList;						// Liste der Texte für die Y-Achse (0=primär,1=sekundär)
		/// <summary>
		/// NaN until a value arrives. Aggregated over every line on that axis and reset to NaN
		/// before each request.
		/// </summary>
		protected double[] archCompleteMin;											// Minimalwert im gesamt Archiv
		protected double[] archCompleteMax;											// Maximalwert im gesamt Archiv
		/// <summary>
		/// In axis units after division by valueFactor. NaN until drawYTicks finds a fitting scale,
		/// and syncDisplayTag shows no pointer while it is NaN.
		/// </summary>
		protected double[] myMinYValue;												// Skalierungswerte für Y in Diagramm
		protected double[] myMaxYValue;
		/// <summary>
		/// Y axis of the line using each colour slot 0..2; when several lines share a colour, the
		/// last one in the list wins.
		/// </summary>
		protected int[] valuePointerAxis;
		/// <summary>
		/// One pointer icon per colour slot; null when the base XML has no pointer data for that
		/// slot.
		/// </summary>
		protected dalnetix.CIconVector[] valuePointer;
		protected int myTickSize;													// Archivlänge ein Datenwer in Sekunden
		/// <summary>
		/// Set to point_count + 1, so point_count intervals have a point at each end.
		/// </summary>
		protected int myTickCount;													// Anzahl der Anzuzeigenden Datenwerte
		/// <summary>
		/// Power of ten (1, 10, 100, ...) by which Y axis labels are divided so they fit in
		/// myYTickLen characters. Values are multiplied by it again when positioning lines and
		/// pointers.
		/// </summary>
		protected int[] valueFactor;												// Faktoren der Y-Achse
		protected int myYTickLen;													// Anzahl der Zeichen der Y-Achse
		/// <summary>
		/// In minutes, as drawXTicks adds it.
		/// </summary>
		protected int myXTickDist;													// Abstand der X-Achse von Zeit zur Zeit
		protected int myRangeUnit;													// Einheit des zu ladenden Zeitraumes ( 1=Minuten, 2=Stunden, 3=Tage)
		protected int myRangeSize;													// Anzahl der einzelnen Einheit des zu ladenden Zeitraumes

		// Texte für die Einheiten und Faktoren
		protected dalnetix.CText[] unitText;
		protected dalnetix.CText[] factorText;
		
		//==========================================================================================
		protected int axisKey;														// Unterschiedsschlüssel für Statische und Dynamische Variable (0=CChartDesignData1, 1=CChartDesignData2)

		//==========================================================================================
		// Konstruktor und Initialisierung
		//==========================================================================================
		public CChartDesignDataBase( int _axisKey, System.Xml.XmlReader _xml)
		{
			// Key zur Unterscheidung von Zeichnichen der eingaben
			axisKey = _axisKey;

			// Konstruktion dynamischer Variablen
			legendList = new List<dalnetix.CText>();
			xTickList = new List<dalnetix.CText>();
			myChartScale = new CChartScale[2];
			yTickList = new List<dalnetix.CText>[2];
			yTickList[0] = new List<dalnetix.CText>();
			yTickList[1] = new List<dalnetix.CText>();
			// NaN means no value yet; drawYTicks, drawData and syncDisplayTag test for NaN rather
			// than for 0.
			archCompleteMin = new double[] { double.NaN, double.NaN };
			archCompleteMax = new double[] { double.NaN, double.NaN };
			myMinYValue = new double[] { double.NaN, double.NaN };
			myMaxYValue = new double[] { double.NaN, double.NaN };
			// Three slots, one per line colour 0..2.
			valuePointer = new dalnetix.CIconVector[3];
			valuePointerAxis = new int[3];
			valueFactor = new int[2];
			// A factor of 1 keeps values unscaled until drawYTicks picks another.
			valueFactor[0] = 1;
			valueFactor[1] = 1;
			unitText = new dalnetix.CText[2];
			factorText = new dalnetix.CText[2];

			// Datenladen
			loadXmlData(_xml);
		}

		//==========================================================================================
		// Laden der statischen Objekte aus der XML-Start-Datei
		//==========================================================================================
		public static void loadBaseData(int _pos, System.Xml.XmlReader _xml)
		{
			// Konstruktion statischer Variablen
			legendBaseList[_pos] = new List<dalnetix.CTextData>();

			// Slot 0 is the primary Y axis, slot 1 the secondary.
			unitTextData[_pos] = new dalnetix.CTextData[2];
			factorTextData[_pos] = new dalnetix.CTextData[2];

			yTickDataList[_pos] = new List<dalnetix.CTextData>[2];
			yTickDataList[_pos][0] = new List<dalnetix.CTextData>();
			yTickDataList[_pos][1] = new List<dalnetix.CTextData>();

			chartLineBase[_pos] = new CChartLineBase[3];

			xTickDataListMain[_pos] = new List<dalnetix.CTextData>();
			xTickDataListAlt[_pos] = new List<dalnetix.CTextData>();

			//--------------------------------------------------------------------
			// Datenladen
			//--------------------------------------------------------------------
			if (!_xml.IsEmptyElement)
			{
				// Reads child elements until the end tag named like the element the reader stands
				// on. An empty element has no children, so the lists stay empty.
				string endTag = _xml.Name;
				while (_xml.Read())
				{
					if (_xml.NodeType == System.Xml.XmlNodeType.EndElement && _xml.Name == endTag)
						break;

					if (_xml.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Element names not listed below are ignored.
						switch (_xml.Name)
						{
							// Legende der Kurven
							case "legend":
								legendBaseList[_pos].Add(new dalnetix.CTextData(_xml));
								break;

							// Einheit der Y-Achsen
							case "unit":
								// unit and unit_1 both fill slot 0, so whichever appears later in
								// the XML wins; factor and factor_1 behave the same way.
								unitTextData[_pos][0] = new dalnetix.CTextData(_xml);
								break;
							case "unit_1":
								unitTextData[_pos][0] = new dalnetix.CTextData(_xml);
								break;
							case "unit_2":
								unitTextData[_pos][1] = new dalnetix.CTextData(_xml);
								break;

							// Faktoren der Y-Achsen
							case "factor":
								factorTextData[_pos][0] = new dalnetix.CTextData(_xml);
								break;
							case "factor_1":
								factorTextData[_pos][0] = new dalnetix.CTextData(_xml);
								break;
							case "factor_2":
								factorTextData[_pos][1] = new dalnetix.CTextData(_xml);
								break;

							// Y-Achsen
							case "y_tick":
								// y_tick and y_tick_1 both append to the primary list. The number
								// of entries sets how many labels drawYTicks fills and how tall
								// the scale becomes.
								yTickDataList[_pos][0].Add(new dalnetix.CTextData(_xml));
								break;
							case "y_tick_1":
								yTickDataList[_pos][0].Add(new dalnetix.CTextData(_xml));
								break;
							case "y_tick_2":
								yTickDataList[_pos][1].Add(new dalnetix.CTextData(_xml));
								break;

							// Linien der Kurven
							case "line_1":
								// line_N fills colour slot N-1; a repeated element replaces the
								// earlier entry.
								chartLineBase[_pos][0] = new CChartLineBase(_xml);
								break;
							case "line_2":
								chartLineBase[_pos][1] = new CChartLineBase(_xml);
								break;
							case "line_3":
								chartLineBase[_pos][2] = new CChartLineBase(_xml);
								break;

							// X-Achse (Tag)
							case "x_tick_6":
								// Each element adds one label, and drawXTicks gives them
								// successive times in document order.
								xTickDataListMain[_pos].Add(new dalnetix.CTextData(_xml));
								break;

							// X-Achse (Individuell)
							case "x_tick_7":
								xTickDataListAlt[_pos].Add(new dalnetix.CTextData(_xml));
								break;
						}
					}
				}
			}
		}

		//==========================================================================================
		// Eigenschaften
		//==========================================================================================
		internal int _chartType
		{
			get
			{
				return myChartType;
			}
			set
			{
				myChartType = value;
			}
		}

		//==========================================================================================
		// Eigenschaften
		//==========================================================================================
		internal string _title
		{
			get
			{
				return myTitle;
			}
		}

		//==========================================================================================
		// Datenladen
		//==========================================================================================
		protected void loadXmlData( System.Xml.XmlReader _xml)
		{
			//--------------------------------------------------------------------
			// Attribute holen
			//--------------------------------------------------------------------
			myTitle = _xml.GetAttribute("title");
			timeTickFormat = _xml.GetAttribute("time_tick_format");
			myBgIconData = _xml.GetAttribute("ico_bg");

			//--------------------------------------------------------------------
			// Datenladen
			//--------------------------------------------------------------------
			if (!_xml.IsEmptyElement)
			{
				string endTag = _xml.Name;
				while (_xml.Read())
				{
					if (_xml.NodeType == System.Xml.XmlNodeType.EndElement && _xml.Name == endTag)
						break;

					if (_xml.NodeType == System.Xml.XmlNodeType.Element)
					{
						switch (_xml.Name)
						{
							// Grafik
							case "graph":
								// int.Parse throws on a missing or non-numeric attribute and
								// nothing here catches it, so the constructor fails for an
								// incomplete graph, x_axis or y_axis element.
								graphLeft = int.Parse(_xml.GetAttribute("left"));
								graphTop = int.Parse(_xml.GetAttribute("top"));
								graphWidth = int.Parse(_xml.GetAttribute("width"));
								graphHeight = int.Parse(_xml.GetAttribute("height"));
								break;

							// X-Achse
							case "x_axis":
								myTickSize = int.Parse(_xml.GetAttribute("point_size"));
								// One more point than intervals: point_count 24 gives 25 points,
								// which drawData spaces width/24 apart.
								myTickCount = int.Parse(_xml.GetAttribute("point_count")) + 1;
								myXTickDist = int.Parse(_xml.GetAttribute("point_dist"));
								// 1 means minutes, 2 hours, 3 days; for any other value fetchData
								// leaves startDate unchanged.
								myRangeUnit = int.Parse(_xml.GetAttribute("range_unit"));
								myRangeSize = int.Parse(_xml.GetAttribute("range_size"));
								break;

							// Y-Achse
							case "y_axis":
								myYTickLen = int.Parse(_xml.GetAttribute("text_len"));
								break;
						}
					}
				}
			}
		}

		//===========================================================================================
		// Eigenschaften
		//===========================================================================================
		internal int _reloadSpan
		{
			get
			{
				return myReloadSpan;
			}
			set
			{
				myReloadSpan = value;
			}
		}

		//==========================================================================================
		// Vorbereiten des Charts
		//==========================================================================================
		internal void run( System.Windows.Controls.Canvas _display, List<CChartLine> _chartLines, CChartScale[] _chartScale)
		{
			// Preconditions: _chartType is set to an index valid for every line's _archivId,
			// _chartScale holds a scale for every axis any line uses, and loadBaseData has been
			// called for this axis key.
			myDisplay = _display;
			myChartLines = _chartLines;
			myChartScale = _chartScale;
			lastDataFetch = DateTime.MinValue;
			dataFetchAktiv = false;

			//------------------------------------------------------------------
			// einlesen der Archivdatensätze
			//------------------------------------------------------------------
			archLinesCount = myChartLines.Count;
			// Outer arrays are sized to the line list; the per-tick inner arrays stay null until
			// archive data arrives.
			archDataId = new int[archLinesCount];
			archDataAxis = new int[archLinesCount];
			archDataPrec = new int[archLinesCount];
			archDataCount = new int[archLinesCount][];
			archDataSum = new double[archLinesCount][];
			archDataMin = new double[archLinesCount][];
			archDataMax = new double[archLinesCount][];
			archDataValue = new double[archLinesCount][];
			for (int i = 0; i < archLinesCount; i++)
			{
				// The archive id is picked by chart type, so the same line reads a different
				// archive per chart type.
				archDataId[i] = myChartLines[i]._archivId[myChartType];
				archDataAxis[i] = myChartLines[i].Axis;
				archDataPrec[i] = myChartScale[archDataAxis[i]]._prec + 2;
			}

			//------------------------------------------------------------------
			// Grafik in das Displey einfügen
			//------------------------------------------------------------------
			baseCanvas = new System.Windows.Controls.Canvas();
			baseCanvas.SetValue(System.Windows.Controls.Canvas.LeftProperty, 0d);
			baseCanvas.SetValue(System.Windows.Controls.Canvas.TopProperty, 0d);
			baseCanvas.Width = _display.Width;
			baseCanvas.Height = _display.Height;
			// Stays hidden until show, so the chart is fully built before it appears.
			baseCanvas.Visibility = System.Windows.Visibility.Hidden;
			myDisplay.Children.Add(baseCanvas);

			//------------------------------------------------------------------
			// Darstellung erzeugen
			//------------------------------------------------------------------
			// Hintergrundbild
			//-----------------------------
			myBgIcon = dalnetix.CIconVector.create(myBgIconData, (int)baseCanvas.Width, (int)baseCanvas.Height, baseCanvas);

			// Grafik
			//-----------------------------
			graphCanvas = new System.Windows.Controls.Canvas();
			// Graph area placed at the configured offset inside baseCanvas; drawData's coordinates
			// are relative to it.
			graphCanvas.SetValue(System.Windows.Controls.Canvas.LeftProperty, (double)graphLeft);
			graphCanvas.SetValue(System.Windows.Controls.Canvas.TopProperty, (double)graphTop);
			graphCanvas.Width = graphWidth;
			graphCanvas.Height = graphHeight;
			baseCanvas.Children.Add(graphCanvas);

			// Legende
			//-----------------------------
			int lineIdx = 0;
			// Legend entry k is coloured and titled after chart line k. Entries beyond the line
			// count keep the text and colour from the XML.
			foreach (dalnetix.CTextData _td in legendBaseList[axisKey])
			{
				dalnetix.CText newText = dalnetix.CText.create(_td, baseCanvas);
				legendList.Add(newText);

				// Einfärbung setzen
				if (lineIdx < myChartLines.Count)
				{
					// The colour slot comes from the line's _color, which must lie in 0..2.
					newText._fontColor = chartLineBase[axisKey][myChartLines[lineIdx]._color].lineColor;
					newText.FontColor = chartLineBase[axisKey][myChartLines[lineIdx]._color].lineColor;
					newText.FontColorDay = chartLineBase[axisKey][myChartLines[lineIdx]._color].lineColor;
					newText._text = myChartLines[lineIdx]._title;
				}
				lineIdx++;
			}

			// X-Ticks
			//-----------------------------
			List<dalnetix.CTextData> tmpList = null;
			// Types 2 and 3 take the x_tick_7 labels, all other types the x_tick_6 labels.
			if (myChartType == 2 || myChartType == 3)
				tmpList = xTickDataListAlt[axisKey];
			else
				tmpList = xTickDataListMain[axisKey];

			foreach (dalnetix.CTextData _td in tmpList)
			{
				dalnetix.CText newText = dalnetix.CText.create(_td, baseCanvas);
				xTickList.Add(newText);
			}

			// Y-Ticks
			//-----------------------------
			for (int i2 = 0; i2 < 2; i2++)
			{
				foreach (dalnetix.CTextData _td in yTickDataList[axisKey][i2])
				{
					dalnetix.CText newText = dalnetix.CText.create(_td, baseCanvas);
					yTickList[i2].Add(newText);
				}
			}

			// Eiheit und Faktor
			//-----------------------------
			for (int i2 = 0; i2 < 2; i2++)
			{
				// A unit or factor label exists only when the base XML defined it, and drawYTicks
				// checks for null before writing to it.
				if (unitTextData[axisKey][i2] != null)
					unitText[i2] = dalnetix.CText.create(unitTextData[axisKey][i2], baseCanvas);
				if (factorTextData[axisKey][i2] != null)
					factorText[i2] = dalnetix.CText.create(factorTextData[axisKey][i2], baseCanvas);
			}

			// Value-Pointer
			//-----------------------------
			for (int i2 = 0; i2 < 3; i2++)
			{
				// Pointers start invisible and only appear once syncDisplayTag has a scaled value
				// for them.
				if (chartLineBase[axisKey][i2].valuePointerData != null)
				{
					valuePointer[i2] = dalnetix.CIconVector.create(chartLineBase[axisKey][i2].valuePointerData, baseCanvas);
					valuePointer[i2]._visible = false;
				}
			}

			// Records each colour's axis and moves its pointer to that axis' X position; for
			// example, a colour-1 line on axis 1 uses left_2 of line_2.
			foreach (CChartLine _cl in _chartLines)
			{
				int clr = _cl._color;
				valuePointerAxis[clr] = _cl.Axis;

				if (valuePointer[clr] != null)
					valuePointer[clr]._left = chartLineBase[axisKey][clr].valuePointerXPos[_cl.Axis];
			}
		}

		//==========================================================================================
		// Bild anzeigen
		//==========================================================================================
		internal void show()
		{
			// Needs run first, since baseCanvas is created there.
			baseCanvas.Visibility = System.Windows.Visibility.Visible;

			// After run this always fetches, because run reset lastDataFetch.
			checkFetchData();

			foreach (CChartLine _cl in myChartLines)
			{
				// Live tag changes now go to displayTag, which hands them to the display's
				// dispatcher.
				_cl._onTagChanged = displayTag;
			}
		}

		//==========================================================================================
		// Bild löschen
		//==========================================================================================
		internal void clear()
		{
			// Legenden löschen
			foreach (dalnetix.CText _t in legendList)
				_t.clear();
			// Removes what run created: texts and icons, then graphCanvas, then baseCanvas from
			// the display. The static base data is kept, so run can build the chart again
			// afterwards.
			legendList.Clear();

			// X-Achsen löschen
			foreach (dalnetix.CText _t in xTickList)
				_t.clear();
			xTickList.Clear();

			// Y-Achsen löschen
			for (int i2 = 0; i2 < 2; i2++)
			{
				foreach (dalnetix.CText _t in yTickList[i2])
					_t.clear();
				yTickList[i2].Clear();
			}

			if(myBgIcon != null)
			{
				myBgIcon.clear();
				myBgIcon = null;
			}

			// Emptying graphCanvas also discards every segment drawn by drawData.
			if(graphCanvas != null)
			{
				graphCanvas.Children.Clear();
				baseCanvas.Children.Remove(graphCanvas);
				graphCanvas = null;
			}

			if (baseCanvas != null)
			{
				myDisplay.Children.Remove(baseCanvas);
				baseCanvas = null;
			}

			//------------------------------------------------------------------
			// Arrays für die Archivdaten der X Kurven
			//------------------------------------------------------------------
			for (int i = 0; i < archLinesCount; i++)
			{
				// This loop needs the arrays allocated by run, so clear expects a run since the
				// last clear.
				archDataCount[i] = null;
				archDataSum[i] = null;
				archDataMin[i] = null;
				archDataMax[i] = null;
				archDataValue[i] = null;
			}

			//------------------------------------------------------------------
			// Skalierungen löschen
			//------------------------------------------------------------------
			myMinYValue[0] = double.NaN;
			myMinYValue[1] = double.NaN;
			myMaxYValue[0] = double.NaN;
			myMaxYValue[1] = double.NaN;

			//------------------------------------------------------------------
			// Value-Pointer
			//------------------------------------------------------------------
			for (int i2 = 0; i2 < 3; i2++)
			{
				if (valuePointer[i2] != null)
				{
					valuePointer[i2].clear();
					valuePointer[i2] = null;
				}
			}

			//------------------------------------------------------------------
			// Einheit und Faktor
			//------------------------------------------------------------------
			for (int i2 = 0; i2 < 2; i2++)
			{
				if (unitText[i2] != null)
				{
					unitText[i2].clear();
					unitText[i2] = null;
				}
				if (factorText[i2] != null)
				{
					factorText[i2].clear();
					factorText[i2] = null;
				}
			}

			//------------------------------------------------------------------
			archDataId = null;
			archDataPrec = null;
			archDataCount = null;
			archDataSum = null;
			archDataMin = null;
			archDataMax = null;
			archDataValue = null;
			// With myDisplay null, displayTag drops live updates; with graphCanvas null, late
			// archive callbacks are ignored.
			myDisplay = null;
			myChartLines = null;
		}

		//==========================================================================================
		// Bild verstecken
		//==========================================================================================
		internal void hide()
		{
			{
				// Requires baseCanvas, so it is only valid between run and clear; data and fetch
				// state are untouched.
				baseCanvas.Visibility = System.Windows.Visibility.Hidden;
			}
		}

		//==========================================================================================
		// Sammelaufruf für alle Anzeigen - HANDLER
		//==========================================================================================
		protected void displayTags()
		{
			// Replays each line's current tag value, so pointers follow a new Y scale or are
			// refreshed when no fetch is due.
			foreach (CChartLine _cl in myChartLines)
				displayTag(_cl._color, _cl._tagValue);
		}

		//==========================================================================================
		// Cyklischer Aufruf
		//==========================================================================================
		internal void onReload()
		{
			// Called cyclically; it either starts a fetch or, between fetches, only refreshes the
			// pointers.
			checkFetchData();
		}

		//==========================================================================================
		// prüfen, ob die Daten neu geholt werden sollen
		//==========================================================================================
		protected void checkFetchData()
		{
			// Example: with a reload span of 60 and the last fetch at 10:00, a fetch starts from
			// 11:00 on; before that only displayTags runs.
			if (lastDataFetch.AddMinutes(myReloadSpan) <= DateTime.Now)
				fetchData();
			else
				displayTags();
		}

		//==========================================================================================
		// Daten holen
		//==========================================================================================
		protected void fetchData()
		{
			try
			{
				// nur wenn der Vorgang nicht noch nicht durchgeführt wird, kann dieser auch gestartet werden
				if (!dataFetchAktiv)
				{
					// The flag and timestamp are set before the request, so even a failed or slow
					// fetch waits a full reload span before the next attempt. A thrown exception
					// clears the flag but keeps the timestamp.
					dataFetchAktiv = true;
					lastDataFetch = DateTime.Now;
					DateTime now = DateTime.Now;
					DateTime tmp = DateTime.Now;

					// startDate opens a window of myRangeSize units that ends in the current unit,
					// truncated to the unit start. Example: unit 2, size 24, now 14:37 gives now
					// minus 23 hours, 15:37 on the previous day, truncated to 15:00.
					switch (myRangeUnit)
					{
						case 1:		// Minuten
							tmp = now.AddMinutes(-1 * (myRangeSize - 1));
							startDate = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, tmp.Minute, 0);
							break;
						case 2:		// Stunden
							tmp = now.AddHours(-1 * (myRangeSize - 1));
							startDate = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, 0, 0);
							break;
						case 3:		// Tag
							tmp = now.AddDays(-1 * (myRangeSize - 1));
							startDate = new DateTime(tmp.Year, tmp.Month, tmp.Day, 0, 0, 0);
							break;
					}

					loadChartData();
				}
			}
			catch (Exception e)
			{
				dataFetchAktiv = false;
				dalnetix.CLog.logError(e.ToString());
			}
		}

		//==========================================================================================
		// X-Achsen malen
		//==========================================================================================
		protected void drawXTicks()
		{
			// Labels start one distance after startDate. With startDate 00:00 and point_dist 360,
			// four labels read 06:00, 12:00, 18:00 and 00:00 of the next day, each formatted with
			// time_tick_format.
			DateTime start = startDate;
			foreach (dalnetix.CText _t in xTickList)
			{
				start = start.AddMinutes(myXTickDist);
				_t._text = start.ToString(timeTickFormat);
			}
		}

		//==========================================================================================
		// Schrittweite der Y-Achsen errechnen
		//==========================================================================================
		protected double calcStep( double _min, double _max)
		{
			try
			{
				// Picks a step from the series 1, 1.5, 2, 2.5, 5, 10 so that four steps cover the
				// range: it finds the interval of that series, scaled by a power of ten, that
				// holds diff/4 and returns its upper end.
				double diff = _max - _min;
				double diffExp = 0;
				try
				{
					// The search starts two decades below the range's magnitude and moves only
					// upward, for at most ten decades.
					diffExp = (int)Math.Ceiling(Math.Log10(Math.Abs(diff))) - 2;
				}
				catch
				{
					diffExp = 0;
				}
				double[] stepArray = new double[] { 1.0, 1.5, 2.0, 2.5, 5.0, 10.0 };

				double step = Math.Pow(10.0, diffExp);

				// Wert kann nicht kleiner sein -> Schritte verkleinern
				//-----------------------------------------------------------
				double partValue = diff / 4;
				double[] stepList = new double[6];
				for (int i = 0; i < 6; i++)
					stepList[i] = step * stepArray[i];
				for (int i = 0; i < 10; i++)
				{
					for (int i2 = 0; i2 < 5; i2++)
					{
						if (stepList[i2] <= partValue && partValue <= stepList[i2 + 1])
							return stepList[i2 + 1];
					}
					step = step * 10.0;
					for (int i2 = 0; i2 < 6; i2++)
						stepList[i2] = step * stepArray[i2];
				}
			}
			catch (Exception e)
			{
				dalnetix.CLog.logError(e.ToString());
			}

			// Fallback when no decade matched or an exception was logged.
			return 1;
		}

		//=====================================================================================
		// Nach einem schönen Zahlenwert suchen
		//=====================================================================================
		protected double checkNiceValue( double val)
		{
			double diffExp = 0;
			try
			{
				// Rounds a value down onto the series 1, 1.5, 2, 2.5, 5 times a power of ten one
				// below its magnitude. Example: 37 gives exponent 1 and list 10, 15, 20, 25, 50,
				// 100; since 25 <= 37 < 50, it returns 25.
				diffExp = (int)Math.Ceiling(Math.Log10(Math.Abs(val))) - 1;
			}
			catch
			{
				diffExp = 0;
			}
			double step = Math.Pow(10.0, diffExp);
			double[] stepArray = new double[] { 1.0, 1.5, 2.0, 2.5, 5.0, 10.0 };
			double[] stepList = new double[6];
			for (int i = 0; i < 6; i++)
				stepList[i] = step * stepArray[i];
			for (int i = 0; i < 5; i++)
			{
				if (stepList[i] <= val && val < stepList[i + 1])
					return stepList[i];
			}

			// A value inside no interval, such as a negative number or an exact power of ten like
			// 100, comes back unchanged.
			return val;
		}

		//==========================================================================================
		// Y-Achsen malen
		//==========================================================================================
		protected void drawYTicks(int _axis)
		{
			// wenn ein Archiv generiert wurde und eine Skalierungsmöglichkeit vorhanden ist,
			// diese errechnen
			//-------------------------------------------------------------------------------------
			if (!double.IsNaN(archCompleteMin[_axis]) && !double.IsNaN(archCompleteMax[_axis]) && myChartScale[_axis] != null)
			{
				// Runs only when the archive produced values for this axis and a scale exists;
				// otherwise labels, factor and unit keep their previous text.
				double min = double.NaN;
				double step = double.NaN;

				// Skalierung vorhanden -> Werte vorbereiten
				//------------------------------------------------------------------------------
				double viewMin = archCompleteMin[_axis];
				if(!double.IsNaN(myChartScale[_axis]._min))
					viewMin = myChartScale[_axis]._min;

				double viewMax = archCompleteMax[_axis];
				if(!double.IsNaN(myChartScale[_axis]._max))
					viewMax = myChartScale[_axis]._max;

				// erstmal ohne Zusatzfaktor prüfen 
				//------------------------------------------------------------------------------
				double range = 1;
				// Tries factors 1, 10, 100, ... up to 20 times, dividing the view range until
				// every label fits in myYTickLen characters.
				for (int i = 0; i < 20; i++)
				{
					double viewMin2 = viewMin / range;
					double viewMax2 = viewMax / range;

					double viewStep = calcStep(viewMin2, viewMax2);

					// The step never drops below one unit of the last shown decimal, for example
					// 0.01 for precision 2.
					double minUnit = 1.0 / Math.Pow(10.0, myChartScale[_axis]._prec);
					if (viewStep < minUnit)
						viewStep = minUnit;

					double viewStepMin = 0.0;
					// A start already on a step boundary is used as is. Otherwise checkNiceValue
					// rounds it down, and it then advances by whole steps while four steps from it
					// still end below the maximum.
					if (viewMin2 % viewStep == 0.0)
						viewStepMin = viewMin2;
					else
					{
						viewStepMin = checkNiceValue(viewMin2);
						double checkVal = viewStepMin + (4.0 * viewStep);
						while (checkVal < viewMax2)
						{
							viewStepMin = viewStepMin + viewStep;
							checkVal = viewStepMin + (4.0 * viewStep);
						}
					}

					// Labels are measured with the same format that is later used to display them.
					string viewFormat = "#0";
					if (myChartScale[_axis]._prec > 0)
						viewFormat = "#0." + "".PadRight(myChartScale[_axis]._prec, '0');
					double viewMin3 = viewStepMin;
					int maxLen = 0;
					for (int x = 0; x < yTickList[_axis].Count; x++)
					{
						string valStr = viewMin3.ToString(viewFormat);
						maxLen = Math.Max(maxLen, valStr.Length);
						viewMin3 += viewStep;
					}

					// Example: range 0..100, precision 0 and five labels give step 25 and labels
					// 0, 25, 50, 75, 100. With myYTickLen 2, the three-character 100 does not fit
					// and the next pass divides by 10.
					if (maxLen > myYTickLen)
					{
						range = range * 10;
					}
					else
					{
						// wenn das passt, den Faktor und die Werte übernehmen
						//--------------------------------------------------------------------
						// der Einstiegspunkt für die Y-Achse aus
						min = viewStepMin;
						// die Schrittweite für die Y-Achse aus
						step = viewStep;
						// der Faktor für die Y-Achse
						valueFactor[_axis] = (int)range;

						// Skalierungswert alles prüfen -> aufhören
						break;
					}
				}

				// Werte übernehmen
				if (!double.IsNaN(min) && !double.IsNaN(step))
				{
					myMinYValue[_axis] = min;
					// The top of the axis comes from the label count, so it can exceed the data
					// maximum: five labels from 0 in steps of 25 end at 100.
					myMaxYValue[_axis] = min + ((yTickList[_axis].Count - 1) * step);

					// Texte in Y-Achse eintragen
					//------------------------------------------------------------------------------
					double tickValue = min;
					string tickFormat = "#0";
					if (myChartScale[_axis]._prec > 0)
						tickFormat = "#0." + "".PadRight(myChartScale[_axis]._prec, '0');

					foreach (dalnetix.CText _t in yTickList[_axis])
					{
						_t._text = tickValue.ToString(tickFormat);
						tickValue += step;
					}
				}

				// Faktortext erstellen
				if (factorText[_axis] != null && range > 1)
					factorText[_axis]._text = range.ToString("x #0");

				// Einheittext erstellen
				if (unitText[_axis] != null)
					unitText[_axis]._text = myChartScale[_axis]._unit;
			}
		}

		//==========================================================================================
		// Anzeigen der Tags (LIVE-Daten)
		//==========================================================================================
		private delegate void dlgDisplayTag( int _color, double _value);
		/// <summary>
		/// Called from the tag-change callback, possibly off the UI thread. Dispatcher.Invoke runs
		/// syncDisplayTag on the display's thread and waits for it to finish. After clear,
		/// myDisplay is null and the value is dropped.
		/// </summary>
		protected void displayTag( int _color, double _value)
		{
			if (myDisplay != null)
				myDisplay.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new dlgDisplayTag(syncDisplayTag), _color, _value);
		}

		//==========================================================================================
		// Anzeigen der Tags (LIVE-Daten)
		//==========================================================================================
		protected void syncDisplayTag( int _color, double _value)
		{
			// Maps a live value onto the pointer's pixel band, inverted so that larger values sit
			// higher; any exception is swallowed.
			try
			{
				// nur darstellbare Werte sind zulässig
				//--------------------------------------------------------------------------
				if(valuePointer[_color] != null)
				{
					// Achsenschlüssel holen
					int aKey = valuePointerAxis[_color];

					// Wert nur darstellen, wenn eine passende Skalierung vorliegt
					//--------------------------------------------------------------------------
					if (!double.IsNaN(myMinYValue[aKey]) && !double.IsNaN(myMaxYValue[aKey]) && !double.IsNaN(_value))
					{
						// Scale limits are multiplied back by valueFactor because tag values are
						// unscaled. Example: axis 0..100, factor 1, value 25, from 10 and range
						// 200 give px 50 and top 10 + 200 - 50 = 160. Values beyond the axis clamp
						// to top 10 or 210.
						double range = (myMaxYValue[aKey] - myMinYValue[aKey]) * valueFactor[aKey];
						double min = myMinYValue[aKey] * valueFactor[aKey];
						double px = (_value - min) / range * chartLineBase[axisKey][_color].valuePointerRange;
						if (px < 0)
							px = 0;
						if (px > chartLineBase[axisKey][_color].valuePointerRange)
							px = chartLineBase[axisKey][_color].valuePointerRange;
						valuePointer[_color]._top = (int)Math.Round(chartLineBase[axisKey][_color].valuePointerFrom + chartLineBase[axisKey][_color].valuePointerRange - px);
						valuePointer[_color]._visible = true;
					}
				}
			}
			catch{ }
		}

		//==========================================================================================
		// Daten malen
		//==========================================================================================
		protected void drawData(int _axis)
		{
			// X-Värhältnis bestimmen
			//------------------------------------
			double dxTot = (double)graphWidth / (myTickCount - 1);

			// Y-Ratio für die Höhe der Linien bestimmen
			//------------------------------------
			double calcRange = (myMaxYValue[_axis] - myMinYValue[_axis]) * valueFactor[_axis];
			// Points are spaced graphWidth / (myTickCount - 1) apart, and min and calcRange are in
			// unscaled units like archDataValue. If drawYTicks set no scale, both are NaN, every
			// value becomes NaN and nothing is drawn.
			double min = myMinYValue[_axis] * valueFactor[_axis];

			// Only lines on this axis are drawn; l indexes both myChartLines and the archData
			// arrays.
			for (int l = 0; l < myChartLines.Count; l++)
			{
				if (myChartLines[l].Axis == _axis)
				{
					// die Daten bei der Y-Achse holen, ob die Linie normal sein soll
					//------------------------------------
					double xpos = 0;
					// NaN marks a missing previous point. A segment is only drawn between two
					// consecutive present points, so gaps break the line.
					double lastPos = double.NaN;
					System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(chartLineBase[axisKey][myChartLines[l]._color].lineColor);
					for (int i = 0; i < myTickCount; i++)
					{
						// nur malen, wenn auch ein Wert verfügbar ist
						if (archDataCount[l][i] >= 0)
						{
							// Heights are clamped into the graph; a NaN value passes the clamps
							// unchanged and ends the current line.
							double val = (archDataValue[l][i] - min) / calcRange * graphHeight;
							if (val < 0)
								val = 0;
							if (val > graphHeight)
								val = graphHeight;
							if (!double.IsNaN(lastPos) && !double.IsNaN(val))
							{
								System.Windows.Shapes.Line oneLine = new System.Windows.Shapes.Line();
								oneLine.X1 = xpos - dxTot;
								// Canvas Y grows downward, so heights are subtracted from
								// graphHeight.
								oneLine.Y1 = graphHeight - lastPos;
								oneLine.X2 = xpos;
								oneLine.Y2 = graphHeight - val;
								oneLine.StrokeThickness = 1;
								oneLine.Stroke = brush;
								graphCanvas.Children.Add(oneLine);

							}

							// letzten Wert holen
							lastPos = val;
						}
						else
							lastPos = double.NaN;

						xpos += dxTot;
					}
				}
			}
		}

		//==========================================================================================
		// Daten vom Server holen
		//==========================================================================================
		protected void loadChartData()
		{
			try
			{
				// nur darstellbare Werte sind zulässig
				//--------------------------------------------------------------------------
				if (myTickSize > 0)
				{
					// Datenquellen einlesen
					//--------------------------------------------------------------------------
					for (int i = 0; i < archLinesCount; i++)
					{
						// Old arrays and extremes are dropped before the request, so drawYTicks
						// only sees values from this fetch. getArchiv then calls
						// onArchivItemComplete for each archive and onArchivComplete at the end.
						archDataCount[i] = null;
						archDataSum[i] = null;
						archDataMin[i] = null;
						archDataMax[i] = null;
						archDataValue[i] = null;
					}

					// beim Neuladen der Daten die momentanen Grenzwerte löschen
					archCompleteMin[0] = double.NaN;
					archCompleteMin[1] = double.NaN;
					archCompleteMax[0] = double.NaN;
					archCompleteMax[1] = double.NaN;

					// Stückanreihung des Archives starten
					dalnetix.CQuadEnvironment._item.getArchiv(startDate, myTickSize, myTickCount, archDataId, archDataPrec, onArchivItemComplete, onArchivComplete);
				}
			}
			catch (Exception e)
			{
				dataFetchAktiv = false;
				dalnetix.CLog.logError(e.ToString());
			}
		}

		//==========================================================================================
		// Daten verfügbar
		//==========================================================================================
		protected void onArchivItemComplete( int _key, int[] _count, double[] _sum, double[] _min, double[] _max)
		{
			// hold is always true, so gaps between the first and last valid tick are filled with
			// the previous value.
			bool hold = true;
			// min becomes the first tick whose computed value is non-zero, and max the last tick
			// after index 0 with a positive count; only ticks strictly between them are
			// hold-filled.
			int min = 0;
			int max = 0;
			double lastValue = 0;

			try
			{
				// Results arriving after clear are ignored, because graphCanvas is then null.
				if (graphCanvas != null)
				{
					for (int i = 0; i < archLinesCount; i++)
					{
						// Every line sharing this archive id takes the same arrays; the loop does
						// not stop at the first match.
						if (_key == archDataId[i])
						{
							archDataCount[i] = _count;
							archDataSum[i] = _sum;
							archDataMin[i] = _min;
							archDataMax[i] = _max;
							int axis = archDataAxis[i];
							archDataValue[i] = new double[myTickCount];

							// Hold-Bereiche ermitteln
							if(hold)
							{
								for(int ix = 0;ix<myTickCount;ix++)
								{
									// Calc selects the series: 1 reads the minimum array, 2 the
									// average sum/count, 3 the maximum array.
									switch (myChartLines[i].Calc)
									{
										case 1:
											lastValue = archDataMin[i][ix];
											break;
										case 2:
											lastValue = archDataSum[i][ix] / archDataCount[i][ix];
											break;
										case 3:
											lastValue = archDataMax[i][ix];
											break;
									}
	
									if(lastValue != 0)
									{
										min = ix;
										break;
									}
								}

								for (int ix = myTickCount - 1; ix > 0; ix--)
								{
									if(archDataCount[i][ix] > 0)
									{
										max = ix;
										break;
									}
								}
							}

							// Example: counts 0, 3, 0, 0, 2, 0 with min 1 and max 4 give computed
							// values at ticks 1 and 4, copies of tick 1's value at 2 and 3, and
							// NaN at 0 and 5.
							for (int x = 0; x < myTickCount; x++)
							{
								if (archDataCount[i][x] > 0)
								{
									// A Calc outside 1..3 leaves the slot at 0 from the fresh
									// array, and that 0 still counts toward the axis extremes.
									switch (myChartLines[i].Calc)
									{
										case 1:
											archDataValue[i][x] = archDataMin[i][x];
											break;
										case 2:
											archDataValue[i][x] = archDataSum[i][x] / archDataCount[i][x];
											break;
										case 3:
											archDataValue[i][x] = archDataMax[i][x];
											break;
									}
									lastValue = archDataValue[i][x];
									// Extremes are kept per axis, so all lines on an axis feed one
									// Y scale.
									if (double.IsNaN(archCompleteMin[axis]) || archDataValue[i][x] < archCompleteMin[axis])
										archCompleteMin[axis] = archDataValue[i][x];
									if (double.IsNaN(archCompleteMax[axis]) || archDataValue[i][x] > archCompleteMax[axis])
										archCompleteMax[axis] = archDataValue[i][x];
								}
								else if(hold && x>min && x < max)
								{
									// lastValue holds the most recent present value on this line.
									archDataValue[i][x] = lastValue;									
								}
								else
								{
									archDataValue[i][x] = double.NaN;
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				dalnetix.CLog.logError(e.ToString());
			}
		}

		//==========================================================================================
		// Archivdaten abgeschickt
		//==========================================================================================
		protected virtual void onArchivComplete()
		{
		}
	}

	//===========================================================================================
	// Chart - Variable
	//===========================================================================================
	class CChartDesignData1 : CChartDesignDataBase
	{
		//==========================================================================================
		// Konstruktor und Initialisierung
		//==========================================================================================
		public CChartDesignData1(System.Xml.XmlReader _xml) : base(0, _xml)
		{
		}

		//==========================================================================================
		// Archivdaten abgeschickt
		//==========================================================================================
		protected override void onArchivComplete()
		{
			// Order matters: old segments are removed first, and drawYTicks sets the Y scale that
			// drawData and the pointers updated by displayTags rely on. The finally clause reopens
			// fetching even when drawing throws.
			try
			{
				if (graphCanvas != null)
				{
					graphCanvas.Children.Clear();
					drawXTicks();
					drawYTicks(0);
					drawData(0);
					displayTags();
				}
			}
			catch (Exception e)
			{
				dalnetix.CLog.logError(e.ToString());
			}
			finally
			{
				dataFetchAktiv = false;
			}
		}
	}

	//===========================================================================================
	// Chart - Standard
	//===========================================================================================
	class CChartDesignData2 : CChartDesignDataBase
	{
		//==========================================================================================
		// Konstruktor und Initialisierung
		//==========================================================================================
		public CChartDesignData2(System.Xml.XmlReader _xml) : base(1, _xml)
		{
		}

		//==========================================================================================
		// Archivdaten abgeschickt
		//==========================================================================================
		protected override void onArchivComplete()
		{
			// Works like the single-axis variant, but scales and draws both Y axes before
			// replaying the live values.
			try
			{
				if (graphCanvas != null)
				{
					graphCanvas.Children.Clear();
					drawXTicks();
					drawYTicks(0);
					drawYTicks(1);
					drawData(0);
					drawData(1);
					displayTags();
				}
			}
			catch (Exception e)
			{
				dalnetix.CLog.logError(e.ToString());
			}
			finally
			{
				dataFetchAktiv = false;
			}
		}
	}

	//===========================================================================================
	// Chart - Skalierung errechnen
	//===========================================================================================
	class CChartScale
	{
		//==========================================================================================
		double myMin = double.NaN;
		/// <summary>
		/// NaN here and in myMin means the axis limit comes from the archive data.
		/// </summary>
		double myMax = double.NaN;
		/// <summary>
		/// Decimal places for the labels; 0 when the attribute is absent.
		/// </summary>
		int myPrec;
		string myUnit;

		//==========================================================================================
		// Konstruktor
		//==========================================================================================
		public CChartScale(System.Xml.XmlReader _xml)
		{
			loadXmlData(_xml);
		}

		//==========================================================================================
		// Eigenschaften
		//==========================================================================================
		internal int _prec
		{
			get
			{
				return myPrec;
			}
		}

		//==========================================================================================
		// Eigenschaften
		//==========================================================================================
		internal string _unit
		{
			get
			{
				return myUnit;
			}
		}

		//==========================================================================================
		// Eigenschaften
		//==========================================================================================
		internal double _min
		{
			get
			{
				return myMin;
			}
		}

		//==========================================================================================
		// Eigenschaften
		//==========================================================================================
		internal double _max
		{
			get
			{
				return myMax;
			}
		}

		//==========================================================================================
		// Datenladen
		//==========================================================================================
		private void loadXmlData( System.Xml.XmlReader _xml)
		{
			// Empty or missing attributes keep the defaults. double.Parse and int.Parse use the
			// current culture and throw on malformed text, which is not caught here.
			string strVal = _xml.GetAttribute("min");
			if (strVal != null && strVal.Length > 0)
				myMin = double.Parse(strVal);

			strVal = _xml.GetAttribute("max");
			if (strVal != null && strVal.Length > 0)
				myMax = double.Parse(strVal);

			strVal = _xml.GetAttribute("prec");
			if (strVal != null && strVal.Length > 0)
				myPrec = int.Parse(strVal);

			// Written as-is into the unit label by drawYTicks; null when the attribute is absent.
			myUnit = _xml.GetAttribute("unit");
		}
	}
}
