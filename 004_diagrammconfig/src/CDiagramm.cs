/*
 * Holds the settings of a chart widget plugin with up to three lines and one or two y axes, and
 * moves them between property-grid fields, a project XML and a server XML. Init must run first: it
 * creates the shared compression and axis objects, builds the axis field groups and reads the
 * color choices, and LoadFromArray and CreateChild depend on all of these. Grid fields are bound
 * to this object or to a CLine by property name, so the property setters run when the user edits a
 * value. SaveToArray writes the XML that LoadFromArray reads back, and Write builds a separate
 * entry-based XML for the server. selectedLine, set when a line is shown in the grid, is the
 * target for DropOverGrid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using de.cyteza.config_framework;
using de.cyteza.config_framework.Core.Util;


namespace diagramm_config
{
	/// <summary>
	/// Plugin object for one chart; the framework calls its interface methods for loading, saving,
	/// grid display, child (line) handling and drag and drop.
	/// </summary>
	public class CDiagramm : ILocalizablePlugin, IPlugin, IWidgetProject
	{
		// Public
		public static CDiagramm instance;

		// Private
		private List<CLine> lineList = new List<CLine>();
		/// <summary>
		/// Min and max fields of axis 1, kept apart from the group so the yAxis1_minmax_enabled
		/// setter can show or hide just these two.
		/// </summary>
		private List<CGridFieldStandard> minmaxList1 = new List<CGridFieldStandard>();
		private List<CGridFieldStandard> minmaxList2 = new List<CGridFieldStandard>();
		private List<CColor> colorList = new List<CColor>();

		/// <summary>
		/// Created in the field initialiser, so CQConfig.FW must already be usable when a CDiagramm
		/// is constructed.
		/// </summary>
		private CGridFieldGroup groupAxis1 = new CGridFieldGroup(0, CQConfig.FW.Translate("#0-3_yAxis1"), true);
		private CGridFieldGroup groupAxis2 = new CGridFieldGroup(1, CQConfig.FW.Translate("#0-3_yAxis2"), true);

		/// <summary>
		/// Null until Init fills it; LoadFromArray resolves a line's attribute numbers against
		/// these lists.
		/// </summary>
		private List<CCompresion> compList;
		private List<CAxis> axisList;
		private List<CAxisCount> axisCountList;

		/// <summary>
		/// Line last shown by OnSelectChild; DropOverGrid writes dropped items into it.
		/// </summary>
		private CLine selectedLine;

		private int _yAxis1_min;
		private int _yAxis2_min;
		private int _yAxis1_max;
		private int _yAxis2_max;
		private bool _yAxis1_minmax_enabled;
		private bool _yAxis2_minmax_enabled;
		private int _yAxis1_komma;
		private int _yAxis2_komma;
		private string _yAxis1_unit = "";
		private string _yAxis2_unit = "";

		private int _reload_hour;
		private int _reload_day;
		private int _reload_week;
		private int _reload_month;
		private int _reload_year;

		/// <summary>
		/// Takes whatever CAxisCount.axis1 holds when the object is constructed, which happens
		/// before Init has a chance to create it.
		/// </summary>
		private CAxisCount _axis_count = CAxisCount.axis1;






		/// <summary>
		/// One row per line, in list order: column 0 is the line ID plus ".line", column 1 the
		/// caption; two lines with IDs 4 and 7 give a 2 x 2 array with keys "4.line" and "7.line".
		/// </summary>
		public string[,] L10NKeys 
		{
			get 
			{
				string[,] ret = new string[lineList.Count, 2];
				for (int i = 0; i < lineList.Count; i++)
				{
					CLine line = lineList[i];
					ret[i, 0] = line.ID + ".line";
					ret[i, 1] = line.caption;
				}
				return ret;
			}
		}



		#region Properties


		public int yAxis1_min
		{
			get
			{
				return _yAxis1_min;
			}
			set
			{
				_yAxis1_min = value;
			}

		}

		public int yAxis2_min
		{
			get
			{
				return _yAxis2_min;
			}
			set
			{
				_yAxis2_min = value;
			}

		}

		public int yAxis1_max
		{
			get
			{
				return _yAxis1_max;
			}
			set
			{
				_yAxis1_max = value;
			}

		}

		public int yAxis2_max
		{
			get
			{
				return _yAxis2_max;
			}
			set
			{
				_yAxis2_max = value;
			}

		}

		public bool yAxis1_minmax_enabled
		{
			get
			{
				return _yAxis1_minmax_enabled;
			}
			// Stores the flag and shows or hides the axis-1 min and max fields to match, so the
			// grid offers min and max only while a manual range is on.
			set
			{
				_yAxis1_minmax_enabled = value;

				foreach (CGridFieldStandard item in minmaxList1)
				{
					item.Visible = value;
				}
			}
		}

		public bool yAxis2_minmax_enabled
		{
			get
			{
				return _yAxis2_minmax_enabled;
			}
			set
			{
				_yAxis2_minmax_enabled = value;

				foreach (CGridFieldStandard item in minmaxList2)
				{
					item.Visible = value;
				}
			}
		}

		public int yAxis1_komma
		{
			get
			{
				return _yAxis1_komma;
			}
			// Only 0 to 3 is accepted; any other value, such as 5, is dropped silently and the old
			// value stays. LoadFromArray writes the field directly and skips this check.
			set
			{
				if ((value <= 3) && (value >= 0))
				{
					_yAxis1_komma = value;
				}
			}
		}

		public int yAxis2_komma
		{
			get
			{
				return _yAxis2_komma;
			}
			set
			{
				if ((value <= 3) && (value >= 0))
				{
					_yAxis2_komma = value;
				}
			}
		}

		public string yAxis1_unit
		{
			get
			{
				return _yAxis1_unit;
			}
			set
			{
				_yAxis1_unit = value;
			}
		}

		public string yAxis2_unit
		{
			get
			{
				return _yAxis2_unit;
			}
			set
			{
				_yAxis2_unit = value;
			}
		}


		public int reload_hour
		{
			get
			{
				return _reload_hour;
			}
			set
			{
				_reload_hour = value;
			}

		}

		public int reload_day
		{
			get
			{
				return _reload_day;
			}
			set
			{
				_reload_day = value;
			}

		}

		public int reload_week
		{
			get
			{
				return _reload_week;
			}
			set
			{
				_reload_week = value;
			}

		}

		public int reload_month
		{
			get
			{
				return _reload_month;
			}
			set
			{
				_reload_month = value;
			}

		}

		public int reload_year
		{
			get
			{
				return _reload_year;
			}
			set
			{
				_reload_year = value;
			}
		}

		public CAxisCount axis_count
		{
			get
			{
				return _axis_count;
			}
			// Switches the second axis group and each line's axis selector on or off together. A
			// value that is neither axis1 nor axis2 changes the stored value only and leaves
			// visibility as it was.
			set
			{
				_axis_count = value;
				if (value == CAxisCount.axis1)
				{
					groupAxis2.Visible = false;
					foreach (CLine line in lineList)
					{
						line.axisGridField.Visible = false;
					}
				}
				if (value == CAxisCount.axis2)
				{
					groupAxis2.Visible = true;
					foreach (CLine line in lineList)
					{
						line.axisGridField.Visible = true;
					}
				}
			}

		}



		#endregion




		/// <summary>
		/// Wird direkt nach dem Laden der DLL aufgerufen
		/// </summary>
		/// <param name="_defaultLang">2-Buchstaben Sprachkennung</param>
		/// <param name="_configXml">XmlReader, aus dem die Config des Plugin geladen wird</param>
		/// <param name="_pim">die zuständige Image-Klasse</param>
		public void Init(string _defaultLang, XmlReader _configXml, CPluginImageManager _pim)
		{
			// Compression objects are created on every call; the axis objects are created only on
			// the first call, tracked by CAxis.axis1 still being null.
			instance = this;

			/* Kompressionen */
			CCompresion.compression_avg = new CCompresion(2);
			CCompresion.compression_min = new CCompresion(1);
			CCompresion.compression_max = new CCompresion(3);


			/* Achsen */
			if (CAxis.axis1 == null)
			{
				CAxis.axis1 = new CAxis(1, "#0-3_yAxis1");
				CAxis.axis2 = new CAxis(2, "#0-3_yAxis2");

				CAxisCount.axis1 = new CAxisCount(1, "#0-3_yAxisCount1");
				CAxisCount.axis2 = new CAxisCount(2, "#0-3_yAxisCount2");
			}

			// The order here (min, max, avg) is the order the compression list shows in the line
			// grid.
			compList = new List<CCompresion>(new CCompresion[] { CCompresion.compression_min, CCompresion.compression_max, CCompresion.compression_avg });
			axisList = new List<CAxis>(new CAxis[] { CAxis.axis1, CAxis.axis2 });
			axisCountList = new List<CAxisCount>(new CAxisCount[] { CAxisCount.axis1, CAxisCount.axis2 });


			//Achse 1
			groupAxis1.Add(new CGridFieldCheckbox(11, CQConfig.FW.Translate("#0-3_yAxis1_minmax_enabled"), CQConfig.FW.Translate("#0-3_yAxis1_minmax_enabled_comment"), this, "yAxis1_minmax_enabled"));
			// The same objects go into minmaxList1 and into the group, so the visibility the
			// setter sets is what the grid shows.
			minmaxList1.Add(new CGridFieldStandard(2, CQConfig.FW.Translate("#0-3_yAxis1_min"), CQConfig.FW.Translate("#0-3_yAxis1_min_comment"), this, "yAxis1_min"));
			minmaxList1.Add(new CGridFieldStandard(3, CQConfig.FW.Translate("#0-3_yAxis1_max"), CQConfig.FW.Translate("#0-3_yAxis1_max_comment"), this, "yAxis1_max"));
			groupAxis1.Add(minmaxList1[0]);
			groupAxis1.Add(minmaxList1[1]);
			groupAxis1.Add(new CGridFieldStandard(4, CQConfig.FW.Translate("#0-3_yAxis1_komma"), CQConfig.FW.Translate("#0-3_yAxis1_komma_comment"), this, "yAxis1_komma"));
			groupAxis1.Add(new CGridFieldStandard(6, CQConfig.FW.Translate("#0-3_yAxis1_unit"), CQConfig.FW.Translate("#0-3_yAxis1_unit_comment"), this, "yAxis1_unit"));
			
			//Achse 2
			groupAxis2.Add(new CGridFieldCheckbox(11, CQConfig.FW.Translate("#0-3_yAxis1_minmax_enabled"), CQConfig.FW.Translate("#0-3_yAxis1_minmax_enabled_comment"), this, "yAxis2_minmax_enabled"));
			// Axis-2 fields reuse the axis-1 text keys for their labels but are bound to the
			// yAxis2_* properties.
			minmaxList2.Add(new CGridFieldStandard(2, CQConfig.FW.Translate("#0-3_yAxis1_min"), CQConfig.FW.Translate("#0-3_yAxis1_min_comment"), this, "yAxis2_min"));
			minmaxList2.Add(new CGridFieldStandard(3, CQConfig.FW.Translate("#0-3_yAxis1_max"), CQConfig.FW.Translate("#0-3_yAxis1_max_comment"), this, "yAxis2_max"));
			groupAxis2.Add(minmaxList2[0]);
			groupAxis2.Add(minmaxList2[1]);
			groupAxis2.Add(new CGridFieldStandard(4, CQConfig.FW.Translate("#0-3_yAxis1_komma"), CQConfig.FW.Translate("#0-3_yAxis1_komma_comment"), this, "yAxis2_komma"));
			groupAxis2.Add(new CGridFieldStandard(5, CQConfig.FW.Translate("#0-3_yAxis1_unit"), CQConfig.FW.Translate("#0-3_yAxis1_unit_comment"), this, "yAxis2_unit"));
			// The second group starts visible only if two axes are already selected.
			groupAxis2.Visible = (axis_count == CAxisCount.axis2);



			// Any exception ends the read silently; colors read before the failure stay in
			// colorList.
			try
			{
				// Nodes are read forever so only proceed as long as nodes are found
				_configXml.MoveToContent();

				// If node is empty, then do nothing
				if (_configXml.IsEmptyElement == false)
				{
					while (_configXml.Read())
					{

						if (_configXml.NodeType == XmlNodeType.Element)
						{
							string node = _configXml.Name;
							switch (node)
							{
								case "color":
									// Each color element gives a caption and a numeric key; a key
									// that fails to parse leaves id at 0, because TryParse writes
									// 0 on failure.
									CColor color = new CColor(0, _configXml.GetAttribute("caption"));
									int.TryParse(_configXml.GetAttribute("key"), out color.id);
									colorList.Add(color);
									break;
							}
						}
					}
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Prozedur zum laden der Daten vom PC
		/// </summary>
		/// <param name="data"></param>
		public void LoadFromArray(byte[] data)
		{
			// Null data is ignored and the current settings stay unchanged.
			if (data != null)
			{
				try
				{
					// Elements are matched by name wherever they occur, so nesting is not checked;
					// lines found are appended to lineList without clearing it first.
					using (XmlReader xml = XmlReader.Create((new MemoryStream(data))))
					{
						xml.MoveToContent();
						if (!xml.IsEmptyElement)
						{

							// Decides what an archiv_* element means: while null, it carries a
							// chart-wide reload span; after a line element, it carries that line's
							// archive link ID.
							CLine currentLine = null;

							while (xml.Read())
							{
								if (xml.NodeType == XmlNodeType.Element)
								{
									string node = xml.Name;
									switch (node)
									{
										case "chart":
											int axisN = 0;
											int.TryParse(xml.GetAttribute("axis"), out axisN);
											if (axisN == 2)
											{
												// Goes through the setter so the second axis group
												// and the per-line axis selectors follow the loaded
												// value; any axis value other than 2, including a
												// missing one, means one axis.
												axis_count = CAxisCount.axis2;
											}
											else
											{
												axis_count = CAxisCount.axis1;
											}
											break;

										case "scale_1":
											// A missing or non-numeric prec stores 0; the 0 to 3
											// range of the property setter is not applied here.
											int.TryParse(xml.GetAttribute("prec"), out _yAxis1_komma);

											// The range is on only if both min and max parse. A
											// missing min sets min to 0 and, through
											// short-circuiting, leaves max at its old value;
											// min="10" with no max stores 10 but turns the range
											// off.
											_yAxis1_minmax_enabled = int.TryParse(xml.GetAttribute("min"), out _yAxis1_min);
											_yAxis1_minmax_enabled = _yAxis1_minmax_enabled && int.TryParse(xml.GetAttribute("max"), out _yAxis1_max);

											// GetAttribute gives null when the attribute is
											// absent, so the unit can become null.
											_yAxis1_unit = xml.GetAttribute("unit");

											// Assigning the field's own value through the setter
											// updates the visibility of the min and max fields.
											yAxis1_minmax_enabled = _yAxis1_minmax_enabled;
											break;

										case "scale_2":
											int.TryParse(xml.GetAttribute("prec"), out _yAxis2_komma);

											_yAxis2_minmax_enabled = int.TryParse(xml.GetAttribute("min"), out _yAxis2_min);
											_yAxis2_minmax_enabled = _yAxis2_minmax_enabled && int.TryParse(xml.GetAttribute("max"), out _yAxis2_max);

											_yAxis2_unit = xml.GetAttribute("unit");

											yAxis2_minmax_enabled = _yAxis2_minmax_enabled;
											break;

										case "reload":
											// Puts archiv_* elements that follow back into
											// chart-wide span mode.
											currentLine = null;
											break;

										// Example: reload/archiv_hour span="24" sets reload_hour
										// to 24, while archiv_hour id="17" after a line element
										// links that line's hour archive to 17.
										case "archiv_hour":
											if (currentLine == null)
											{
												int.TryParse(xml.GetAttribute("span"), out _reload_hour);
											}
											else
											{
												int id = 0;
												int.TryParse(xml.GetAttribute("id"), out id);
												currentLine.archiv_hour.SetID(id);
											}
											break;

										case "archiv_day":
											if (currentLine == null)
											{
												int.TryParse(xml.GetAttribute("span"), out _reload_day);
											}
											else
											{
												int id = 0;
												int.TryParse(xml.GetAttribute("id"), out id);
												currentLine.archiv_day.SetID(id);
											}
											break;

										case "archiv_week":
											if (currentLine == null)
											{
												int.TryParse(xml.GetAttribute("span"), out _reload_week);
											}
											else
											{
												int id = 0;
												int.TryParse(xml.GetAttribute("id"), out id);
												currentLine.archiv_week.SetID(id);
											}
											break;

										case "archiv_month":
											if (currentLine == null)
											{
												int.TryParse(xml.GetAttribute("span"), out _reload_month);
											}
											else
											{
												int id = 0;
												int.TryParse(xml.GetAttribute("id"), out id);
												currentLine.archiv_month.SetID(id);
											}
											break;

										case "archiv_year":
											if (currentLine == null)
											{
												int.TryParse(xml.GetAttribute("span"), out _reload_year);
											}
											else
											{
												int id = 0;
												int.TryParse(xml.GetAttribute("id"), out id);
												currentLine.archiv_year.SetID(id);
											}
											break;

										case "line":
											// Becomes the target for the archiv_* elements that
											// follow until the next line or reload element.
											CLine lin = new CLine(false);
											lineList.Add(lin);
											currentLine = lin;
											
											// The line ID comes from the id attribute via
											// ItemUtils.GetCommonID, which gets the shared
											// CLine.Sequence counter by reference.
											lin.ID = ItemUtils.GetCommonID(xml.GetAttribute("id"), ref CLine.Sequence);
											lin.caption = xml.GetAttribute("title");

											int colorN = 0;
											int.TryParse(xml.GetAttribute("color"), out colorN);
											// The color is found by its numeric key from the
											// config; the last match wins, and with no match the
											// line keeps the color its constructor gave it.
											foreach (CColor item in colorList)
											{
												if (item.id == colorN)
												{
													lin.color = item;
												}
											}
											
											int axisN_t = 0;
											int.TryParse(xml.GetAttribute("axis"), out axisN_t);
											foreach (CAxis item in axisList)
											{
												if (item.id == axisN_t)
												{
													lin.axis = item;
												}
											}
											
											// calc is matched against the compression type numbers
											// 1 (min), 3 (max) and 2 (avg); a missing calc parses
											// to 0, matches nothing and leaves the compression
											// unchanged.
											int compN = 0;
											int.TryParse(xml.GetAttribute("calc"), out compN);
											foreach (CCompresion item in compList)
											{
												if (item.type == compN)
												{
													lin.compression = item;
												}
											}

											int tagN = 0;
											int.TryParse(xml.GetAttribute("tag"), out tagN);
											lin.aktWert.SetID(tagN);

											break;
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Only the message is logged; lines and values read before the error stay
					// applied.
					CQConfig.FW.LogError("LoadFromArray: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Prozedur zum speichern der Daten auf dem PC
		/// </summary>
		/// <param name="data"></param>
		public void SaveToArray(out byte[] data)
		{
			// Colors already written, used to warn when two lines share a color; the duplicate is
			// still saved.
			List<CColor> zw = new List<CColor>();

			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					using (XmlWriter xml = XmlWriter.Create(ms))
					{
						xml.WriteStartElement("project");

						// chart stays open until after lines, so scale_1, scale_2, reload and
						// lines are all its children; LoadFromArray does not depend on this
						// nesting.
						xml.WriteStartElement("chart");
						xml.WriteAttributeString("axis", (axis_count == CAxisCount.axis2) ? "2" : "1");

						xml.WriteStartElement("scale_1");
						xml.WriteAttributeString("prec", yAxis1_komma.ToString());
						// min and max are written only with a manual range on; on reload their
						// absence turns the range off again.
						if (_yAxis1_minmax_enabled)
						{
							xml.WriteAttributeString("min", yAxis1_min.ToString());
							xml.WriteAttributeString("max", yAxis1_max.ToString());
						}
						xml.WriteAttributeString("unit", yAxis1_unit);
						xml.WriteEndElement(); //scale_1

						// scale_2 is written only with two axes, so loading a one-axis project
						// keeps the axis-2 values that were already in memory.
						if (axis_count == CAxisCount.axis2)
						{
							xml.WriteStartElement("scale_2");
							xml.WriteAttributeString("prec", yAxis2_komma.ToString());
							if (_yAxis2_minmax_enabled)
							{
								xml.WriteAttributeString("min", yAxis2_min.ToString());
								xml.WriteAttributeString("max", yAxis2_max.ToString());
							}
							xml.WriteAttributeString("unit", yAxis2_unit);
							xml.WriteEndElement(); //scale_2
						}

						// The reload spans come before lines, because LoadFromArray reads archiv_*
						// elements as spans only until the first line element.
						xml.WriteStartElement("reload");
						xml.WriteStartElement("archiv_hour");
						xml.WriteAttributeString("span", reload_hour.ToString());
						xml.WriteEndElement(); //archiv_hour

						xml.WriteStartElement("archiv_day");
						xml.WriteAttributeString("span", reload_day.ToString());
						xml.WriteEndElement(); //archiv_day

						xml.WriteStartElement("archiv_week");
						xml.WriteAttributeString("span", reload_week.ToString());
						xml.WriteEndElement(); //archiv_week

						xml.WriteStartElement("archiv_month");
						xml.WriteAttributeString("span", reload_month.ToString());
						xml.WriteEndElement(); //archiv_month

						xml.WriteStartElement("archiv_year");
						xml.WriteAttributeString("span", reload_year.ToString());
						xml.WriteEndElement(); //archiv_year

						xml.WriteEndElement(); // reload

						xml.WriteStartElement("lines");
						foreach (CLine item in lineList)
						{
							xml.WriteStartElement("line");
							xml.WriteAttributeString("id", item.ID.ToString());
							if (item.color != null)
							{
								xml.WriteAttributeString("color", item.color.id.ToString());
								if (zw.Contains(item.color))
								{
									CQConfig.FW.LogWarning(String.Format(CQConfig.FW.Translate("#0-3_warning_color"), item.color.ToString()));
								}
								else
								{
									zw.Add(item.color);
								}
							}
							xml.WriteAttributeString("title", item.caption);
							if (item.compression != null)
							{
								xml.WriteAttributeString("calc", item.compression.type.ToString());
							}
							xml.WriteAttributeString("tag", item.aktWert.ID.ToString());
							// A line's axis is written only with two axes; with one, the loaded
							// line keeps the axis its constructor gave it.
							if (axis_count == CAxisCount.axis2 && item.axis != null)
							{
								xml.WriteAttributeString("axis", item.axis.id.ToString());
							}
							xml.WriteStartElement("archiv_hour");
							xml.WriteAttributeString("id", item.archiv_hour.ID.ToString());
							xml.WriteEndElement(); //archiv_hour

							xml.WriteStartElement("archiv_day");
							xml.WriteAttributeString("id", item.archiv_day.ID.ToString());
							xml.WriteEndElement(); //archiv_day

							xml.WriteStartElement("archiv_week");
							xml.WriteAttributeString("id", item.archiv_week.ID.ToString());
							xml.WriteEndElement(); //archiv_week

							xml.WriteStartElement("archiv_month");
							xml.WriteAttributeString("id", item.archiv_month.ID.ToString());
							xml.WriteEndElement(); //archiv_month

							xml.WriteStartElement("archiv_year");
							xml.WriteAttributeString("id", item.archiv_year.ID.ToString());
							xml.WriteEndElement(); //archiv_year
							xml.WriteEndElement(); //line
						}
						xml.WriteEndElement(); //lines
						xml.WriteEndElement(); //chart

						xml.WriteEndElement(); //project

						xml.Flush();
					}
					// Read after the writer is disposed, so everything buffered is in the stream;
					// on any exception data is null instead.
					data = ms.ToArray();
				}
			}
			catch (Exception ex)
			{
				CQConfig.FW.LogError("SaveToArray: " + ex.Message);
				data = null;
			}
		}

		/// <summary>
		/// Prozedur bei Übertragung zum Server. Servereigene XML wird erstellt
		/// </summary>
		/// <param name="data">byte[] as reference</param>
		public void Write(out byte[] data)
		{
			// Every setting becomes an entry element (see WriteNodeEntry) under datapoints, and
			// each line becomes a repeat with id "lines".
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					using (XmlWriter xml = XmlWriter.Create(ms))
					{
						xml.WriteStartElement("project");

						xml.WriteElementString("api_version", "1.0");

						xml.WriteStartElement("views");
						// These view flags are fixed and do not depend on any setting.
						xml.WriteElementString("homeserver", "True");
						xml.WriteElementString("homeserver_half", "True");
						xml.WriteElementString("homeserver_full", "True");
						xml.WriteElementString("homeserver_mobile", "True");
						xml.WriteEndElement(); //</views>

						xml.WriteStartElement("datapoints");

						string axisN = (axis_count == CAxisCount.axis2) ? "2" : "1";

						WriteNodeEntry(xml, "config", "axis", "integer", axisN);
						WriteNodeEntry(xml, "config", "scale1Precision", "integer", yAxis1_komma.ToString());
						WriteNodeEntry(xml, "config", "scale1Unit", "string", yAxis1_unit);
						// bool.ToString gives "True" or "False". Unlike SaveToArray, min and max
						// are always sent, and the flag tells the server whether to use them.
						WriteNodeEntry(xml, "config", "scale1RangeManual", "bool", _yAxis1_minmax_enabled.ToString());
						WriteNodeEntry(xml, "config", "scale1RangeMin", "float", yAxis1_min.ToString());
						WriteNodeEntry(xml, "config", "scale1RangeMax", "float", yAxis1_max.ToString());

						// Axis-2 entries are sent only with two axes, as in SaveToArray.
						if (axisN == "2")
						{
							WriteNodeEntry(xml, "config", "scale2Precision", "integer", yAxis2_komma.ToString());
							WriteNodeEntry(xml, "config", "scale2Unit", "string", yAxis2_unit);
							WriteNodeEntry(xml, "config", "scale2RangeManual", "bool", _yAxis2_minmax_enabled.ToString());
							WriteNodeEntry(xml, "config", "scale2RangeMin", "float", yAxis2_min.ToString());
							WriteNodeEntry(xml, "config", "scale2RangeMax", "float", yAxis2_max.ToString());
						}

						WriteNodeEntry(xml, "config", "reloadHour", "integer", reload_hour.ToString());
						WriteNodeEntry(xml, "config", "reloadDay", "integer", reload_day.ToString());
						WriteNodeEntry(xml, "config", "reloadWeek", "integer", reload_week.ToString());
						WriteNodeEntry(xml, "config", "reloadMonth", "integer", reload_month.ToString());
						WriteNodeEntry(xml, "config", "reloadYear", "integer", reload_year.ToString());

						//add repeats section
						xml.WriteStartElement("repeats");

						foreach (CLine item in lineList)
						{
							xml.WriteStartElement("repeat");
							xml.WriteAttributeString("id", "lines");

							WriteNodeEntry(xml, "datapoint", "tag", "float", item.aktWert.ID.ToString());

							// The line's axis is sent whatever the axis count, unlike SaveToArray,
							// which writes it only with two axes.
							if (item.axis != null)
							{
								WriteNodeEntry(xml, "config", "axis", "integer", item.axis.id.ToString());
							}

							if (item.color != null)
							{
								WriteNodeEntry(xml, "config", "color", "integer", item.color.id.ToString());
							}

							// compression is read without a null check; a line without one raises
							// an exception that the catch below turns into data = null.
							WriteNodeEntry(xml, "config", "calc", "integer", item.compression.type.ToString());
							WriteNodeEntry(xml, "config", "title", "string", item.caption);
							WriteNodeEntry(xml, "config", "archiveHour", "string", item.archiv_hour.ID.ToString());
							WriteNodeEntry(xml, "config", "archiveDay", "string", item.archiv_day.ID.ToString());
							WriteNodeEntry(xml, "config", "archiveWeek", "string", item.archiv_week.ID.ToString());
							WriteNodeEntry(xml, "config", "archiveMonth", "string", item.archiv_month.ID.ToString());
							WriteNodeEntry(xml, "config", "archiveYear", "string", item.archiv_year.ID.ToString());

							xml.WriteEndElement(); //</repeat>

						

						}

						xml.WriteEndElement(); //</repeats>
						xml.WriteEndElement(); //</datapoints>

						xml.WriteEndElement(); //</project>

						xml.Flush();
					}
					data = ms.ToArray();
				}
			}
			catch (Exception ex)
			{
				CQConfig.FW.LogError("Write: " + ex.Message);
				data = null;
			}
		}

		/// <summary>
		/// Writes one entry element with node, id and type attributes and the value as escaped text
		/// content, for example &lt;entry node="config" id="axis"
		/// type="integer"&gt;2&lt;/entry&gt;.
		/// </summary>
		private void WriteNodeEntry(XmlWriter xml, string node, string id, string type, string value)
		{
			xml.WriteStartElement("entry");
			xml.WriteAttributeString("node", node);
			xml.WriteAttributeString("id", id);
			xml.WriteAttributeString("type", type);
			xml.WriteString(value);
			xml.WriteEndElement(); //</entry>
		
		}







		#region IPlugin-Methoden

		/// <summary>
		/// Gibt eine Liste aller verwendeten Verknüpfungen zurück.
		/// </summary>
		/// <param name="_lst">Eine Liste aller verwendeten CPluginLinks</param>
		public void GetLinks(ref List<CPluginLink> _lst)
		{
			// Adds six links per line to the caller's list without clearing it first, so three
			// lines add 18 entries.
			foreach (CLine item in lineList)
			{
				_lst.Add(item.archiv_day);
				_lst.Add(item.archiv_hour);
				_lst.Add(item.archiv_month);
				_lst.Add(item.archiv_week);
				_lst.Add(item.archiv_year);
				_lst.Add(item.aktWert);
			}
		}


		/// <summary>
		/// Alle Child-Objekte werden zurückgegeben.
		/// </summary>
		/// <returns>Liste aller Childobjecte (Linien)</returns>
		public CPluginListItems GetChilds()
		{
			CPluginListItems ret = new CPluginListItems();
			// Sorting is off so the tree shows lines in lineList order.
			ret.Sort = false;

			foreach (CLine item in lineList)
			{
				ret.Items.Add(new CPluginListItem(item.ID, item));
			}
			return ret;
		}


		/// <summary>
		/// Ein Child-Objekt wurde ausgewählt: _cfg muss mit dieses Linie gefüllt werden.
		/// </summary>
		/// <param name="_child">Die Childinformation, das vorher an IList übergeben wurde</param>
		/// <param name="_cfg">Das Grid muss von Hand gefüllt werden</param>
		public void OnSelectChild(CPluginListItem _child, CGridFields _cfg)
		{
			_cfg.HelpTopic = "/html/lines.html";
			_cfg.Title = CQConfig.FW.Translate("#0-3_line_grid_title");

			CLine child = _child.Tag as CLine;
			if (child != null)
			{
				// Remembered for DropOverGrid, which writes dropped items into this line.
				selectedLine = child;
				// Field IDs 5 to 9 (archives) and 10 (value) must match the numbers DropOverGrid
				// switches on.
				_cfg.Fields.Add(new CGridFieldStandard(1, CQConfig.FW.Translate("#0-3_line_caption"), CQConfig.FW.Translate("#0-3_line_caption_comment"), child, "caption"));
				_cfg.Fields.Add(new CGridFieldList(2, CQConfig.FW.Translate("#0-3_line_color"), CQConfig.FW.Translate("#0-3_line_color_comment"), colorList.ToArray(), child, "color"));
				
				_cfg.Fields.Add(new CGridFieldList(3, CQConfig.FW.Translate("#0-3_line_compression"), CQConfig.FW.Translate("#0-3_line_compression_comment"), compList.ToArray(), child, "compression"));

				// The line's own axis field is reused, so the visibility set by the axis_count
				// setter carries over.
				_cfg.Fields.Add(child.axisGridField);
								

				_cfg.Fields.Add(new CGridFieldCobject(10, CQConfig.FW.Translate("#0-3_line_value"), CQConfig.FW.Translate("#0-3_line_value_comment"), child, "aktWert"));


				CGridFieldGroup groupData = new CGridFieldGroup(0, CQConfig.FW.Translate("#0-3_line_data"), true);
				groupData.Add(new CGridFieldArchive(5, CQConfig.FW.Translate("#0-3_line_archiv_hour"), CQConfig.FW.Translate("#0-3_line_archiv_hour_comment"), child, "archiv_hour"));
				groupData.Add(new CGridFieldArchive(6, CQConfig.FW.Translate("#0-3_line_archiv_day"), CQConfig.FW.Translate("#0-3_line_archiv_day_comment"), child, "archiv_day"));
				groupData.Add(new CGridFieldArchive(7, CQConfig.FW.Translate("#0-3_line_archiv_week"), CQConfig.FW.Translate("#0-3_line_archiv_week_comment"), child, "archiv_week"));
				groupData.Add(new CGridFieldArchive(8, CQConfig.FW.Translate("#0-3_line_archiv_month"), CQConfig.FW.Translate("#0-3_line_archiv_hour_comment"), child, "archiv_month"));
				groupData.Add(new CGridFieldArchive(9, CQConfig.FW.Translate("#0-3_line_archiv_year"), CQConfig.FW.Translate("#0-3_line_archiv_year_comment"), child, "archiv_year"));

				_cfg.Fields.Add(groupData);

			}
		}


		/// <summary>
		/// Erstellt ein neues Child-Objekt
		/// </summary>
		/// <returns>Das Child-Objekt (Linie), Null wird zurückgegeben wenn 3 Linien erreicht wurden</returns>
		public CPluginListItem CreateChild()
		{
			// Up to three lines, the same limit CanAddChilds reports. The first configured color
			// is the default, so colorList must hold at least one color or the index throws.
			if (lineList.Count < 3)
			{
				CLine newLine = new CLine(true);
				newLine.color = colorList[0];
				lineList.Add(newLine);
				return new CPluginListItem(newLine.ID, newLine);
			}
			return null;
		}


		/// <summary>
		/// Löscht eines der Child-Objekte
		/// </summary>
		/// <param name="_child">Child-Objekt (Linie), das gelöscht werden soll.</param>
		/// <returns>Wahrheitswert, OB Löschung erfolgreich war oder nicht </returns>
		public bool DeleteChild(CPluginListItem _child)
		{
			// Returns false when the tag is not a CLine in the list; selectedLine is not cleared,
			// even when it is the line removed.
			CLine child = _child.Tag as CLine;
			return lineList.Remove(child);
		}


		/// <summary>
		/// Ein Node des Baumes wurde ausgewählt: _cfg muss mit den Inhalten des Nodes gefüllt werden.
		/// </summary>
		/// <param name="_fields">Das Grid muss von Hand gefüllt werden</param>
		public void OnSelectNode(CGridFields _fields)
		{
			_fields.HelpTopic = "/html/index.html";
			_fields.Title = CQConfig.FW.Translate("#0-3_diagramm_grid_title");

			CGridFields ret = _fields;

			// The same group objects are added on each call, so field visibility set earlier stays
			// in force.
			ret.Fields.Add(groupAxis1);
			ret.Fields.Add(groupAxis2);
			ret.Fields.Add(new CGridFieldList(9, CQConfig.FW.Translate("#0-3_axis_count"), CQConfig.FW.Translate("#0-3_axis_count_comment"), axisCountList.ToArray(), this, "axis_count"));

			ret.Fields.Add(new CGridFieldStandard(3, CQConfig.FW.Translate("#0-3_reload_hour"), CQConfig.FW.Translate("#0-3_reload_hour_comment"), this, "reload_hour"));
			ret.Fields.Add(new CGridFieldStandard(4, CQConfig.FW.Translate("#0-3_reload_day"), CQConfig.FW.Translate("#0-3_reload_day_comment"), this, "reload_day"));
			ret.Fields.Add(new CGridFieldStandard(5, CQConfig.FW.Translate("#0-3_reload_week"), CQConfig.FW.Translate("#0-3_reload_week_comment"), this, "reload_week"));
			ret.Fields.Add(new CGridFieldStandard(6, CQConfig.FW.Translate("#0-3_reload_month"), CQConfig.FW.Translate("#0-3_reload_month_comment"), this, "reload_month"));
			ret.Fields.Add(new CGridFieldStandard(7, CQConfig.FW.Translate("#0-3_reload_year"), CQConfig.FW.Translate("#0-3_reload_year_comment"), this, "reload_year"));

			// Re-applies axis-1 min/max visibility through the setter; axis 2 is not re-applied
			// here.
			yAxis1_minmax_enabled = _yAxis1_minmax_enabled;
		}


		public void OnItemChanged(CHsBase _item, ItemChangedTypes _type)
		{
		}

		/// <summary>
		/// Ist das Project gültig und kann gespeichert werden?
		/// </summary>
		/// <param name="_lst">Fehlerliste an den Nutzer, wenn das Projekt ungültig ist</param>
		/// <returns>Wahrheitswert, ob Projekt gültig ist.</returns>
		public bool Validate(ref List<CPluginErrorItem> _lst)
		{
			bool ret = true;

			if (yAxis1_minmax_enabled)
			{
				// min must be strictly below max: 0 and 0 fail, as do 10 and 5.
				if (yAxis1_min >= yAxis1_max)
				{
					_lst.Add(new CPluginErrorItem(EPluginErrorMsgType.emtError, CQConfig.FW.Translate("#0-3_error_minmax")));
					ret = false;
				}
			}

			// Checked whenever the axis-2 flag is set, even when only one axis is selected.
			if (yAxis2_minmax_enabled)
			{
				if (yAxis2_min >= yAxis2_max)
				{
					_lst.Add(new CPluginErrorItem(EPluginErrorMsgType.emtError, CQConfig.FW.Translate("#0-3_error_minmax")));
					ret = false;
				}
			}
			return ret;
		}


		#endregion

		#region IList - Methoden

		public void Free()
		{
		}

		public void MoveChildUp(CPluginListItem _child)
		{
		}

		public void MoveChildDown(CPluginListItem _child)
		{
		}

		public void OnGridChanged()
		{
		}

		public bool CanAddChilds()
		{
			// Same three-line limit as CreateChild.
			return lineList.Count < 3;
		}

		public bool CanDeleteChilds()
		{
			return lineList.Count > 0;
		}

		public bool CanMoveChilds()
		{
			return false;
		}

		#endregion
		#region IWidgetProject Members

		public bool CanDrop(DragDropDestination _destination, CHsBase _item, int _fieldID)
		{
			// Field IDs 5 and up are the archive fields (5 to 9) and the value field (10) of the
			// line grid.
			return _fieldID >= 5;
		}

		public void DropOverGrid(CHsBase _item, int _fieldID)
		{
			if (selectedLine != null)
			{
				// Field 10 links the line's current value; if that link refuses the item, control
				// falls into the archive block below, where 10 matches no case.
				if (_fieldID == 10)
				{
					if (_item != null)
					{
						if (selectedLine.aktWert.CanDrop(_item))
						{
							selectedLine.aktWert.SetID(_item.ID);
							return;
						}
					}
				}

				if (_fieldID >= 5)
				{
					if (_item != null)
					{
						// Whether any of the five archive fields accepts the item is decided by
						// the day link alone.
						if (selectedLine.archiv_day.CanDrop(_item))
						{
							switch (_fieldID)
							{
								case 5:
									selectedLine.archiv_hour.SetID(_item.ID);
									break;

								case 6:
									selectedLine.archiv_day.SetID(_item.ID);
									break;

								case 7:
									selectedLine.archiv_week.SetID(_item.ID);
									break;

								case 8:
									selectedLine.archiv_month.SetID(_item.ID);
									break;

								case 9:
									selectedLine.archiv_year.SetID(_item.ID);
									break;
							}
						}
					}
				}
			}
		}

		public CPluginListItem DropOverList(CHsBase _item)
		{
			// Returning null means nothing dropped on the list creates a line.
			return null;
		}

		#endregion
	}
}
