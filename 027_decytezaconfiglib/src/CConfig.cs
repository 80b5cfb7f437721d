/*
 * Holds the application's settings as static fields and writes part of them to one XML file and
 * reads them back. readConfigData must run first: it records the file path and overwrites the
 * fields from that file. SaveConfigData later writes the same fields back to that path, and does
 * nothing while no path is known. Both methods use the same element and attribute names, including
 * the constants DefaultLayoutSuffix and LayoutsSubfolder, which serve as XML names as well as
 * file-name parts. The path fields are plain strings the caller fills in, and only LayoutPath is
 * derived from one of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;


namespace de.cyteza.config_lib
{
    public static class CConfig
    {
        /// <summary>
        /// Path of the settings file; readConfigData sets it even when the file does not exist yet,
        /// so the first save creates the file there.
        /// </summary>
        private static string _XmlFile = string.Empty;
        
        
        /// <summary>
        /// Sprachcode
        /// </summary>
        public static string LanguageCode = "de";
        /// <summary>
        /// Fallback language; read from the language element's default attribute and only replaced
        /// when that attribute is present.
        /// </summary>
        public static string DefaultCode = "de";
        public static string AppPath = string.Empty;
        public static string ClientPath = string.Empty;
        public static string PluginPath = string.Empty;
        public static string TemplatePath = string.Empty;
        public static string PreviewPath = string.Empty;
        public static string DefaultProject = string.Empty;
        public static string ImagesPath = string.Empty;
        public static string ClientWebIcons = string.Empty;
        public static string BasePath = string.Empty;
        public static string HelpPath = string.Empty;
        public static string SettingsPath = string.Empty;
        /// <summary>Userroot (AppData/Roaming/QuadConfig)</summary>
        public static string UserDataPath = string.Empty;
        /// <summary>Temporärverzeichnis für Import/Export</summary>
        public static string TempPath = string.Empty;
        
        public static string arg1 = "";
        public static string DesignPath = "";
        /// <summary>
        /// These starting values are repeated as fallbacks in readConfigData, so a missing or
        /// unparsable attribute restores the value the field starts with; change both places
        /// together.
        /// </summary>
        public static double SubSplitter = 50;
        public static bool FormSubAuto = true;
        public static bool AskBeforeDelete = true;
        public static int TreeSearchPos = 2;
        public static int ListFilterPos = 2;
        public static int MainToolbar = 1;
        public static int WindowState = 1;
        public static AppendMode FunctionDeviceAppendMode = AppendMode.Always;
        /// <summary>
        /// Each entry pairs a mask, parsed as long, with a color string; readConfigData replaces
        /// the whole list and turns a blank color into "0".
        /// </summary>
        public static List<Tuple<long, string>> FilterButtons = new List<Tuple<long, string>>();
        public static string Profile1 = string.Empty;
        public static string Profile2 = string.Empty;
        public static string Profile3 = string.Empty;
        public static int WorkflowSplitterDistance = 85;

        public const int UserGroupLimit = 60;
        public const string WorkflowNamePrefix = "#workflow.";
        public const string LayoutSuffix = ".layout";
        public const string WorkflowDefaultSuffix = "_default";
        public const string CurrentLayoutSuffix = "0";
        public const string DefaultLayoutSuffix = "default";
        public const string WorkflowProfileSuffix = "_";
        public const string WhiteDesignPrefix = "w.";
        public const string IosSuffix2x = "@2x";
        public const string IosSuffix3x = "@3x";
        private const string LayoutsSubfolder = "layouts";

        public static string XmlFile
        {
            get { return _XmlFile; }
        }

        public static string LayoutPath
        {
            // Example: SettingsPath "C:\cfg" gives "C:\cfg\layouts"; with an empty SettingsPath
            // the result is just "layouts", which is relative to the working directory.
            get { return Path.Combine(SettingsPath, LayoutsSubfolder); }
        }

        /// <summary>
        /// Index into LayoutNames, saved as lastSelected; it is not checked against the list's
        /// length here.
        /// </summary>
        public static int SelectedLayout = 0;

        public static List<string> LayoutNames
        {
            get { return _layoutNames; }
        }

        /// <summary>
        /// Default list used until a config file with a layouts element replaces it; SaveConfigData
        /// writes the names in list order, and readConfigData restores that order.
        /// </summary>
        private static List<string> _layoutNames = new List<string>() { "user", "building", "menu", "quad", "mytouch", "settings", "custom" };

        /// <summary>
        /// Moves _base/_file into SettingsPath under the same file name. Nothing happens when the
        /// source is missing, and failures of File.Move, such as a file already present at the
        /// target, are logged instead of thrown.
        /// </summary>
        public static void MoveLocalSetting(string _base, string _file)
        {
            string src = Path.Combine(_base, _file);

            if (File.Exists(src))
            {
                try
                {
                    File.Move(src, Path.Combine(SettingsPath, _file));
                }
                catch (Exception e)
                {
                    CLog.Error.Log(e);
                }   
            }
        }

        public static int ExpVersion = 0;

        public static string SystemStartNode = string.Empty;

        public static void SaveConfigData()
        {
            // Without a path from readConfigData there is nowhere to write, so nothing is saved.
            if (_XmlFile == null || _XmlFile.Length == 0) return;

            // XmlWriter.Create replaces any existing file, so every save writes the complete set
            // of elements below.
            XmlWriter xml = XmlWriter.Create(_XmlFile);

            try
            {
                xml.WriteStartElement("quadconfig");

                    xml.WriteStartElement("language");
                    xml.WriteAttributeString("key", LanguageCode);
                    // The attribute name comes from DefaultLayoutSuffix, so it is "default";
                    // readConfigData reads it through the same constant.
                    xml.WriteAttributeString(DefaultLayoutSuffix, DefaultCode);
                    xml.WriteEndElement();

                    xml.WriteStartElement("sub_splitter");
                    // Values are written with ToString and read back with TryParse; bools appear
                    // as True or False, which bool.TryParse accepts.
                    xml.WriteAttributeString("height", SubSplitter.ToString());
                    xml.WriteEndElement();
                    
                    xml.WriteStartElement("f_sub");
                    xml.WriteAttributeString("auto", FormSubAuto.ToString());
                    xml.WriteEndElement();

                    xml.WriteStartElement("settings");
                    xml.WriteAttributeString("delete", AskBeforeDelete.ToString());
                    // Writes the enum member name, e.g. Always, which Enum.TryParse in
                    // readConfigData maps back to the value.
                    xml.WriteAttributeString("appendmode", FunctionDeviceAppendMode.ToString());
                    xml.WriteAttributeString("treesearch", TreeSearchPos.ToString());
                    xml.WriteAttributeString("listfilter", ListFilterPos.ToString());
                    xml.WriteAttributeString("maintb", MainToolbar.ToString());
                    xml.WriteAttributeString("ws", WindowState.ToString());
                    xml.WriteEndElement();

                    xml.WriteStartElement("profiles");
                    xml.WriteAttributeString("p1", Profile1);
                    xml.WriteAttributeString("p2", Profile2);
                    xml.WriteAttributeString("p3", Profile3);
                    xml.WriteEndElement();

                    xml.WriteComment("A layout can be removed or added. The order will be used at UI.");

                    // The element name is the value of LayoutsSubfolder, which readConfigData's
                    // switch matches through the same constant.
                    xml.WriteStartElement(LayoutsSubfolder);
                    xml.WriteAttributeString("lastSelected", SelectedLayout.ToString());
                    xml.WriteAttributeString("workflowSplitterDistance", WorkflowSplitterDistance.ToString());

                    foreach (string layout in _layoutNames)
                    {
                        xml.WriteStartElement("layout");
                        xml.WriteAttributeString("name", layout);
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();

                    xml.WriteStartElement("filterButtons");
                        foreach (var filter in FilterButtons)
                        {
                            xml.WriteStartElement("filterButton");
                            xml.WriteAttributeString("mask", filter.Item1.ToString());
                            xml.WriteAttributeString("color", filter.Item2.ToString());
                            xml.WriteEndElement();
                        }
                    xml.WriteEndElement();
                xml.WriteEndElement();
            }
            catch (Exception e)
            {
                CLog.Error.Log(e);
            }
            finally
            {
                // Runs after an exception too, so the writer and its file handle are released; the
                // exception itself is only logged.
                xml.Flush();
                xml.Close();
            }
        }

        public static void readConfigData(string _xmlFile)
        {
            // Stored before the existence check so that SaveConfigData can create the file later.
            _XmlFile = _xmlFile;
            if (File.Exists(_xmlFile))
            {
                XmlReader xml = null;

                try
                {
                    xml = XmlReader.Create(_xmlFile);
                    // MoveToContent positions the reader on the root element. An empty root means
                    // there is nothing to read; otherwise Read steps to its first child.
                    xml.MoveToContent();
                    if (!xml.IsEmptyElement)
                    {
                        xml.Read();
                        // Each case must leave the reader on a later node. Most cases call Read
                        // once, while the layouts and filterButtons cases rely on XNode.ReadFrom,
                        // which consumes the whole element and stops after it. Unknown elements
                        // and non-element nodes are passed with a single Read, which enters their
                        // children, so a known element nested inside an unknown one is still
                        // applied.
                        while (!xml.EOF)
                        {
                            if (xml.NodeType == XmlNodeType.Element)
                            {
                                switch (xml.Name)
                                {
                                    case "language":
                                        // key is taken as is and becomes null when missing,
                                        // whereas default only overwrites DefaultCode when
                                        // present.
                                        LanguageCode = xml.GetAttribute("key");
                                        if (xml.GetAttribute(DefaultLayoutSuffix) != null) DefaultCode = xml.GetAttribute(DefaultLayoutSuffix);
                                        xml.Read();
                                        break;
                                    case "project":
                                        DefaultProject = xml.GetAttribute(DefaultLayoutSuffix);
                                        xml.Read();
                                        break;
                                    case "sub_splitter":
                                        // TryParse writes straight into the field and leaves it 0
                                        // on failure, so the fallback is assigned again; e.g.
                                        // height="abc" gives 50.
                                        if (!double.TryParse(xml.GetAttribute("height"), out SubSplitter)) SubSplitter = 50;
                                        xml.Read();
                                        break;
                                    case "f_sub":
                                        if (!bool.TryParse(xml.GetAttribute("auto"), out FormSubAuto)) FormSubAuto = true;
                                        xml.Read();
                                        break;
                                    case "settings":
                                        if (!bool.TryParse(xml.GetAttribute("delete"), out AskBeforeDelete)) AskBeforeDelete = true;
                                        // This Enum.TryParse overload compares case-sensitively,
                                        // so "always" instead of "Always" falls back to
                                        // AppendMode.Always.
                                        if (!Enum.TryParse(xml.GetAttribute("appendmode"), out FunctionDeviceAppendMode)) FunctionDeviceAppendMode = AppendMode.Always;
                                        if (!int.TryParse(xml.GetAttribute("treesearch"), out TreeSearchPos)) TreeSearchPos = 2;
                                        if (!int.TryParse(xml.GetAttribute("listfilter"), out ListFilterPos)) ListFilterPos = 2;
                                        if (!int.TryParse(xml.GetAttribute("maintb"), out MainToolbar)) MainToolbar = 1;
                                        if (!int.TryParse(xml.GetAttribute("ws"), out WindowState)) WindowState = 1;
                                        xml.Read();
                                        break;
                                    case "profiles":
                                        Profile1 = xml.GetAttribute("p1");
                                        Profile2 = xml.GetAttribute("p2");
                                        Profile3 = xml.GetAttribute("p3");
                                        xml.Read();
                                        break;
                                    case LayoutsSubfolder:
                                        // e.g. a missing lastSelected gives ParseInt(null, 0),
                                        // which returns 0.
                                        SelectedLayout = ParseInt(xml.GetAttribute("lastSelected"), 0);
                                        WorkflowSplitterDistance = ParseInt(xml.GetAttribute("workflowSplitterDistance"), 85);

                                        // ReadFrom builds the layouts subtree and moves the reader
                                        // past its end. The list is replaced only when an element
                                        // comes back, and it then takes the name attribute of
                                        // every child in file order. A child without a name
                                        // attribute throws, and the outer catch logs it; this ends
                                        // the read, and the list keeps the names added before that
                                        // child.
                                        if (XNode.ReadFrom(xml) is XElement ldl)
                                        {
                                            _layoutNames = new List<string>();

                                            foreach (XElement ldl2 in ldl.Elements())
                                            {
                                                _layoutNames.Add(ldl2.Attribute("name").Value);
                                            }
                                        }
                                        break;
                                    case "filterButtons":
                                        if (XNode.ReadFrom(xml) is XElement filterButtons)
                                        {
                                            FilterButtons = new List<Tuple<long, string>>();

                                            foreach (XElement filterButton in filterButtons.Elements())
                                            {
                                                // The 0L literal selects the long ParseInt overload,
                                                // so a non-numeric mask becomes 0; a missing mask or
                                                // color attribute throws into the outer catch.
                                                long mask = ParseInt(filterButton.Attribute("mask").Value, 0L);
                                                string color = filterButton.Attribute("color").Value;
                                                if (string.IsNullOrWhiteSpace(color))
                                                {
                                                    color = "0";
                                                }

                                                FilterButtons.Add(new Tuple<long, string>(mask, color));
                                            }
                                        }
                                        break;
                                    default:
                                        xml.Read();
                                        break;
                                }
                            }
                            else
                            { xml.Read(); }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any read failure, including malformed XML, is logged under this translation
                    // key; fields assigned before the failure keep their new values and the rest
                    // keep their old ones.
                    CLog.Error.Log("#error.config.open", e);
                }
                finally
                { if (xml != null) xml.Close(); }
            }
        }

        /// <summary>
        /// Returns defaultValue for null, empty or non-numeric text and for numbers outside the int
        /// range; e.g. ParseInt("12x", 85) returns 85.
        /// </summary>
        public static int ParseInt(string s, int defaultValue)
        {
            if (!int.TryParse(s, out int ret)) ret = defaultValue;

            return ret;
        }

        /// <summary>
        /// Same rule for long values; the type of defaultValue picks this overload.
        /// </summary>
        public static long ParseInt(string s, long defaultValue)
        {
            if (!long.TryParse(s, out long ret)) ret = defaultValue;

            return ret;
        }
    }
}
