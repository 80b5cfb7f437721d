/*
 * Represents one configured instance of a plugin class. It is read through Create from the
 * attributes of an XML element and written back as a plugin_instance element. Parent holds the
 * class ID from the source data. ParentPlugin must be linked to the matching Plugin before Write,
 * which reads its MasterID and ID. Visibility for each client type is kept in public fields, whose
 * defaults cascade when attributes are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Velvalin.Datatypes
{
    public class PluginInstance
    {
        #region [ Variables ]

        /// <summary>
        /// Visibility flags for each client type, all set by Read. When their attributes are
        /// absent, Android takes the iPhone value and NCP takes the Android value.
        /// </summary>
        public bool visibleInAndroid;
        public bool visibleInIPhone;
        public bool visibleInQC;
        public bool visibleInNCP;
        public bool isHtmlPlugin;

        #endregion

        public PluginInstance()
        {
            Parent = string.Empty;
            Caption = string.Empty;
        }

        #region [ Properties ]

        #region [ Public ]

        public long ID { get; set; }
        public string Parent { get; set; }
        public Plugin ParentPlugin { get; set; }
        public string Caption { get; internal set; }
        public long UserGroups { get; internal set; }
        public long CoCallPlugIn { get; internal set; }
        public long Quadrant2Position { get; internal set; }
        public long Quadrant3Position { get; internal set; }
        public bool HasConfiguration { get; internal set; }
        public string DefaultIcon { get; internal set; }

        #endregion
        #endregion

        /// <summary>
        /// Returns the first instance with a matching ID, or null when none matches or the
        /// collection is null.
        /// </summary>
        public static PluginInstance GetPluginInstanceByID(long id, ICollection<PluginInstance> instances)
        {
            if (instances == null)
                return null;
            return instances.FirstOrDefault(x => x.ID == id);
        }

        /// <summary>
        /// The reader must already be on the instance element; it is not moved.
        /// </summary>
        internal static PluginInstance Create(XmlReader xml)
        {
            PluginInstance p = new PluginInstance();
            p.Read(xml);
            return p;
        }

        /// <summary>
        /// Reads only the attributes of the reader's current element. Caption and Parent become
        /// null when absent, replacing the empty strings from the constructor. Numeric values
        /// change only when they parse.
        /// </summary>
        private void Read(XmlReader xml)
        {
            this.Caption = xml.GetAttribute("caption");
            this.Parent = xml.GetAttribute("parent");
            long id;
            if (long.TryParse(xml.GetAttribute("id"), out id))
                this.ID = id;

            long quad2pos;
            if (long.TryParse(xml.GetAttribute("quad_2_pos"), out quad2pos))
                this.Quadrant2Position = quad2pos;

            long quad3pos;
            if (long.TryParse(xml.GetAttribute("quad_3_pos"), out quad3pos))
                this.Quadrant3Position = quad3pos;

            long usergrps;
            if (long.TryParse(xml.GetAttribute("usergrps"), out usergrps))
                this.UserGroups = usergrps;

            string visibleInQCstr = xml.GetAttribute("qc");
            // QC and iPhone default to visible when the attribute is missing; otherwise they need
            // a case-insensitive "true".
            visibleInQC = visibleInQCstr == null || visibleInQCstr.ToLower() == "true" ? true : false;

            string visibleInIPhoneStr = xml.GetAttribute("gipc");
            visibleInIPhone = visibleInIPhoneStr == null || visibleInIPhoneStr.ToLower() == "true" ? true : false;

            string visibleInAndroidStr = xml.GetAttribute("gac");
            // Android falls back to the iPhone value and NCP to the Android value. For example,
            // only gipc="false" hides iPhone, Android and NCP, while QC stays visible.
            visibleInAndroid = visibleInAndroidStr == null ? visibleInIPhone : visibleInAndroidStr.ToLower() == "true" ? true : false;

            string visibleInNCPStr = xml.GetAttribute("ncp");
            visibleInNCP = visibleInNCPStr == null ? visibleInAndroid : visibleInNCPStr.ToLower() == "true" ? true : false;

            bool.TryParse(xml.GetAttribute("isHtml"), out isHtmlPlugin);
            
            long cocallplugin;
            if (long.TryParse(xml.GetAttribute("coCallPlugIn"), out cocallplugin))
                this.CoCallPlugIn = cocallplugin;

            this.DefaultIcon = xml.GetAttribute("default_icon");
        }

        /// <summary>
        /// ParentPlugin must be set, since both the master_id value and the project file name read
        /// from it.
        /// </summary>
        internal void Write(XmlTextWriter xml)
        {
            xml.WriteStartElement("plugin_instance");
            xml.WriteAttributeString("id", this.ID.ToString());
            xml.WriteAttributeString("class", this.Parent);
            xml.WriteAttributeString("master_id", this.ParentPlugin.MasterID);
            xml.WriteAttributeString("title", this.Caption);
            xml.WriteAttributeString("group", this.UserGroups.ToString());
            // With a configuration, the project file is named from plugin ID and instance ID, e.g.
            // plugin p and instance 5 give p_5.xml. The userdef value for that instance is
            // userdef5.dat.
            xml.WriteAttributeString("project", this.HasConfiguration ? this.ParentPlugin.ID + "_" + this.ID.ToString() + ".xml" : null);
            xml.WriteAttributeString("userdef", "userdef" + this.ID.ToString() + ".dat");
            xml.WriteAttributeString("quad_3", this.Quadrant3Position.ToString());
            xml.WriteAttributeString("quad_2", this.Quadrant2Position.ToString());
            // Visibility is written as 1 or 0, while isHtml is written as True or False.
            xml.WriteAttributeString("visibleinqc", this.visibleInQC ? "1" : "0");
            xml.WriteAttributeString("visibleiniphone", this.visibleInIPhone ? "1" : "0");
            xml.WriteAttributeString("visibleinandroid", this.visibleInAndroid ? "1" : "0");
            xml.WriteAttributeString("isHtml", isHtmlPlugin.ToString());
            xml.WriteAttributeString("coCallPlugIn", this.CoCallPlugIn.ToString());
            xml.WriteEndElement();
        }
    }
}
