/*
 * Keeps an ordered list of station items, shows them to the host as list children and, when one is
 * selected, pushes the item's fields and then each value's fields into the host grid. The value
 * count then hides grid rows and value entries by position. SaveToArray and LoadFromArray
 * round-trip the items as "station_item" XML holding only visible values. Write builds a separate
 * export "project" with one repeat per item. selectedItem and fields are shared by selection, the
 * count callback and the drag-drop handlers, so a child must be selected before a grid drop is
 * handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using de.cyteza.config_framework;
using de.cyteza.config_framework.Extension;
using de.cyteza.config_net.data.type;
using de.cyteza.config_net.utils;

namespace plugin_Weatherstation
{
	public class CWeatherStation : ILocalizablePlugin, IPlugin, IWidgetProject
	{
		/// <summary>
		/// List order is the order used for children, saving, export and localization, and only
		/// MoveChildUp/MoveChildDown change it.
		/// </summary>
		List<CStationItem> items = new List<CStationItem>();

		CPluginImageManager imageManager;
		/// <summary>
		/// Set by OnSelectChild and CreateChild, and read by the count callback and the drop
		/// handlers; it stays null until one of those runs.
		/// </summary>
		CStationItem selectedItem;
		/// <summary>
		/// Grid handed over in OnSelectChild, kept so the count callback can change row visibility
		/// later.
		/// </summary>
		CGridFields fields;

		/// <summary>
		/// Builds "{ID}.caption" for every item; a single-value item adds "{ID}.0.value" only when
		/// that value is BOOLEAN; a multi-value item adds a title for each visible value and a
		/// value key for BOOLEAN ones.
		/// </summary>
		public string[,] L10NKeys
		{
			get
			{
				// Dictionary.Add throws on a repeated key, so two items with the same ID make this
				// getter throw.
				IDictionary<string, string> strings = new Dictionary<string, string>(this.items.Count);

				foreach (CStationItem item in this.items)
				{
					strings.Add(string.Format("{0}.caption", item.ID), item.Name);

					if (item.ValueCount.Count == 1)
					{
						var value = item.Values[0] as CStationItemValue;
						// The as-cast with ?. leaves out a first value that is not a
						// CStationItemValue instead of throwing.
						if (value?.FormatString.ToString() == "BOOLEAN")
						{
							strings.Add(string.Format("{0}.{1}.value", item.ID, 0), value.Unit);
						}
					}
					else if (item.ValueCount.Count > 1)
					{
						int valueIndex = 0;

						foreach (CStationItemValue value in item.Values)
						{
							if (value.Visible)
							{
								strings.Add(string.Format("{0}.{1}.title", item.ID, valueIndex), value.Title);
								if (value.FormatString.ToString() == "BOOLEAN")
								{
									strings.Add(string.Format("{0}.{1}.value", item.ID, valueIndex), value.Unit);
								}
							}
							// Counts hidden values too, so a key's index is the value's position
							// in Values, not among visible ones.
							valueIndex++;
						}
					}
				}
				return strings.ConvertDictionaryToArray2D<string>();
			}
		}

		/// <summary>
		/// On any exception the error is logged and data is null, never a partial document.
		/// </summary>
		public void Write(out byte[] data)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					using (XmlWriter xml = XmlWriter.Create(stream))
					{
						xml.WriteStartElement("project");
						xml.WriteElementString("api_version", "1.0");

						// <views>
						xml.WriteStartElement("views");
						// Only the mobile view is switched on for the export.
						xml.WriteElementString("homeserver", "False");
						xml.WriteElementString("homeserver_half", "False");
						xml.WriteElementString("homeserver_full", "False");
						xml.WriteElementString("homeserver_mobile", "True");
						xml.WriteEndElement();


						// <datapoints>
						xml.WriteStartElement("datapoints");
						xml.WriteStartElement("repeats");

						foreach (CStationItem item in this.items)
						{
							xml.WriteStartElement("repeat");
							// Every item becomes one instance of the same "repeatValue" repeat.
							xml.WriteAttributeString("id", "repeatValue");

							WriteNodeEntry(xml, "config", "label", "string", item.Name);
							WriteNodeEntry(xml, "config", "symbol", "icon", item.Icon.GetFile());

							xml.WriteStartElement("entry");
							xml.WriteAttributeString("node", "select");
							xml.WriteAttributeString("id", "type");


							xml.WriteStartElement("entry");
							xml.WriteAttributeString("node", "option");
							// Option id comes from the visible count: 3 gives "threeValues", 2
							// gives "twoValues", any other count, 0 included, gives "oneValue";
							// with 0 the else branch writes an empty option.
							List<CBaseItem> values = item.Values.FindAll((x) => (x as CStationItemValue).Visible);
							string countType = values.Count == 3 ? "threeValues" : values.Count == 2 ? "twoValues" : "oneValue";
							xml.WriteAttributeString("id", countType);

							// A single value gets no label entry and uses the plain "valueType"
							// and "suffix" ids.
							if (values.Count == 1)
							{
								CStationItemValue firstValue = values[0] as CStationItemValue;

								xml.WriteStartElement("entry");
								xml.WriteAttributeString("node", "select");
								xml.WriteAttributeString("id", "valueType");

								WriteValue(xml, firstValue);
								xml.WriteEndElement(); // End:  <entry node="select" id="valueType">

								// BOOLEAN values carry their texts as true/false labels and TEXT
								// values get no suffix.
								if (firstValue.FormatString.ToString() != "BOOLEAN" && firstValue.FormatString.ToString() != "TEXT")
								{
									WriteNodeEntry(xml, "config", "suffix", "string", firstValue.Unit);
								}
							}
							else
							{
								// Index is the position among visible values: 0, 1 and 2 map to
								// One, Two and Three, and any higher index would also map to
								// Three.
								foreach (var value in
									values.Select((x, i) => new { Value = x as CStationItemValue, Index = i }))
								{

									WriteNodeEntry(xml, "config",
										value.Index == 0 ? "labelValueOne" : (value.Index == 1 ? "labelValueTwo" : "labelValueThree"),
										"string",
										value.Value.Title);


									xml.WriteStartElement("entry");
									xml.WriteAttributeString("node", "select");


									xml.WriteAttributeString("id",
										value.Index == 0 ? "valueTypeOne" : (value.Index == 1 ? "valueTypeTwo" : "valueTypeThree"));

									WriteValue(xml, value.Value);
									xml.WriteEndElement(); // End:  <entry node="select" id="valueType...">

									if (value.Value.FormatString.ToString() != "BOOLEAN" && value.Value.FormatString.ToString() != "TEXT")
									{
										WriteNodeEntry(
											xml,
											"config",
											value.Index == 0 ? "suffixValueOne" : (value.Index == 1 ? "suffixValueTwo" : "suffixValueThree"),
											"string",
											value.Value.Unit
										);
									}
								}
							}

							// END: <entry node="option" id="...Value(s)">
							xml.WriteEndElement();
							// END:  <entry node="select" id="type">
							xml.WriteEndElement();
							// END: <repeat id="repeatValue">
							xml.WriteEndElement();
						}


						// END: <repeats>
						xml.WriteEndElement();

						// END: <datapoints>
						xml.WriteEndElement();

						// END: <project>
						xml.WriteEndElement();
						// Flush pushes buffered output into the stream before it is copied.
						xml.Flush();
					}
					// ToArray runs after the writer's using block has closed it, so all written
					// content is in the stream.
					data = stream.ToArray();
				}
			}
			catch (Exception ex)
			{
				CQConfig.FW.LogError("Write: " + ex.Message);
				data = null;
			}
		}

		#region write support methods


		/// <summary>
		/// Writes one option entry chosen by FormatString: BOOLEAN becomes "boolean" with a Binary
		/// datapoint; "0.000", "0.00", "0.0" and "0" become "float" with precision equal to the
		/// decimals, e.g. "0.00" gives 2; any other format becomes "string". The datapoint text is
		/// the ID of the CPluginLink in Tag1.
		/// </summary>
		private void WriteValue(XmlWriter xml, CStationItemValue value)
		{
			xml.WriteStartElement("entry");
			xml.WriteAttributeString("node", "option");

			if (value.FormatString.ToString() == "BOOLEAN")
			{
				xml.WriteAttributeString("id", "boolean");

				WriteNodeEntry(xml, "datapoint", "value", "Binary", value.Tag1.ID.ToString());

				// Unit "On/Off" yields labelTrue "On" and labelFalse "Off"; text after a second
				// slash is dropped. Without a slash the true label is empty and the false label is
				// "?".
				if (value.Unit != null && value.Unit.Contains('/'))
				{
					string[] labels = value.Unit?.Split(new char[] { '/' });
					WriteNodeEntry(xml, "config", "labelTrue", "string", labels[0]);
					WriteNodeEntry(xml, "config", "labelFalse", "string", labels[1]);
				}
				else
				{
					WriteNodeEntry(xml, "config", "labelTrue", "string", "");
					WriteNodeEntry(xml, "config", "labelFalse", "string", "?");
				}
			}
			else if (value.FormatString.ToString() == "0.000")
			{
				xml.WriteAttributeString("id", "float");
				WriteNodeEntry(xml, "datapoint", "value", "float", value.Tag1.ID.ToString());
				WriteNodeEntry(xml, "config", "precision", "integer", "3");
			}
			else if (value.FormatString.ToString() == "0.00")
			{
				xml.WriteAttributeString("id", "float");
				WriteNodeEntry(xml, "datapoint", "value", "float", value.Tag1.ID.ToString());
				WriteNodeEntry(xml, "config", "precision", "integer", "2");
			}
			else if (value.FormatString.ToString() == "0.0")
			{
				xml.WriteAttributeString("id", "float");
				WriteNodeEntry(xml, "datapoint", "value", "float", value.Tag1.ID.ToString());
				WriteNodeEntry(xml, "config", "precision", "integer", "1");
			}
			else if (value.FormatString.ToString() == "0")
			{
				xml.WriteAttributeString("id", "float");
				WriteNodeEntry(xml, "datapoint", "value", "float", value.Tag1.ID.ToString());
				WriteNodeEntry(xml, "config", "precision", "integer", "0");
			}
			else // TEXT, STRING
			{
				xml.WriteAttributeString("id", "string");
				WriteNodeEntry(xml, "datapoint", "value", "string", value.Tag1.ID.ToString());
			}

			xml.WriteEndElement(); // END: entry node="option"
		}

		/// <summary>
		/// Writes one "entry" element with node, id and type attributes and the value as its text.
		/// </summary>
		private void WriteNodeEntry(XmlWriter xml, string node, string id, string type, string value)
		{
			xml.WriteStartElement("entry");
			xml.WriteAttributeString("node", node);
			xml.WriteAttributeString("id", id);
			xml.WriteAttributeString("type", type);
			xml.WriteString(value);
			// End: entry node
			xml.WriteEndElement();
		}


		#endregion


		/// <summary>
		/// Only the image manager is kept, and it is passed to every created or loaded item;
		/// language and config XML are not read.
		/// </summary>
		public void Init(string defaultLang, XmlReader configXml, CPluginImageManager images)
		{
			imageManager = images;
		}

		/// <summary>
		/// On removal of a host item, every value linked to its ID, hidden or visible, is reset to
		/// ID 0 and text "?".
		/// </summary>
		public void OnItemChanged(CHsBase item, ItemChangedTypes type)
		{
			if (item != null && type == ItemChangedTypes.Remove)
			{
				foreach (CStationItem stationItem in this.items)
				{
					foreach (CStationItemValue itemValue in stationItem.Values)
					{
						if (itemValue.Tag1.ID == item.ID)
						{
							itemValue.Tag1.ID = 0;
							itemValue.Tag1.Text = "?";
						}
					}
				}
			}
		}

		public void OnGridChanged()
		{
		}

		/// <summary>
		/// Each child carries its item as Tag, which OnSelectChild, DeleteChild and the move
		/// methods cast back.
		/// </summary>
		public CPluginListItems GetChilds()
		{
			CPluginListItems childs = new CPluginListItems();

			foreach (CStationItem item in this.items)
			{
				childs.Items.Add(new CPluginListItem(item.ID, item));
			}
			return childs;
		}

		/// <summary>
		/// The item's fields are appended before the values' fields, and that order fixes the row
		/// indices that OnChangeStationItem hides by position.
		/// </summary>
		public void OnSelectChild(CPluginListItem child, CGridFields fields)
		{
			this.fields = fields;
			this.selectedItem = child.Tag as CStationItem;

			if (selectedItem != null)
			{
				selectedItem.AppendFields(fields);
				foreach (CBaseItem value in selectedItem.Values)
				{
					((CStationItemValue)value).AppendFields(fields);
				}
			}
			// Applies row and value visibility for the selected item's current value count.
			this.OnChangeStationItem(this.selectedItem.ValueCount.Count);
		}

		/// <summary>
		/// Also passed to each CStationItem as a callback with the new count. For count 1 rows 3
		/// and 7 onward are hidden, for count 2 rows 11 onward, for 3 all rows show. Values below
		/// the count become visible: count 2 shows values 0 and 1 and hides 2. Nothing happens
		/// until a grid has been received.
		/// </summary>
		private void OnChangeStationItem(int cnt)
		{
			if (this.fields != null)
			{
				for (int i = 0; i < fields.Fields.Count; i++)
				{
					// set standard
					fields.Fields[i].Visible = true;

					if (cnt == 1 && i == 3)
					{
						fields.Fields[i].Visible = false;
					}
					if (cnt == 1 && i >= 7)
					{
						fields.Fields[i].Visible = false;
					}
					if (cnt == 2 && i >= 11)
					{
						fields.Fields[i].Visible = false;
					}
				}
				for (int i = 0; i < this.selectedItem.Values.Count; i++)
				{
					((CStationItemValue)this.selectedItem.Values[i]).Visible = cnt > i;
				}
			}
		}

		/// <summary>
		/// A new item starts with one value and becomes the selected item at once; its grid comes
		/// with OnSelectChild, so the count callbacks leave the previous item's values alone.
		/// </summary>
		public CPluginListItem CreateChild()
		{
			this.fields = null;
			CStationItem item = new CStationItem(CQConfig.FW.Translate("#NEW"), imageManager, this.OnChangeStationItem, true)
			{
				ValueCount = new CComboValueCount(1)
			};
			this.items.Add(item);
			this.selectedItem = item;
			return new CPluginListItem(item.ID, item);
		}

		/// <summary>
		/// Removes by reference; a Tag that is not a CStationItem casts to null and Remove returns
		/// false.
		/// </summary>
		public bool DeleteChild(CPluginListItem child)
		{
			if (child != null && child.Tag != null)
			{
				CStationItem item = child.Tag as CStationItem;
				return this.items.Remove(item);
			}
			return false;
		}

		/// <summary>
		/// Links of hidden values are never reported.
		/// </summary>
		public void GetLinks(ref List<CPluginLink> links)
		{
			foreach (CStationItem item in this.items)
			{
				foreach (CStationItemValue value in item.Values)
				{
					if (value.Visible && links != null)
					{
						links.Add(value.Tag1);
					}
				}
			}
		}

		/// <summary>
		/// Items are appended to the existing list, which is not cleared first. On an error, items
		/// read before it stay in the list.
		/// </summary>
		public void LoadFromArray(byte[] data)
		{
			if (data != null)
			{
				try
				{
					using (MemoryStream stream = new MemoryStream(data))
					{
						using (XmlReader xml = XmlReader.Create(stream))
						{
							xml.MoveToContent();
							// An empty root such as "<project/>" adds no items.
							if (!xml.IsEmptyElement)
							{
								while (xml.Read())
								{
									if (xml.NodeType == XmlNodeType.Element)
									{
										string name = xml.Name;
										if (name == "station_item")
										{
											string caption = xml.GetAttribute("caption");
											if (caption != null)
											{
												// Elements without a caption attribute are skipped;
												// everything else inside the element is handed to
												// ReadConfig through a subtree reader.
												CStationItem item = new CStationItem(caption, this.imageManager, this.OnChangeStationItem, false);
												using (XmlReader sub = xml.ReadSubtree())
												{
													item.ReadConfig(sub, this.imageManager);
												}
												this.items.Add(item);
											}
											continue;
										}
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					CQConfig.FW.LogError("LoadFromArray: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Hidden values are left out, so after loading only the values that were visible remain.
		/// </summary>
		public void SaveToArray(out byte[] data)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					using (XmlWriter xml = XmlWriter.Create(stream))
					{
						xml.WriteStartElement("project");
						foreach (CStationItem item in this.items)
						{
							xml.WriteStartElement("station_item");
							xml.WriteAttributeString("id", item.ID.ToString());
							xml.WriteAttributeString("caption", item.Name);
							xml.WriteAttributeString("icon", item.Icon.GetFile());
							foreach (CStationItemValue value in item.Values)
							{
								if (value.Visible)
								{
									xml.WriteStartElement("value");
									// For a single-value item the saved title is the item's name,
									// not the value's own title.
									xml.WriteAttributeString("title", item.ValueCount.Count == 1 ? item.Name : value.Title);
									xml.WriteAttributeString("dpt", value.Tag1.ID.ToString());
									xml.WriteAttributeString("format", value.FormatString.ToString());
									xml.WriteAttributeString("unit", value.Unit);
									xml.WriteEndElement();
								}
							}
							xml.WriteEndElement();
						}
						xml.WriteEndElement();
						xml.Flush();
					}
					data = stream.ToArray();
				}
			}
			catch (Exception ex)
			{
				CQConfig.FW.LogError("SaveToArray: " + ex.Message);
				data = null;
			}
		}

		/// <summary>
		/// &amp;= keeps valid false once any check fails, while later checks still run and add
		/// their errors.
		/// </summary>
		public bool Validate(ref List<CPluginErrorItem> errors)
		{
			bool valid = true;

			foreach (CStationItem item in this.items)
			{
				if (string.IsNullOrEmpty(item.Name))
				{
					CPluginErrorItem.Log(errors, EPluginErrorMsgType.Warning, base.GetType(), CQConfig.FW.Translate("#item.missingIdentifier"), "?", "Name");
					valid = false;
				}
				if (item.Values != null)
				{
					foreach (CBaseItem value in item.Values)
					{
						if ((value as CStationItemValue).Visible)
						{
							// Value names are only checked when the item has more than one value,
							// matching the hidden title row for single-value items.
							if (item.ValueCount.Count > 1)
							{
								valid &= value.CheckName(errors);
							}
							CTagItem tagItem = value as CTagItem;
							if (tagItem != null)
							{
								valid &= tagItem.CheckTag(errors);
							}
						}
					}
				}
			}
			return valid;
		}

		public void OnSelectNode(CGridFields fields)
		{
		}

		public bool CanAddChilds()
		{
			return true;
		}

		public bool CanDeleteChilds()
		{
			return true;
		}

		public bool CanMoveChilds()
		{
			return true;
		}

		public void Free()
		{
		}

		/// <summary>
		/// Swaps the item with the one before it; the first item, or an item not in the list (index
		/// -1), stays where it is.
		/// </summary>
		public void MoveChildUp(CPluginListItem child)
		{
			if (child.Tag == null || !(child.Tag is CStationItem))
			{
				return;
			}
			CStationItem item = child.Tag as CStationItem;
			int index = this.items.IndexOf(item);
			if (index > 0)
			{
				this.items.Remove(item);
				this.items.Insert(index - 1, item);
			}
		}

		public void MoveChildDown(CPluginListItem child)
		{
			if (child.Tag == null || !(child.Tag is CStationItem))
			{
				return;
			}
			CStationItem item = child.Tag as CStationItem;
			int index = this.items.IndexOf(item);
			// The last item cannot move further down.
			if (index < this.items.Count - 1)
			{
				this.items.Remove(item);
				this.items.Insert(index + 1, item);
			}
		}

		public string GetHelpTopic()
		{
			return "html/index.htm";
		}

		/// <summary>
		/// Only grid drops are accepted, and the selected item's values decide whether the field
		/// can take the dropped item.
		/// </summary>
		public bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID)
		{
			if (destination != DragDropDestination.Grid)
			{
				return false;
			}
			return this.CheckDropTarget(item, fieldID);
		}

		/// <summary>
		/// Dropping on the list never creates a child.
		/// </summary>
		public CPluginListItem DropOverList(CHsBase item)
		{
			return null;
		}

		/// <summary>
		/// The field ID picks which of the selected item's values receives the dropped item.
		/// </summary>
		public void DropOverGrid(CHsBase item, int fieldID)
		{
			DragDropUtils.DropOverGrid(this.selectedItem.Values, item, fieldID);
		}

		private bool CheckDropTarget(CHsBase item, int fieldID)
		{
			return DragDropUtils.CheckDropTarget(this.selectedItem.Values, item, fieldID);
		}
	}
}
