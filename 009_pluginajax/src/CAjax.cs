/*
 * Configuration plugin that keeps a start URL and a refresh interval in minutes. Init builds the
 * two grid fields and the list of interval choices, and OnSelectNode hands those same fields to
 * the grid, so Init has to run first. LoadFromArray and SaveToArray move the two values to and
 * from a project/settings XML element, and Validate checks the URL. The child, drag and drop
 * members do nothing or return null or false.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using System.Collections.Generic;
using de.cyteza.config_framework;
using System.IO;

namespace plugin_ajax
{
	public class CAjax : IPlugin
	{
		public string StartURL
		{
			get
			{
				return this.startURL;
			}
			set
			{
				this.startURL = value;
			}
		}

		public CComboInterval Interval
		{
			get
			{
				return interval;
			}
			set
			{
				interval = value;
			}
		}

		public void Init(string defaultLang,XmlReader xml,CPluginImageManager imageManager)
		{
			urlField = new CGridFieldStandard(0, 				CQConfig.FW.Translate("#0-9_starturl"),		CQConfig.FW.Translate("#0-9_starturl_comment"),			     this, ("StartURL"));

			// Choices offered by the interval field: -1 first, then 5 to 720 minutes; each of
			// these values has its own label in CComboInterval, and -1 shows as "-".
			intervals.Add(new CComboInterval(-1));
			intervals.Add(new CComboInterval(5));
			intervals.Add(new CComboInterval(15));
			intervals.Add(new CComboInterval(30));
			intervals.Add(new CComboInterval(60));
			intervals.Add(new CComboInterval(120));
			intervals.Add(new CComboInterval(240));
			intervals.Add(new CComboInterval(360));
			intervals.Add(new CComboInterval(480));
			intervals.Add(new CComboInterval(720));
			intervalField = new CGridFieldList(100, CQConfig.FW.Translate("#0-9_interval"), CQConfig.FW.Translate("#0-9_interval_comment"), intervals.ToArray(), this, nameof(Interval));
		}

		public void LoadFromArray(byte[] data)
		{
			if (data != null)
			{ 
				try
				{
					using (XmlReader xr = XmlReader.Create(new MemoryStream(data)))
					{
						// An empty root element holds no settings, so the current values stay
						// unchanged.
						xr.MoveToContent();
						if (!xr.IsEmptyElement)
						{
							while (xr.Read())
							{
								if (xr.NodeType == XmlNodeType.Element)
								{
									string s = xr.Name;
									if (s == "settings")
									{
										this.StartURL 		= xr.GetAttribute("starturl");

										// Reads "refresh" and falls back to "reconnect". TryParse
										// leaves 0 when it fails, so if neither attribute parses,
										// refreshTime becomes 0 and is clamped below.
										int refreshTime = -1;
										if (!int.TryParse(xr.GetAttribute("refresh"),out refreshTime))
										{
											int.TryParse(xr.GetAttribute("reconnect"), out refreshTime);
										}
										if(refreshTime != -1)
										{ 
											// Any value other than -1 outside 5..720 becomes 720,
											// e.g. 0 or 1000 gives 720. Values inside the range
											// are kept even if they are not in the choice list,
											// such as 7, which CComboInterval labels "-".
											if (refreshTime < 5 || refreshTime > 720)
											{
												refreshTime = 720;
											}
										}
										Interval = new CComboInterval(refreshTime);
									}
								}
							}
						}
					}
				} 
				catch (Exception e)
				{
					// Errors are only logged; anything set before the failure is kept.
					CQConfig.FW.LogError("LoadFromArray: " + e.Message);
				}	
			}
		}

		public void SaveToArray(out byte[] data)
		{
			try
			{ 
				using (MemoryStream ms = new MemoryStream())
				using (XmlWriter xw = XmlWriter.Create(ms))
				{ 
					xw.WriteStartElement("project");
					xw.WriteStartElement("settings");
					xw.WriteAttributeString("starturl", 		this.StartURL);
					// Stores the minute count as text, e.g. "720", in the attribute that
					// LoadFromArray reads first.
					xw.WriteAttributeString("refresh", 		    this.Interval.GetInterval());
					xw.WriteEndElement();
					xw.WriteEndElement();

					// The writer is flushed and closed before ToArray so the buffered XML reaches
					// the stream.
					xw.Flush();
					xw.Close();
					data = ms.ToArray();
				}	
			} 
			catch (Exception e)
			{
				CQConfig.FW.LogError("SaveToArray: " + e.Message);
				data = null;
			}	
		}

		public void GetLinks(ref List<CPluginLink> links)
		{

		}

		public CPluginListItems GetChilds()
		{
			return null;
		}

		public void OnSelectChild(CPluginListItem child, CGridFields fields)
		{

		}

		public CPluginListItem CreateChild()
		{
			return null;
		}

		public bool DeleteChild(CPluginListItem child)
		{
			return false;
		}

		public void OnItemChanged(CHsBase item, ItemChangedTypes type)
		{

		}

		public bool Validate(ref List<CPluginErrorItem> errors)
		{
			bool valid = true;
			try
			{
				// The Uri constructor throws on a null or unparsable URL, and the catch below
				// reports that as an error.
				Uri url = new Uri(startURL);
				// The password check applies only when the path begins with AjaxUriPath. It adds a
				// warning, yet still makes the result false.
				if (url.AbsolutePath.StartsWith(AjaxUriPath) &&
					AjaxUrlPasswordContainsIllegalCharacter(startURL))
				{
					valid = false;
					errors.Add(new CPluginErrorItem(EPluginErrorMsgType.Warning, CQConfig.FW.Translate("#0-9_ajax_password_illegal")));
				}
			}
			catch
			{
				valid = false;
				errors.Add(new CPluginErrorItem(EPluginErrorMsgType.Error, CQConfig.FW.Translate("#uri.invalid")));
			}
			return valid;
		}

		public void Free()
		{

		}

		public void MoveChildUp(CPluginListItem child)
		{

		}

		public void MoveChildDown(CPluginListItem child)
		{

		}

		public void OnSelectNode(CGridFields fields)
		{
			fields.HelpTopic = "/html/index.html";
			fields.Fields.Add(urlField);
			fields.Fields.Add(intervalField);
		}

		public void OnGridChanged()
		{

		}

		public bool CanAddChilds()
		{
			return false;
		}

		public bool CanDeleteChilds()
		{
			return false;
		}

		public bool CanMoveChilds()
		{
			return false;
		}

		public bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID)
		{
			return false;
		}

		public void DropOverGrid(CHsBase item, int fieldID)
		{
		}

		public CPluginListItem DropOverList(CHsBase item)
		{
			return null;
		}

		public static bool AjaxUrlPasswordContainsIllegalCharacter(string url)
		{
			bool containsIllegalCharacter = false;
			// Only the first match is used. Group 1 is the shortest text after "&pw=" that ends
			// before an "&" followed by c, r or u. For "...&pw=a%b&u=x" it is "a%b", which
			// contains "%", so the result is true. A password with no such parameter after it
			// gives no match and false.
			MatchCollection matches = Regex.Matches(url ?? string.Empty, AjaxUrlCheckPattern);
			if ((matches?.Count ?? 0) > 0)
			{
				if ((matches[0].Groups?.Count ?? 0) > 1)
				{
					containsIllegalCharacter = Regex.IsMatch(matches[0].Groups[1].Value, AjaxUrlCharacterBlacklistPattern);
				}
			}
			return containsIllegalCharacter;
		}

		#region Fields

		private CGridFieldList 			intervalField;
		private CGridFieldStandard			urlField;

		private string 						startURL = "";

		private CComboInterval			interval = new CComboInterval(720);
		private List<CComboInterval>	intervals = new List<CComboInterval>();

		private const string AjaxUriPath = "/opt/hsav-selsatia";
		private const string AjaxUrlCheckPattern = "&pw=(.+?)(?:&[cru])";
		private const string AjaxUrlCharacterBlacklistPattern = "[&%]+";

		#endregion
	}
}
