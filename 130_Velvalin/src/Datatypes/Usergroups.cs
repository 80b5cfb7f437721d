using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace Velvalin.Datatypes {
	public static class Usergroups {
		#region Fields

		/// <summary>Holds the <see cref="Usergroup" /> instances.</summary>
		public static ICollection<Usergroup> Instances { get; private set; }

		#endregion

		#region Constructors

		/// <summary>Initializes static members of the <see cref="Usergroups" /> class.</summary>
		static Usergroups() {
			// Instances
			Instances = new List<Usergroup>();
		}

		#endregion

		#region Methods

		internal static void Read(XmlReader xml) {
			xml.MoveToContent();

			while (xml.Read()) {
				switch (xml.NodeType) {
				case XmlNodeType.Element:
					switch (xml.Name) {
					case "usergrp":
						var usergroup = Usergroup.Create(xml);

						Instances.Add(usergroup);
						break;
					}
					break;
				}
			}
		}

		#endregion

		#region Methods

		internal static Int64 GetGroupsForMyTouch(Int64 myTouchID) {
			Int64 groups = 0;

			foreach (Usergroup usergroup in Instances) {
				if (usergroup.MyTouch == myTouchID) {
					Int64 group = 0;

					// Convert to flag if usergroup ID is between one and sixty
					if (usergroup.ID > 0 && usergroup.ID <= 60) {
						group = 1L << (int)usergroup.ID - 1;
					}
					// Add usergroup flag
					groups |= group;
				}
			}
			return groups;
		}

		internal static UInt64 GetGroupsForBrowser(Int64 myBrowserID) {
			UInt64 groups = 0;

			foreach (Usergroup usergroup in Instances) {
				if (usergroup.Browser == myBrowserID) {
					UInt64 group = 0;

					// Convert to flag if usergroup ID is between one and sixty
					if (usergroup.ID > 0 && usergroup.ID <= 60) {
						group = ((UInt64)1) << ((int)usergroup.ID - 1);
					}
					// Add usergroup flag
					groups |= group;
				}
			}
			return groups;
		}

		internal static void Write(XmlTextWriter xml) {
			// Write usergroups
			xml.WriteStartElement("usergroups");

			foreach (Usergroup usergroup in Instances) {
				usergroup.Write(xml);
			}
			xml.WriteEndElement();
		}

		internal static void Write(JObject project) {
			JArray usergroups = new JArray();

			foreach (Usergroup usergroup in Instances) {
				usergroup.Write(usergroups);
			}
			project.Add("usergroups", usergroups);
		}

		#endregion
	}
}
