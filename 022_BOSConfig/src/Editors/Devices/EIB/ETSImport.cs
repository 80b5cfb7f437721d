/*
 * Lets a property grid entry import group addresses from an exported project file into a node
 * host. EditValue passes the grid adapter's host to Import, which asks for a file, picks a parser
 * by extension, and hands the resulting ImportObject list to ETSImportForm, then opens
 * ValueSettingForm if that form is confirmed. The .xml and .knxproj parsers both walk
 * GroupRange/GroupAddress element trees through ParseXMLNodeList, which joins range names into a
 * backslash path and builds each object with GetImportObject. The tab-separated parser instead
 * maps each line's type text straight to enum values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using RenriLia.EIB.Config.Import;
using RenriLia.EIB.Driver.Common;
using static System.Drawing.Design.UITypeEditorEditStyle;

namespace BOSConfig.Editors.Devices.EIB
{
	public class ETSImport : System.Drawing.Design.UITypeEditor
	{
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return Modal;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// A null context imports nothing. The value is returned unchanged because the import
			// writes into the host, not into the edited property. The cast throws if Instance is
			// not a SettingsInfoGridAdapter.
			if (context != null) Import(((SettingsInfoGridAdapter)context.Instance).Host);

			return value;
		}

		public static void Import(NodeHost host)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog
			{
				Filter = "ETS export|*.esf;*.xml;*.knxproj"
			};

			// Cancelling the dialog leaves the host untouched.
			if (openFileDialog.ShowDialog() != DialogResult.OK) return;

			List<ImportObject> objects = new List<ImportObject>();
			try
			{
				// The extension checks ignore case, and every other extension, .esf included, goes
				// to ParseEsf.
				if (openFileDialog.FileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
				{
					objects = ParseXml(openFileDialog.FileName);
				}
				else if (openFileDialog.FileName.EndsWith(".knxproj", StringComparison.OrdinalIgnoreCase))
				{
					objects = ParseCYTEZAProj(openFileDialog.FileName);
				}
				else
				{
					objects = ParseEsf(openFileDialog.FileName);
				}
			}
			catch (Exception ex)
			{
				// A parser that throws never assigns objects, so the list stays empty and no form
				// opens.
				MessageBox.Show("Error importing CYTEZA devices from " + openFileDialog.FileName + ". " + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (objects.Count > 0)
			{
				if (new ETSImportForm(host, objects).ShowDialog() == DialogResult.OK)
				{
					ValueSettingForm form = new ValueSettingForm(host);
					form.ShowNodeValues();
					form.ShowDialog();
				}
			}
		}

		private static List<ImportObject> ParseXml(string fileName)
		{
			List<ImportObject> results = new List<ImportObject>();

			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			foreach (XmlNode node in doc.ChildNodes)
			{
				// Only top-level nodes named GroupAddress-Export are read; any other root is
				// skipped, giving an empty result.
				if (node.Name != "GroupAddress-Export") continue;
				results.AddRange(ParseXMLNodeList(node.ChildNodes, null));
			}
			return results;
		}

		private static List<ImportObject> ParseEsf(string fileName)
		{
			List<ImportObject> results = new List<ImportObject>();

			using (StreamReader sr = new StreamReader(fileName, Encoding.Default))
			{
				// The first line is discarded as a header.
				sr.ReadLine();
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					string[] lineElements = line.Split('\t');
					// Lines with fewer than three tab fields are skipped. Field 0 is split on
					// dots, so "1.2.3" gives Path "1\2" and EIBAddress "3". An address with fewer
					// than three parts throws, which aborts the whole import through the catch in
					// Import.
					if (lineElements.Length < 3) continue;
					string[] address = lineElements[0].Split('.');
					string dataType = lineElements[2];
					ImportObject device = new ImportObject
					{
						DeviceName = lineElements[1],
						EIBDeviceType = CytezaDataPointTypes.other,
						EIBAddress = address[2],
						Import = true,
						Path = address[0] + "\\" + address[1]
					};
					// Type text must match exactly. Unmatched text becomes other with the
					// CytezaDataPointTypes enum. The Uncertain sizes also keep other but attach a
					// size-specific enum type.
					if (dataType == "EIS 1 'Switching' (1 Bit)")
					{
						device.EIBDeviceEnumType = typeof(CytezaDataPointTypes);
						device.EIBDeviceType = CytezaDataPointTypes.switchable;
					}
					else if (dataType == "EIS 2 'Dimming - control' (4 Bit)")
					{
						device.EIBDeviceEnumType = typeof(CytezaDataPointTypes);
						device.EIBDeviceType = CytezaDataPointTypes.dimmable;
					}
					else if (dataType == "Uncertain (1 Byte)")
					{
						device.EIBDeviceEnumType = typeof(Uncertain1ByteTypes);
						device.EIBDeviceType = CytezaDataPointTypes.other;
					}
					else if (dataType == "Uncertain (2 Byte)")
					{
						device.EIBDeviceEnumType = typeof(Uncertain2ByteTypes);
						device.EIBDeviceType = CytezaDataPointTypes.other;
					}
					else if (dataType == "Uncertain (3 Byte)")
					{
						device.EIBDeviceEnumType = typeof(Uncertain3ByteTypes);
						device.EIBDeviceType = CytezaDataPointTypes.other;
					}
					else if (dataType == "Uncertain (4 Byte)")
					{
						device.EIBDeviceEnumType = typeof(Uncertain4ByteTypes);
						device.EIBDeviceType = CytezaDataPointTypes.other;
					}
					else
					{
						device.EIBDeviceEnumType = typeof(CytezaDataPointTypes);
						device.EIBDeviceType = CytezaDataPointTypes.other;
					}

					results.Add(device);
				}
			}

			return results;
		}

		private static List<ImportObject> ParseCYTEZAProj(string filePath)
		{
			using (FileStream fs = File.OpenRead(filePath))
			using (ZipArchive archive = new ZipArchive(fs, ZipArchiveMode.Read))
			{
				// Free is kept when project.xml is absent, lacks the attribute, or holds another
				// value, and in that case addresses stay raw. Matching by Name ignores folders,
				// and SingleOrDefault throws if two entries share the name.
				GroupAddressesType groupAddressesStyle = GroupAddressesType.Free;
				if (archive.Entries.SingleOrDefault(x => x.Name == "project.xml") is { } projectEntry)
				{
					using (Stream entryStream = projectEntry.Open())
					{
						XmlDocument projectXmlDoc = new XmlDocument();
						projectXmlDoc.Load(entryStream);

						if (projectXmlDoc["CYTEZA"]?["Project"]?["ProjectInformation"] is { } projectInformation)
						{
							switch (projectInformation.Attributes["GroupAddressStyle"]?.Value)
							{
								case "ThreeLevel":
									groupAddressesStyle = GroupAddressesType.ThreeLevel;
									break;
								case "TwoLevel":
									groupAddressesStyle = GroupAddressesType.TwoLevel;
									break;
							}
						}
					}
				}

				// Without a 0.xml entry the result is empty.
				if (archive.Entries.SingleOrDefault(x => x.Name == "0.xml") is not { } entry)
				{
					return new List<ImportObject>();
				}

				using (Stream entryStream = entry.Open())
				{
					List<ImportObject> results = new List<ImportObject>();
					XmlDocument doc = new XmlDocument();
					doc.Load(entryStream);
					if (doc.ChildNodes.Cast<XmlNode>().SingleOrDefault(x => x.Name == "CYTEZA") is not { } cytezaNode)
					{
						return results;
					}

					// Only the chain
					// CYTEZA/Project/Installations/Installation/GroupAddresses/GroupRanges is
					// followed, and differently named nodes at any level are skipped.
					foreach (XmlNode projectNode in cytezaNode.ChildNodes)
					{
						if (projectNode.Name != "Project") continue;
						foreach (XmlNode installationsNode in projectNode.ChildNodes)
						{
							if (installationsNode.Name != "Installations") continue;
							foreach (XmlNode installationNode in installationsNode.ChildNodes)
							{
								if (installationNode.Name != "Installation") continue;
								foreach (XmlNode groupAddressesNode in installationNode.ChildNodes)
								{
									if (groupAddressesNode.Name != "GroupAddresses") continue;

									foreach (XmlNode groupRangesNode in groupAddressesNode.ChildNodes)
									{
										if (groupRangesNode.Name != "GroupRanges") continue;
										results.AddRange(ParseXMLNodeList(groupRangesNode.ChildNodes, null));
									}
								}
							}
						}
					}

					// For two- and three-level styles, each address that parses as a ushort (0 to
					// 65535) is reformatted by AddressHelper.GroupToString, while the rest keep
					// their text.
					if (groupAddressesStyle == GroupAddressesType.ThreeLevel || groupAddressesStyle == GroupAddressesType.TwoLevel)
					{
						foreach (var importedNode in results)
						{
							if (ushort.TryParse(importedNode.EIBAddress, out var rawAddress))
							{
								importedNode.EIBAddress = AddressHelper.GroupToString(groupAddressesStyle, rawAddress);
							}
						}
					}

					return results;
				}

			}
		}

		/// <summary>
		/// Recursion starts with a null path. Each GroupRange with a Name extends it, so nested
		/// ranges "Main" then "Lights" give "Main\Lights". A GroupRange without Name is skipped
		/// along with its children, and a GroupAddress outside any range gets a null Path.
		/// </summary>
		private static List<ImportObject> ParseXMLNodeList(XmlNodeList nodeList, string currentPath)
		{
			List<ImportObject> results = new List<ImportObject>();

			foreach (XmlNode node in nodeList)
			{
				if (node.Name == "GroupRange" && node.Attributes != null && node.Attributes["Name"] != null)
				{
					string newRangePath = currentPath;
					if (string.IsNullOrWhiteSpace(newRangePath))
					{
						newRangePath = node.Attributes["Name"].Value;
					}
					else
					{
						newRangePath = newRangePath + @"\" + node.Attributes["Name"].Value;
					}

					results.AddRange(ParseXMLNodeList(node.ChildNodes, newRangePath));
				}
				else if (node.Name == "GroupAddress")
				{
					results.Add(GetImportObject(node, currentPath));
				}
			}

			return results;
		}

		private static ImportObject GetImportObject(XmlNode groupAddressNode, string path)
		{
			int dpt = 0;
			int deviceType = 0;
			XmlAttribute datapointType;
			// DPTs takes precedence over DatapointType. With neither attribute, both the device
			// type and DataType stay 0.
			datapointType = groupAddressNode.Attributes?["DPTs"];

			if (datapointType == null)
			{
				datapointType = groupAddressNode.Attributes?["DatapointType"];
			}

			if (datapointType != null)
			{
				// The value is split on '-': "A-9-4" gives device type 9 and DataType 4.
				deviceType = GetGeviceType(datapointType.Value);
				dpt = GetDPTType(datapointType.Value);
			}

			return new ImportObject()
			{
				DeviceName = groupAddressNode.Attributes?["Name"].Value,
				Path = path,
				EIBAddress = groupAddressNode.Attributes?["Address"].Value,
				DataType = dpt,
				EIBDeviceEnumType = typeof(CytezaDataPointTypes),
				EIBDeviceType = (CytezaDataPointTypes)deviceType,
				Import = true
			};
		}

		/// <summary>
		/// Builds one "- " line per object the predicate matches, using its ToString, and returns
		/// an empty string when none match.
		/// </summary>
		public static string GetErrorMessageForDevices(List<ImportObject> eibObjects, Predicate<ImportObject> predicate)
		{
			List<ImportObject> faultlyEIBObjects = new List<ImportObject>();
			faultlyEIBObjects.Clear();
			faultlyEIBObjects = eibObjects.FindAll(predicate);
			string errorMessage = string.Empty;

			if (faultlyEIBObjects.Count > 0)
			{
				foreach (ImportObject eibObject in faultlyEIBObjects)
				{
					errorMessage += "- " + eibObject + Environment.NewLine;
				}
			}

			return errorMessage;
		}

		private static int GetDPTType(string datapointType)
		{
			string[] datapointTypeParts = datapointType.Split('-');
			int dpt = 1;

			// Only exactly three parts give a parsed third part; "A-5" yields 1. A non-numeric
			// part makes int.Parse throw.
			if (datapointTypeParts.Length == 3)
			{
				dpt = int.Parse(datapointTypeParts[2].Trim());
			}

			return dpt;
		}

		private static int GetGeviceType(string datapointType)
		{
			string[] datapointTypeParts = datapointType.Split('-');

			// Needs at least two parts: "5" alone throws, and Import's catch reports it.
			return int.Parse(datapointTypeParts[1].Trim());
		}
	}
}
