/*
 * Describes an installed plugin class, which Create assembles from up to three files in the
 * plugin's folder. version.xml supplies ID, name, version and NCP support. interface.xml supplies
 * the client class, instance limit, flags, master ID and add-in ID. widget.json supplies a widget
 * package. The steps must run in this order, because the location of widget.json depends on the
 * add-in ID read from interface.xml. Each step catches and logs its own errors, so a broken or
 * missing file leaves the defaults in place and the next step still runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using de.cyteza.config_lib;
using Newtonsoft.Json;
using de.cyteza.config_lib.Widget;

namespace Velvalin.Datatypes
{
    public class Plugin
    {
        /// <summary>
        /// Starts the identity strings empty rather than null, so Write has a value even when no
        /// file sets them.
        /// </summary>
        public Plugin()
        {
            ID = String.Empty;
            Name = String.Empty;
            Version = String.Empty;
            QualifiedName = String.Empty;
            MasterID = String.Empty;
            SupportNcp = false;
        }

        #region [ Properties ]

        #region [ Public ]

        public string ID { get; set; }
        public string Name { get; internal set; }
        public string Version { get; internal set; }
        public string QualifiedName { get; internal set; }
        public string MasterID { get; internal set; }
        public bool Reload { get; set; }
        public bool DayNightMode { get; internal set; }
        public bool UsableByNcp { get; internal set; }
        public string AddinId { get; internal set; }
        public Int32 InstanceCount { get; internal set; }
        public bool HasIconsZip { get; internal set; }
        public GraphicsSource IconSource { get; internal set; }
        public bool UseComponents { get; internal set; }
        public bool SupportNcp { get; internal set; }
        public de.cyteza.config_lib.Widget.WidgetPackage Package { get; internal set; }

        #endregion
        #endregion

        /// <summary>
        /// Returns the first plugin whose ID equals id by ordinal string comparison, or null when
        /// none matches or the collection is null.
        /// </summary>
        public static Plugin GetPluginByID(string id, ICollection<Plugin> plugins)
        {
            if (plugins == null)
                return null;
            return plugins.FirstOrDefault(x => x.ID == id);
        }

        /// <summary>
        /// Always returns a plugin, even when none of the files exist or can be read. The id
        /// argument is only a starting value: a version.xml with an id element replaces it.
        /// </summary>
        internal static Plugin Create(string path, string id)
        {
            Plugin p = new Plugin();
            p.ID = id;
            p.Reload = false;
            p.DayNightMode = false;
            p.UsableByNcp = false;

            // Check if we have the version.xml
            string versionsXmlFile = Path.Combine(path, "version.xml");
            try
            {
                Logger.LogInfo("START readPluginHeader (" + versionsXmlFile + ")");
                p.ReadHeader(versionsXmlFile);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error reading Plugin's [" + versionsXmlFile + "]: " + ex.ToString(), Logger.ErrorType.Warning, "kwpluread");
            }

            // Check if we have the interface.xml
            string interfaceXmlFile = Path.Combine(path, "interface.xml");
            try
            {
                Logger.LogInfo("START readPluginData (" + interfaceXmlFile + ")");
                p.ReadData(interfaceXmlFile);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error reading Plugin's [" + interfaceXmlFile + "]: " + ex.ToString(), Logger.ErrorType.Warning, "kwpluread");
            }

            // Without an add-in ID, widget.json is looked up in the plugin folder itself;
            // otherwise it is looked up in a sibling folder named by that ID. For example, path
            // plugins/a with AddinId b gives plugins/a/../b/widget.json.
            String addinPath = String.IsNullOrWhiteSpace(p.AddinId) ? Path.Combine(path, "widget.json") : Path.Combine(path, "..", p.AddinId, "widget.json");
            if (File.Exists(addinPath)) {
                try
                {
                    string widgetJsonStr = File.ReadAllText(addinPath);
                    // A deserialization failure is logged and leaves Package null; a missing file
                    // is skipped without logging.
                    p.Package = JsonConvert.DeserializeObject<WidgetPackage>(widgetJsonStr, new WidgetConverter());
                } catch(Exception ex)
                {
                    CLog.Error.Log(String.Format("Fehler beim Einlesen des Widgetpackages: {0} Fehler: {1}", addinPath, ex.Message));
                }
            }

            return p;
        }

        /// <summary>
        /// Reads the simple child elements of version.xml; a missing file leaves everything
        /// unchanged.
        /// </summary>
        private void ReadHeader(string file)
        {
            if (File.Exists(file))
            {
                using (XmlReader xmlReader = XmlReader.Create(file))
                {
                    xmlReader.MoveToContent();
                    if (!xmlReader.IsEmptyElement)
                    {
                        // Steps past the root start tag so the loop sees its children. A
                        // self-closing root has no children and is skipped entirely.
                        xmlReader.Read();
                        while (!xmlReader.EOF)
                        {
                            if (xmlReader.NodeType == XmlNodeType.Element)
                            {
                                switch (xmlReader.Name)
                                {
                                    // ReadElementContentAs calls consume the whole element and
                                    // leave the reader on the next node, so these branches must
                                    // not call Read again. The default branch and the non-element
                                    // branch advance one node themselves.
                                    case "id":
                                        ID = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "name":
                                        Name = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "version":
                                        Version = xmlReader.ReadElementContentAsString();
                                        break;

                                    case "support_ncp":
                                        // Accepts XML Schema booleans such as true, false, 1 or 0.
                                        // Any other text throws, which Create catches and logs,
                                        // and the elements after it stay unread.
                                        SupportNcp = xmlReader.ReadElementContentAsBoolean();
                                        break;

                                    default:
                                        // Unknown elements are stepped into rather than skipped,
                                        // so matching names are also found inside nested elements.
                                        xmlReader.Read();
                                        break;
                                }
                            }
                            else
                            {
                                xmlReader.Read();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans every element of interface.xml at any depth, but uses only class and master
        /// elements. If either appears more than once, the last one wins.
        /// </summary>
        private void ReadData(string file)
        {
            if (File.Exists(file))
            {
                using (XmlReader xmlReader = XmlReader.Create(file))
                {
                    xmlReader.MoveToContent();
                    if (!xmlReader.IsEmptyElement)
                    {
                        while (xmlReader.Read())
                        {
                            if (xmlReader.NodeType == XmlNodeType.Element)
                            {
                                string elementName = xmlReader.Name;
                                switch (elementName)
                                {
                                    case "class":

                                        QualifiedName = xmlReader.GetAttribute("nsclient");

                                        int instanceCount;
                                        // Numbers and flags are assigned only when they parse, so
                                        // missing or malformed attributes keep the values Create
                                        // set beforehand.
                                        if (Int32.TryParse(xmlReader.GetAttribute("max_instance_count"), out instanceCount))
                                        {
                                            InstanceCount = instanceCount;
                                        }

                                        bool boolean = false;
                                        if (Boolean.TryParse(xmlReader.GetAttribute("reload"), out boolean))
                                        {
                                            Reload = boolean;
                                        }
                                        if (Boolean.TryParse(xmlReader.GetAttribute("day_night_mode"), out boolean))
                                        {
                                            DayNightMode = boolean;
                                        }
                                        if (Boolean.TryParse(xmlReader.GetAttribute("ncp"), out boolean))
                                        {
                                            UsableByNcp = boolean;
                                        }

                                        // Assigned unconditionally, so a class element without
                                        // addinId sets it to null, and Create then looks for
                                        // widget.json in the plugin folder.
                                        AddinId = xmlReader.GetAttribute("addinId");

                                        break;

                                    case "master":
                                        MasterID = xmlReader.GetAttribute("id");
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a plugin_class element. Bool values are written through ToString as True or
        /// False, and IconSource as its enum member name, such as Design.
        /// </summary>
        internal void Write(XmlTextWriter xml)
        {
            xml.WriteStartElement("plugin_class");
            xml.WriteAttributeString("id", this.ID);
            xml.WriteAttributeString("master_id", this.MasterID);
            xml.WriteAttributeString("class", this.QualifiedName);
            // A plugin with a master uses the master's client assembly: MasterID m1 gives
            // m1_client.dll, otherwise ID p1 gives p1_client.dll.
            if (!string.IsNullOrEmpty(this.MasterID))
            {
                xml.WriteAttributeString("assembly", this.MasterID + "_client.dll");
            }
            else
            {
                xml.WriteAttributeString("assembly", this.ID + "_client.dll");
            }
            xml.WriteAttributeString("reload", this.Reload.ToString());
            xml.WriteAttributeString("day_night_mode", this.DayNightMode.ToString());
            xml.WriteAttributeString("design", this.ID + "_design.xml");

            // useComponents and icons are optional and written only when set. The design and
            // language file names are always derived from ID.
            if (this.UseComponents)
            {
                xml.WriteAttributeString("useComponents", this.UseComponents.ToString());
            }
            if (this.HasIconsZip)
            {
                xml.WriteAttributeString("icons", this.ID + "_icons.zip");
            }
            xml.WriteAttributeString("iconSource", this.IconSource.ToString());
            xml.WriteAttributeString("language", this.ID + "_lang.xml");
            xml.WriteEndElement();
        }

        #region [ Enumeration ]

        /// <summary>
        /// Where a plugin's icons come from; Write emits it by member name.
        /// </summary>
        public enum GraphicsSource : byte
        {
            None = 0,
            Design = 1,
            Mixed = 2,
            Common = 3
        }

        #endregion
    }
}
