/*
 * Collects plugin folders from a data directory and plugin instances from project XML. It copies
 * each used plugin's assembly, language file, design and icon archives and per-instance
 * configuration into the output tree, and registers every written file in Systems.Files.
 * ReadPluginsPath fills Availables and also writes widget index.html and i18n files. Read adds
 * only instances whose parent plugin is already in Availables, so it must run afterwards.
 * SetPlugins picks the plugins those instances use into ProjectPlugins, and CopyContent and Write
 * work from that list. ReadCOs needs Instances filled, and CreateDependenciesArchive zips listed
 * files and appends a hash line to the info file.
 */
using de.cyteza.config_lib.Widget;
using Selsatia.Common.Core.Extension;
using Selsatia.Common.IO.Extension;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Velvalin.Datatypes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Velvalin.OutputFiles {
    /// <summary>
    /// Summary of Plugins
    /// </summary>
    public static class Plugins {

        #region constants

        /// <summary>
        /// Relative to Program.OutputPath; the trailing backslash lets AssemblyDir and LanguageDir
        /// be built by plain concatenation.
        /// </summary>
        private const string PluginsDir = @"hsupload\quad\plugins\";
        private const string AssemblyDir = PluginsDir + "assembly";
        private const string LanguageDir = PluginsDir + "language";
        /// <summary>
        /// The leading backslash is needed because Write appends this to Program.OutputPath with +
        /// rather than Path.Combine. The same string is registered unchanged in Systems.Files,
        /// which matches the "\hsupload\..." form CopyAndRegisterFile produces.
        /// </summary>
        private const string QuadPluginFile = @"\hsupload\quad\client\quad_plugin.xml";
        private const string QuadPluginFileJson = @"\hsupload\quad\client\quad_plugin.json";
        private const string DependenciesFile = "dependencies.xml";
        private const string DependenciesArchiveName = "qclibs.zip";
        #endregion

        #region static fields

        /// <summary>Base path from where the plugin code being read</summary>
        private static string basePath = Path.Combine(Program.PluginPath, @"data\");

        #endregion
        #region constructors

        /// <summary>
        /// Initializes static members of the <see cref="Plugins"/> class.
        /// </summary>
        static Plugins() {
            // The three lists start empty; the three user-group dictionaries stay null until
            // ReadCOs assigns them.
            Availables   = new List<Datatypes.Plugin>();
            ProjectPlugins = new List<Datatypes.Plugin>();
            Instances    = new List<PluginInstance>();
        }
        #endregion
        #region properties
        /// <summary>
        /// Every plugin found by ReadPluginsPath, whether or not any instance uses it.
        /// </summary>
        public static ICollection<Datatypes.Plugin> Availables { get; private set; }
        /// <summary>
        /// Filled only by SetPlugins; holds the plugins that CopyContent copies and Write emits.
        /// </summary>
        public static IList<Datatypes.Plugin> ProjectPlugins { get; private set; }
        /// <summary>
        /// Only instances whose parent plugin was found; AddInstance drops the others, so
        /// ParentPlugin is never null here.
        /// </summary>
        public static IList<PluginInstance> Instances { get; private set; }
        /// <summary>
        /// Keyed by link id, valued by the bitwise OR of the user groups of every instance linking
        /// that id.
        /// </summary>
        internal static Dictionary<long, long> ArchivesToUserGroups { get; private set; }
        internal static Dictionary<long, long> MessagesToUserGroups { get; private set; }
        internal static Dictionary<long, long> CameraArchivesToUserGroups { get; private set; }
        #endregion
        #region methods

        /// <summary>
        /// Reads all plugins from directory given from qc5_include.ini
        /// </summary>
        /// <param name="dataPath">The data path.</param>
        public static void ReadPluginsPath(string dataPath) {
            // A missing directory only logs a warning and leaves Availables unchanged.
            if (Directory.Exists(dataPath)) {
                // Directory.GetDirectories returns full paths, so each entry still holds the
                // parent path.
                string[] pluginPaths = Directory.GetDirectories(dataPath);
                foreach (var p in pluginPaths) {
                    if (p.CompareTo(".") != 0 && p.CompareTo("..") != 0) {
                        string path = p;
                        // Name of dir is name of plugin:
                        string[] substrings = p.Split(Path.DirectorySeparatorChar);
                        // The last path segment is the plugin id, e.g. "C:\data\abc" splits to
                        // "abc".
                        string idWithPackageInformation = substrings[substrings.Length - 1];
                        AddPlugin(path, idWithPackageInformation);
                    }
                }
                // Warns when the directory has no subfolders; nothing was added in that case.
                if (pluginPaths.Length == 0) {
                    Logger.LogError("Keine plugins gefunden in Pfad: " + dataPath ?? "",
                        Logger.ErrorType.Warning, "kwplunopat", Logger.ItemType.None, 0);
                }
            }
            else {
                Logger.LogError("Pluginspfad wurde nicht gefunden (" + dataPath + ")",
                    Logger.ErrorType.Warning, "kwplupatnf", Logger.ItemType.None, 0);
            }
        }

        /// <summary>
        /// Collects all available plugins that are used by at least one instance.
        /// </summary>
        public static void SetPlugins() {
            // A plugin is kept when some instance's parent is that same object, or when that
            // parent's AddinId equals this plugin's ID. So an add-in named by a used plugin is
            // included too. The list is appended to without clearing, and each available plugin is
            // tested once.
            foreach (var plugin in Availables) {
                if (Instances.Any(x => ReferenceEquals(x.ParentPlugin, plugin) || x.ParentPlugin.AddinId == plugin.ID)) {
                    ProjectPlugins.Add(plugin);
                }
            }
        }

        /// <summary>
        /// Add plugin to internal lists.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="id">The id.</param>
        private static void AddPlugin(string path, string id) {
            // The plugin is added to Availables even without a package; only packaged plugins get
            // their widget folder regenerated.
            Datatypes.Plugin plugin = Datatypes.Plugin.Create(path, id);
            Availables.Add(plugin);

            if (plugin.Package != null)
            {
                // Must run before CreateI18nFiles, because CreateIndexHtml deletes the whole
                // widget folder, including any i18n subfolder.
                CreateIndexHtml(plugin.Package);
                CreateI18nFiles(plugin.Package);
            }
        }

        private static void AddInstance(PluginInstance instance) {
            // Resolves the parent id against Availables, so ReadPluginsPath must have run first.
            // An unresolved instance is logged as fatal and dropped rather than added with a null
            // parent.
            Datatypes.Plugin plugin = Datatypes.Plugin.GetPluginByID(instance.Parent, Availables);
            if (plugin != null) {
                instance.ParentPlugin = plugin;
                Instances.Add(instance);
            }
            else {
                Logger.LogError("Plugin '" + instance.Parent + "' not found.",
                    Logger.ErrorType.Fatal, "kfplupanf", Logger.ItemType.PluginInstance, instance.ID);
            }
        }

        internal static void CopyContent() {
            // Plugin-level files are copied before per-instance configuration files.
            ProcessPlugins();
            ProcessPluginInstances();
        }

        private static void ProcessPlugins()
        {
            foreach (Plugin plugin in ProjectPlugins)
            {
                // Source folder for the plugin, e.g. basePath\abc for ID "abc".
                string path = Path.Combine(basePath, plugin.ID);
                CopyAssembly(plugin, path);
                CopyLanguageResource(plugin, path);
                // Must precede CommonIconsEvaluation, which decides based on the IconSource set
                // while copying icons here.
                CopyDesignsAndIcons(plugin);
                CommonIconsEvaluation(plugin);
                CommonComponentsEvaluation(plugin);
            }
        }

        private static void CreateIndexHtml(WidgetPackage package)
        {
            // The widget folder is rebuilt from scratch on every call, so stale files from an
            // earlier package disappear.
            var widgetPath = Path.Combine(Program.WidgetPath, package.Identifier);
            if (Directory.Exists(widgetPath))
            {
                Directory.Delete(widgetPath, true);
            }
            Directory.CreateDirectory(widgetPath);

            var indexHtmlPath = Path.Combine(widgetPath, "index.html");

            // An empty or whitespace bundle leaves the freshly created folder without an
            // index.html.
            if (!string.IsNullOrWhiteSpace(package.Bundle))
            {
                // The bundle is Base64 text decoded to a UTF-8 string and written as the page
                // content.
                var indexHtml = Encoding.UTF8.FromBase64(package.Bundle);
                File.WriteAllText(indexHtmlPath, indexHtml);
            }
        }

        private static void CreateI18nFiles(WidgetPackage package)
        {
            // Language files go into an "i18n" subfolder of the widget folder.
            var widgetPath = Path.Combine(Program.WidgetPath, package.Identifier, "i18n");

            if (!Directory.Exists(widgetPath))
            {
                Directory.CreateDirectory(widgetPath);
            }

            if (package.I18n != null)
            {
                try
                {
                    // Each property of the I18n object is one locale: the key "de" with an object
                    // value becomes de.json holding that object's JSON text. If I18n is not a JSON
                    // object, the cast yields null and the loop throws. That exception, and any
                    // write failure, is caught below; files written before it remain.
                    foreach (var localeFile in package.I18n as Newtonsoft.Json.Linq.JObject)
                    {
                        var locale = localeFile.Key;
                        var content = localeFile.Value;

                        // Blank locale names and null contents are skipped, so no file like
                        // ".json" is written.
                        if (!string.IsNullOrWhiteSpace(locale) && content != null)
                        {
                            File.WriteAllText(Path.Combine(widgetPath, $"{locale}.json"), content.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Widget '{package.Identifier}': Could not create language files. Exception:{ex.Message}",
                        Logger.ErrorType.Fatal, "kfplupanf", Logger.ItemType.PluginInstance, package.Identifier);
                }
            }
        }

        private static void CopyAssembly(Plugin plugin, string path, string subdirectory = null) {
            // Only plugins with an empty MasterID get an assembly copied.
            if (string.IsNullOrEmpty(plugin.MasterID)) {
                // For ID "abc", basePath\abc\abc_client.dll is copied to
                // OutputPath\hsupload\quad\plugins\assembly\abc_client.dll.
                string filename = plugin.ID + "_client.dll";
                if (!string.IsNullOrEmpty(subdirectory)) {
                    filename = Path.Combine(subdirectory, filename);
                }
                string target = Path.Combine(Program.OutputPath, AssemblyDir);
                target = Path.Combine(target, filename);
                string source = Path.Combine(path, filename);
                // A missing client assembly is only logged as information and the other copy steps
                // continue.
                if (File.Exists(source)) {
                    CopyAndRegisterFile(target, source);
                }
                else {
                    // This is currently not an error!
                    Logger.LogInfo("Assembly '" + source + "' not found.");
                }
            }
        }

        private static void CopyLanguageResource(Plugin plugin, string path) {
            // For ID "abc", basePath\abc\abc_lang.xml goes to the plugins\language folder; a
            // missing file is skipped silently.
            string filename = plugin.ID + "_lang.xml";
            string target = Path.Combine(Program.OutputPath, LanguageDir);
            target = Path.Combine(target, filename);
            string source = Path.Combine(path, filename);
            if (File.Exists(source)) {
                CopyAndRegisterFile(target, source);
            }
        }

        private static void CopyDesignsAndIcons(Plugin plugin) {
            // Each pair is a file name pattern and the subfolder it is copied to under
            // plugins\{design}. Index 1, the plain icons archive, is the only one that sets the
            // icon source below.
            var sources = new[]
                              {
                                  new[]
                                      {
                                          plugin.ID + "_design.xml",
                                          @"\design"
                                      },
                                  new[]
                                      {
                                          plugin.ID + "_icons.zip",
                                          @"\icons"
                                      },
                                  new[]
                                      {
                                          "w." + plugin.ID + "_icons.zip", 
                                          @"\icons"
                                      }
                              };

            // Every design folder of the plugin is searched for every pattern. For design
            // "design_0" and ID "abc", ...\data\abc\design_0\abc_icons.zip is copied to
            // OutputPath\hsupload\quad\plugins\design_0\icons\abc_icons.zip.
            foreach (var design in Design.Designs)
            {
                // Check the source directory of the design for all patterns:
                int i = 0;
                foreach (var item in sources)
                {
                    string filename = item[0];
                    string outputPath = item[1];
                    string source = Path.Combine(Program.PluginPath, @"data\" + plugin.ID + @"\" + design);
                    source = Path.Combine(source, filename);
                    string target = Path.Combine(Program.OutputPath, PluginsDir);
                    // The subfolder already starts with a backslash and is joined to the design
                    // name by concatenation, giving e.g. "design_0\icons".
                    target = Path.Combine(target, design + outputPath);
                    target = Path.Combine(target, filename);
                    if (File.Exists(source))
                    {
                        CopyAndRegisterFile(target, source);
                        // Only the plain icons archive marks the plugin; the archive with the "w."
                        // prefix is copied without changing IconSource or HasIconsZip.
                        if (i == 1) {
                            IconSourceInitialization(plugin, design); /* u_routine must be avalaboe also for Mixed mode */
                            plugin.HasIconsZip = true;
                        }
                    }
                    i++;
                }
            }
        }

        private static void IconSourceInitialization(Plugin plugin, string design) {
            // Only the first design in which a plain icons archive is found decides the source.
            // design_0 gives Common and any other design gives Design; later designs leave it
            // unchanged.
            if (plugin.IconSource == Plugin.GraphicsSource.None) {
                if (design == "design_0")
                    plugin.IconSource = Plugin.GraphicsSource.Common; /* u_routine must be only avalaboe for common mode */
                else
                    plugin.IconSource = Plugin.GraphicsSource.Design;
            }
        }

        /// <summary>
        /// Load icon.zip from common directory if requested (see design.xml), update IconSource otherwise.
        /// </summary>
        /// <param name="plugin"></param>
        private static void CommonIconsEvaluation(Plugin plugin) {
            // Plugins whose icon source is already Common or Mixed are skipped entirely.
            if (plugin.IconSource == Plugin.GraphicsSource.None || plugin.IconSource == Plugin.GraphicsSource.Design) {
                // The first candidate uses Program.WhiteDesignPrefix. Copying it never changes
                // IconSource or HasIconsZip.
                string sourceFile = Path.Combine(Program.PluginPath, @"data\" + plugin.ID + @"\" + "design_0" + @"\" + Program.WhiteDesignPrefix + plugin.ID + "_" + Program.XamlCommonIconsArchive);
                if (File.Exists(sourceFile)) {
                    string targetFile = Path.Combine(Program.OutputPath, PluginsDir + "design_0" + @"\icons\" + Program.WhiteDesignPrefix + plugin.ID + "_" + Program.XamlCommonIconsArchive);
                    // An existing target is left untouched, so a file copied earlier is not
                    // overwritten or registered again.
                    if (!File.Exists(targetFile)) {
                        CopyAndRegisterFile(targetFile, sourceFile);
                    }
                }
                // The second candidate is the unprefixed common icons archive in design_0.
                sourceFile = Path.Combine(Program.PluginPath, @"data\" + plugin.ID + @"\" + "design_0" + @"\" + plugin.ID + "_" + Program.XamlCommonIconsArchive);
                if (File.Exists(sourceFile)) {
                    string targetFile = Path.Combine(Program.OutputPath, PluginsDir + "design_0" + @"\icons\" + plugin.ID + "_" + Program.XamlCommonIconsArchive);
                    if (!File.Exists(targetFile)) {
                        CopyAndRegisterFile(targetFile, sourceFile);                        
                        // Design becomes Mixed and None becomes Common, but only when this call
                        // actually copied the file.
                        plugin.IconSource = plugin.IconSource == Plugin.GraphicsSource.Design ? Plugin.GraphicsSource.Mixed : Plugin.GraphicsSource.Common;
                    }
                    // Set whenever the source archive exists, even if the target was already
                    // present and no copy was made.
                    plugin.HasIconsZip = true;
                }
            }
        }

        /// <summary>
        /// Load components.zip from common directory if requested (see design.xml), update UseComponents otherwise.
        /// </summary>
        /// <param name="plugin"></param>
        private static void CommonComponentsEvaluation(Plugin plugin) {
            // The components archive is looked up only in design_0 and copied to design_0\design
            // under the plugins folder.
            string sourceFile = Path.Combine(Program.PluginPath, @"data\" + plugin.ID + @"\" + "design_0" + @"\" + plugin.ID + "_" + Program.XamlComponentsArchive);
            if (File.Exists(sourceFile)) {
                string targetFile = Path.Combine(Program.OutputPath, PluginsDir + "design_0" + @"\design\" + plugin.ID + "_" + Program.XamlComponentsArchive);
                if (!File.Exists(targetFile)) {
                    CopyAndRegisterFile(targetFile, sourceFile);
                }
                // UseComponents is set whenever the source exists, even if the copy was skipped
                // because the target was already there.
                plugin.UseComponents = true;
            }
        }

        private static void ProcessPluginInstances() {
            // Each instance's configuration is named {parent ID}_{instance ID}.xml in
            // quadconfig\plugins and copied under the same name to plugins\project.
            foreach (PluginInstance instance in Instances) {

                /* plugin configurations always in the master folder */
                string sourcefilename = Path.Combine(Program.OutputPath, @"quadconfig\plugins\" + instance.ParentPlugin.ID + "_" + instance.ID.ToString() + ".xml");
                string sourceFile = sourcefilename;
                string targetFile = Path.Combine(Program.OutputPath, @"hsupload\quad\plugins\project" + @"\" + instance.ParentPlugin.ID + "_" + instance.ID.ToString() + ".xml");
                // By default the JSON sits beside the copied XML with a .json extension.
                string targetJsonFile = Path.ChangeExtension(targetFile, "json");

                // With an add-in id, the JSON is built from the add-in-named XML and named after
                // it. For parent "abc", AddinId "xyz" and instance 7, abc_7.xml is copied, while
                // xyz_7.xml is read and xyz_7.json written.
                if (!string.IsNullOrEmpty(instance.ParentPlugin.AddinId)) {
                    sourceFile = Path.Combine(Program.OutputPath, @"quadconfig\plugins\" + instance.ParentPlugin.AddinId + "_" + instance.ID.ToString() + ".xml");
                    targetJsonFile = Path.Combine(Program.OutputPath, @"hsupload\quad\plugins\project" + @"\" + instance.ParentPlugin.AddinId + "_" + instance.ID.ToString() + ".json");
                }

                // Nothing happens for an instance without a parent-named configuration;
                // HasConfiguration then stays false and WriteJson emits a null "project".
                if (File.Exists(sourcefilename))
                {
                    instance.HasConfiguration = true;
                    CopyAndRegisterFile(targetFile, sourcefilename);
                    
                    // Only the copied target is edited; the quadconfig source, which may feed the
                    // JSON below, keeps its templates.
                    if (instance.Parent == "1-22") {
                        // Visu: Remove templates from config:
                        CheckAndClearVisuProject(targetFile);
                    }

                    // When the add-in-named source is missing, the XML copy above stays but no
                    // JSON is written.
                    if (!File.Exists(sourceFile)) {
                        continue;
                    }

                    // Create JSON file from XML file
                    var doc = new XmlDocument();
                    // The first child is expected to be the XML declaration; without one, the call
                    // below would remove the first real node instead.
                    doc.Load(sourceFile);

                    // From https://stackoverflow.com/questions/11857768/output-xmldocument-without-xml-declaration-header
                    doc.RemoveChild(doc.FirstChild);

                    // Microsoft's JSON converter can't handle multiple root elements in XML
                    // Therefore we need to use Newtonsoft's Json converter for our payload type
                    var json = JsonConvert.SerializeXmlNode(doc);

                    // The converted text is parsed back into a token and written through a
                    // JsonTextWriter with default settings.
                    var jsonSerializer = new JsonSerializer();
                    var parsedJson = Newtonsoft.Json.Linq.JToken.Parse(json);

                    using (StreamWriter sw = new StreamWriter(targetJsonFile))
                    {
                        using (JsonWriter writer = new JsonTextWriter(sw))
                        {
                            jsonSerializer.Serialize(writer, parsedJson);
                        }
                    }

                    // Registered relative to the output path, like files handled by
                    // CopyAndRegisterFile.
                    Systems.Files.Add(targetJsonFile.Replace(Program.OutputPath, ""));
                }
            }
        }

        /// <summary>
        /// Does nothing when the source is missing. Otherwise FileIO.CheckDirectory is called with
        /// the target before the copy, and an existing target is overwritten.
        /// </summary>
        private static void CopyAndRegisterFile(string target, string source) {
            if (File.Exists(source)) {
                FileIO.CheckDirectory(target);
                File.Copy(source, target, true);
                // Stripping the output prefix turns "C:\out\hsupload\x.dll" into "\hsupload\x.dll"
                // when OutputPath is "C:\out".
                Systems.Files.Add(target.Replace(Program.OutputPath, ""));
            }
        }

        private static void CheckAndClearVisuProject(string source) {
            XmlDocument doc = new XmlDocument();
            doc.Load(source);
            // Removes only the first templates element found at any depth, then saves the file in
            // place.
            XmlNode node = doc.SelectSingleNode("//templates");
            if (node != null) {
                node.ParentNode.RemoveChild(node);
            }
            doc.Save(source);
        }

        internal static void Read(XmlReader xml) {
            // After positioning on the root element, the loop visits every element at any depth.
            // Each "plugin" element becomes an instance, and other elements are ignored.
            xml.MoveToContent();
            while (xml.Read()) {
                switch (xml.NodeType) {
                    case XmlNodeType.Element:
                        string name = xml.Name;
                        switch (name) {
                            case "plugin":
                                AddInstance(PluginInstance.Create(xml));
                                break;
                        }
                        break;
                }
            }
        }

        internal static void Write() {
            // Both files are built from ProjectPlugins and Instances, so SetPlugins must already
            // have run.
            Write(Program.OutputPath + QuadPluginFile);
            WriteJson(Program.OutputPath + QuadPluginFileJson);
            // Registered with their leading backslash, matching the relative form used for the
            // other output files.
            Systems.Files.Add(QuadPluginFile);
            Systems.Files.Add(QuadPluginFileJson);
        }

        private static void WriteJson(string file)
        {
            // Resulting shape: {"plugins":{"classes":[...],"instances":[...]}}.
            Newtonsoft.Json.Linq.JObject root = new Newtonsoft.Json.Linq.JObject();
            Newtonsoft.Json.Linq.JObject plugins = new Newtonsoft.Json.Linq.JObject();
            root.Add("plugins", plugins);

            Newtonsoft.Json.Linq.JArray classes = new Newtonsoft.Json.Linq.JArray();
            plugins.Add("classes", classes);
            foreach (var plugin in ProjectPlugins)
            {
                var o1 = new Newtonsoft.Json.Linq.JObject();
                classes.Add(o1);
                o1.Add("id", plugin.ID);
                // Reload and DayNightMode are written as strings such as "True", unlike the native
                // values added for package flags below.
                o1.Add("reload", plugin.Reload.ToString());
                o1.Add("dayNightMode", plugin.DayNightMode.ToString());
                // A packaged plugin reports its package version instead of the plugin's own.
                o1.Add("version", plugin.Package == null ? (Newtonsoft.Json.Linq.JToken)plugin.Version : (Newtonsoft.Json.Linq.JToken)plugin.Package.Version);
                if (!string.IsNullOrEmpty(plugin.AddinId))
                {
                    o1.Add("addinId", plugin.AddinId);
                }
                if (plugin.Package != null)
                {
                    o1.Add("supportsLicenseView", plugin.Package.SupportsLicenseView);
                    o1.Add("supportsOnlineConfiguration", plugin.Package.SupportsOnlineConfiguration);
                }
            }

            Newtonsoft.Json.Linq.JArray instances = new Newtonsoft.Json.Linq.JArray();
            plugins.Add("instances", instances);
            // The JSON lists instances sorted by Quadrant2Position, while the XML keeps list
            // order. OrderBy is stable, so equal positions keep their original order.
            foreach (var instance in Instances.OrderBy(f => f.Quadrant2Position))
            {
                Newtonsoft.Json.Linq.JObject o1 = new Newtonsoft.Json.Linq.JObject();
                instances.Add(o1);
                o1.Add("id", instance.ID.ToString());
                o1.Add("class", instance.Parent);
                o1.Add("title", instance.Caption);
                o1.Add("group", instance.UserGroups.ToString());
                // Names the converted configuration, e.g. "abc_7"; null becomes a JSON null when
                // the instance has no configuration.
                o1.Add("project", instance.HasConfiguration ? instance.ParentPlugin.ID + "_" + instance.ID.ToString() : null);
                o1.Add("quad_3", instance.Quadrant3Position.ToString());
                o1.Add("quad_2", instance.Quadrant2Position.ToString());
                o1.Add("visibleinqc", instance.visibleInQC.ToString());
                o1.Add("visibleiniphone", instance.visibleInIPhone.ToString());
                o1.Add("visibleinandroid", instance.visibleInAndroid.ToString());
                o1.Add("visibleinncp", instance.visibleInNCP.ToString());
                // True if the instance itself is HTML or its parent plugin supports Ncp.
                o1.Add("isHtml", (instance.isHtmlPlugin || instance.ParentPlugin.SupportNcp).ToString());
                o1.Add("coCallPlugIn", instance.CoCallPlugIn.ToString());
            }

            var serializer = new JsonSerializer();

            using (StreamWriter sw = new StreamWriter(file))
            {
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, root);
                }
            }
        }

        private static void Write(string file) {
            // The writer is disposed at the end of the using block, which flushes and closes the
            // file.
            using (var xml = new XmlTextWriter(file, Encoding.UTF8)) {
                xml.Formatting = System.Xml.Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("plugins");
                xml.WriteStartElement("classes");
                foreach (var plugin in ProjectPlugins) {
                    // A plugin that another project plugin names as its AddinId is left out of the
                    // XML classes, though it still appears in the JSON classes.
                    if (!ProjectPlugins.Any(x => x.AddinId == plugin.ID)) {
                        plugin.Write(xml);
                    }
                }
                xml.WriteEndElement();
                xml.WriteStartElement("instances");
                foreach (PluginInstance instance in Instances) {
                    instance.Write(xml);
                }
                xml.WriteEndElement();
                xml.WriteEndElement();
            }
        }

        /// <summary>
        /// Each call replaces the three local dictionaries, while the Converter dictionaries it
        /// also fills are added to, not reset. A missing links file leaves the three dictionaries
        /// empty.
        /// </summary>
        internal static void ReadCOs() {
            string file = Path.Combine(Program.OutputPath, @"quadconfig\plugins\links.xml");
            ArchivesToUserGroups = new Dictionary<long, long>();
            MessagesToUserGroups = new Dictionary<long, long>();
            CameraArchivesToUserGroups = new Dictionary<long, long>();
            if (File.Exists(file)) {
                using (var xml = XmlReader.Create(file)) {
                    xml.MoveToContent();
                    if (!xml.IsEmptyElement) {
                        while (xml.Read()) {
                            switch (xml.NodeType) {
                                case XmlNodeType.Element:
                                    string name = xml.Name;
                                    switch (name) {
                                        case "link":
                                            long pluginID = 0;
                                            // An unparsable or missing attribute leaves the value
                                            // at 0.
                                            long.TryParse(xml.GetAttribute("plugin_id"), out pluginID);
                                            long id = 0;
                                            long.TryParse(xml.GetAttribute("id"), out id);
                                            string type = xml.GetAttribute("type");

                                            // Links whose plugin_id matches no instance are
                                            // ignored.
                                            PluginInstance plugin = PluginInstance.GetPluginInstanceByID(pluginID, Instances);
                                            if (plugin != null) {
                                                switch (type) {
                                                    case "911001": // Boolean-CO
                                                    case "11001": // Led-CO
                                                    case "11002": // MultiStateInd-CO
                                                        if (Converter.InternalToExternalCOs.ContainsKey(id) && plugin != null) {
                                                            var extCO = Converter.InternalToExternalCOs[id];
                                                            if (Converter.COsToUsergroups.ContainsKey(extCO)) {
                                                                // User groups of all linking instances are
                                                                // OR-combined: instances with groups 1 and 2 linking
                                                                // the same item give 3.
                                                                Converter.COsToUsergroups[extCO] |= plugin.UserGroups;
                                                            }
                                                            else {
                                                                Converter.COsToUsergroups[extCO] = plugin.UserGroups;
                                                            }
                                                        }
                                                        else {
                                                            Converter.LogCOMappingError(6, Logger.ItemType.PluginInstance, plugin.ID, id);
                                                        }
                                                        break;
                                                    case "16201": // archive column
                                                        // The id packs archive and column as archive*100 +
                                                        // column: 1203 gives archive 12 and column 3. It is
                                                        // accepted when column 3 is not above the value
                                                        // stored for archive 12.
                                                        long iCAID = id / 100;
                                                        long iCACol = id % 100;
                                                        if (Converter.InternalArchivesToColumns.ContainsKey(iCAID) && iCACol <= Converter.InternalArchivesToColumns[iCAID]) {
                                                            if (ArchivesToUserGroups.ContainsKey(id)) {
                                                                ArchivesToUserGroups[id] |= plugin.UserGroups;
                                                            }
                                                            else {
                                                                ArchivesToUserGroups[id] = plugin.UserGroups;
                                                            }
                                                        }
                                                        else {
                                                            // A rejected column is logged and no user groups are
                                                            // recorded for that id.
                                                            Converter.LogArchiveMappingError(iCACol, iCAID, plugin.ID);
                                                        }
                                                        break;
                                                    case "16300": // message
                                                        if (MessagesToUserGroups.ContainsKey(id)) {
                                                            MessagesToUserGroups[id] |= plugin.UserGroups;
                                                        }
                                                        else {
                                                            MessagesToUserGroups[id] = plugin.UserGroups;
                                                        }
                                                        break;
                                                    case "16100":
                                                        // The camera archive is recorded even when no
                                                        // external mapping exists; that case is only logged.
                                                        if (CameraArchivesToUserGroups.ContainsKey(id)) {
                                                            CameraArchivesToUserGroups[id] |= plugin.UserGroups;
                                                        }
                                                        else {
                                                            CameraArchivesToUserGroups[id] = plugin.UserGroups;
                                                        }

                                                        if (!Converter.InternalToExternalCamArchives.ContainsKey(id)) {
                                                            Converter.LogCameraArchiveMappingError(id, plugin.ID);
                                                        }
                                                        
                                                        break;
                                                    case "19001": // scene
                                                        if (Converter.ScenesToUsergroups.ContainsKey(id)) {
                                                            Converter.ScenesToUsergroups[id] |= plugin.UserGroups;
                                                        }
                                                        else {
                                                            Converter.ScenesToUsergroups[id] = plugin.UserGroups;
                                                        }
                                                        break;
                                                    case "19101": // sequence
                                                        if (Converter.SequencesToUsergroups.ContainsKey(id)) {
                                                            Converter.SequencesToUsergroups[id] |= plugin.UserGroups;
                                                        }
                                                        else {
                                                            Converter.SequencesToUsergroups[id] = plugin.UserGroups;
                                                        }
                                                        break;
                                                    // Link types not listed above are ignored.
                                                    default:
                                                        break;
                                                }
                                            }
                                            break;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collets all dependencies and creates the dependencies archive.
        /// </summary>
        internal static void CreateDependenciesArchive()
        {
            // Without ProjectPath\plugins\dependencies.xml, no archive is built and nothing is
            // registered.
            string file = Path.Combine(Program.ProjectPath, Path.Combine("plugins", DependenciesFile));
            if (File.Exists(file)) {
                IList<string> dependencies = new List<string>();
                string dependenciesArchiveName = Path.Combine(Program.PublicDir, DependenciesArchiveName);
                ReadDependencies(file, dependencies);
                WriteDependenciesArchive(dependenciesArchiveName, dependencies);
                // The archive is marked as mandatory in the download information.
                UpdateDownloadInformation(dependenciesArchiveName, Program.InfoFile, true);
                Systems.PublicFiles.Add(@"quad\public\" + DependenciesArchiveName);
            }
        }

        /// <summary>
        /// Reads the given file with the dependency information and fills
        /// the list with the absolute paths of the dependecies.
        /// </summary>
        /// <param name="file">Name of the dependencies file (xml).</param>
        /// <param name="dependencies">List of dependency files.</param>
        private static void ReadDependencies(string file, IList<string> dependencies)
        {
            // Each "dependency" element adds basePath\{plugin}\{location}\{name}. Plugin "abc",
            // location "lib" and name "x.dll" give basePath\abc\lib\x.dll, and a missing attribute
            // leaves its segment empty. On an exception the failure is logged as fatal and entries
            // read before it stay in the list.
            try
            {
                using (var xml = XmlReader.Create(file))
                {
                    xml.MoveToContent();
                    while (xml.Read())
                    {
                        switch (xml.NodeType)
                        {
                            case XmlNodeType.Element:
                                string name = xml.Name;
                                switch (name)
                                {
                                    case "dependency":
                                        string path = string.Format("{1}{0}{2}{0}{3}",
                                                      Path.DirectorySeparatorChar,
                                                      xml.GetAttribute("plugin"),
                                                      xml.GetAttribute("location"),
                                                      xml.GetAttribute("name"));
                                        string absolutePath = Path.Combine(basePath, path);
                                        dependencies.Add(absolutePath);
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Exception loading [" + file + "]:\n" + ex.ToString(),
                                Logger.ErrorType.Fatal, "kfreaddeps", Logger.ItemType.Plugin, 0);
            }
        }

        /// <summary>
        /// Write the dependencies file.
        /// </summary>
        /// <param name="name">The name of the dependencies archive.</param>
        /// <param name="dependencies">The files.</param>
        private static void WriteDependenciesArchive(string name, IList<string> dependencies)
        {
            // An empty or null list writes no archive at all.
            if (dependencies.IsNotNullOrEmpty()) {
                try {
                    // File.Create overwrites an existing archive. IsStreamOwner makes disposing
                    // the zip stream also close the file, and level 9 is the strongest
                    // compression.
                    using (var fsOut = new ZipOutputStream(File.Create(name), 4096)) {
                        fsOut.IsStreamOwner = true;
                        fsOut.SetLevel(9);
                        byte[] buffer = new byte[4096];
                        foreach (string file in dependencies) {
                            FileInfo info = new FileInfo(file);
                            // Entries are stored flat under the file name only, keeping each
                            // file's timestamp and size.
                            var entry = new ZipEntry(info.Name) {
                                DateTime = info.LastWriteTime,
                                Size = info.Length
                            };
                            fsOut.PutNextEntry(entry);
                            using (FileStream fsIn = File.OpenRead(file)) {
                                // The shared 4096-byte buffer is reused to stream each file into
                                // its entry.
                                StreamUtils.Copy(fsIn, fsOut, buffer);
                            }
                            fsOut.CloseEntry();
                        }
                    }
                }
                catch (Exception ex) {
                    Logger.LogError("Exception creating [" + name + "]:\n" + ex.ToString(), 
                        Logger.ErrorType.Fatal, "kfcreatedeps", Logger.ItemType.Plugin, 0);
                }
            }
        }

        /// <summary>
        /// Update the download information table with new download information.
        /// </summary>
        /// <param name="archive">Filename of the archive.</param>
        /// <param name="file">Filename of the download information table.</param>
        private static void UpdateDownloadInformation(string archive, string file, bool mandatory)
        {
            // Appends a line like "qclibs.zip|ABC...|true": file name, uppercase hex hash and
            // lowercase flag. Nothing is appended when the info file does not already exist.
            if (File.Exists(archive)) {
                try {
                    string hash = ComputeHashAsHexString(archive);
                    string info = string.Join("|", System.IO.Path.GetFileName(archive), hash.ToUpper(), mandatory.ToString().ToLower());
                    if (File.Exists(file)) {
                        using (var tw = File.AppendText(file)) {
                            tw.WriteLine(info);
                        }
                    }
                }
                catch (Exception ex) {
                    Logger.LogError("Exception creating hash for [" + archive + "]:\n" + ex.ToString(),
                        Logger.ErrorType.Fatal, "kfhashdeps", Logger.ItemType.Plugin, 0);
                }
            }
        }

        /// <summary>
        /// Calculates the md5-hash of a given file.
        /// </summary>
        /// <param name="file">File to hash.</param>
        /// <returns>
        ///   <para>The md5-hash as hex-string.</para>
        /// </returns>
        private static string ComputeHashAsHexString(string file)
        {
            string result = null;
            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
            {
                // The stream is opened read-only, hashed with MD5, and closed by the using block
                // before the hex string is returned.
                result = stream.ComputeHashAsHexString<System.Security.Cryptography.MD5Cng>();
            }
            return result;
        }

        #endregion

    }

}
