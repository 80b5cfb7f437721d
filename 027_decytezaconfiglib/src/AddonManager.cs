/*
 * Discovers, imports and deletes add-on packages stored on disk, and keeps one in-memory list per
 * manager. Four lazily created managers share this class, each bound to an XML root element name.
 * Init must run on a manager before anything else, because it sets the addon type and the base,
 * data and src folders that loading, importing and deleting all read. Init scans each data
 * subfolder and builds an addon either from version.xml plus interface.xml or from a single JSON
 * widget template. Imports extract zip archives into a random temp folder, build the addon there,
 * and ask the user when the same ID exists with another version. They then install, log and remove
 * the temp folder, while deletion asks for confirmation before removing files and the list entry.
 */
using de.cyteza.config_lib.Addons;
using de.cyteza.config_lib.Core.Attribute;
using de.cyteza.config_lib.Widget;
using Selsatia.Common.Core.Extension;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace de.cyteza.config_lib
{
    /// <summary>
    /// Instances are created only through the four static properties, so each kind of addon has one
    /// shared manager and one shared list.
    /// </summary>
    public sealed class AddonManager
    {
        /// <summary>
        /// Temporäres Verzeichnis für zu importierende Pakete.
        /// </summary>
        public const string TempBasePath = "quadconfig";
        /// <summary>
        /// Standard Vorlagensymbol.
        /// </summary>
        public static string DefaultSymbol = "tpl_ico_craft_general";
        /// <summary>
        /// Buchstaben die im Slot-Bezeichner verwendet werden dürfen.
        /// </summary>
        private const String CorrectSlotChars = "qwertzuiopasdfghjklyxcvbnmQWERTZUIOPASDFGHJKLYXCVBNM-_0123456789";
        /// <summary>
        /// Kommt in allen Widgetproduten vor.
        /// </summary>
        public const String WIDGET_PACKAGE_NAME = "widget";
        /// <summary>
        /// Extension der Widgettemplates.
        /// </summary>
        public const String WIDGET_EXTENSION = ".json";
        /// <summary>
        /// Extension der Widgetpakete.
        /// </summary>
        public const String WIDGET_ZIP_EXTENSION = ".hxw";

        /// <summary>
        /// Backing fields for the lazily created managers; each stays null until its property is
        /// read for the first time.
        /// </summary>
        private static AddonManager containers;
        private static AddonManager plugins;
        private static AddonManager templates;
        private static AddonManager symbols;

        /// <summary>
        /// Shared, mutable list returned by Items and GetData; Init clears and refills it, imports
        /// add or swap entries, and deletions remove them.
        /// </summary>
        private List<Addon> items = new List<Addon>();
        /// <summary>
        /// Set by Init and used by CheckAddon to choose which Addon subclass to build and which
        /// interface reader to run.
        /// </summary>
        private AddonType type;

        /// <summary>
        /// The folder fields stay empty until Init runs; prefix is set once by the constructor and
        /// is the root element name that every ReadVersion XPath starts from.
        /// </summary>
        private string basePath = string.Empty;
        private string dataPath = string.Empty;
        private string srcPath = string.Empty;
        private string prefix = string.Empty;

        /// <summary>
        /// Private constructur for lagacy plugin management
        /// </summary>
        /// <param name="prefix">XML Prefix</param>
        private AddonManager(string prefix)
        {
            this.prefix = prefix;
        }

        /// <summary>
        /// Created on first read with container as its root element name and returned unchanged
        /// afterwards; Init still has to be called on it.
        /// </summary>
        public static AddonManager Containers
        {
            get
            {
                if (containers == null)
                {
                    containers = new AddonManager("container");
                }
                return containers;
            }
        }

        /// <summary>
        /// Plugins manager; ImportContainer sends .hsp files to it.
        /// </summary>
        public static AddonManager PlugIns
        {
            get
            {
                if (plugins == null)
                {
                    plugins = new AddonManager("plugin");
                }
                return plugins;
            }
        }

        /// <summary>
        /// Templates manager; ImportContainer sends .hst files to it.
        /// </summary>
        public static AddonManager Templates
        {
            get
            {
                if (templates == null)
                {
                    templates = new AddonManager("template");
                }
                return templates;
            }
        }

        /// <summary>
        /// Symbols manager; ImportContainer and ImportContainedPackages send .hsm files to it.
        /// </summary>
        public static AddonManager Symbols
        {
            get
            {
                if (symbols == null)
                {
                    symbols = new AddonManager("qcm");
                }
                return symbols;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers see and can change the same entries this
        /// manager works on.
        /// </summary>
        public List<Addon> Items { get { return this.items; } }

        /// <summary>
        /// Lädt aus dem angegebenen Verzeichnis alle Addons in den Familienspeicher.
        /// </summary>
        /// <param name="path">Quelle der Addons</param>
        public void Init(string path, AddonType type)
        {
            // Type and paths are stored before anything else, so later imports and deletes on this
            // manager resolve against these folders even if loading fails.
            this.type = type;
            this.basePath = path;
            this.dataPath = Path.Combine(path, "data");
            this.srcPath = Path.Combine(path, "src");
            // Errors while creating the folders are logged but do not stop Init; the scan below
            // simply skips a data folder that still does not exist.
            try
            {
                if (!Directory.Exists(this.dataPath))
                {
                    Directory.CreateDirectory(dataPath);
                }
                if (!Directory.Exists(this.srcPath))
                {
                    Directory.CreateDirectory(srcPath);
                }
            }
            catch (Exception ex)
            {
                CLog.Error.Log("#error.plugins.init", ex);
            }
            // Clearing first means a repeated Init reloads from disk instead of appending
            // duplicates.
            items.Clear();
            // Alle Verzeichnisse durchsuchen
            if (Directory.Exists(dataPath))
            {
                string[] directories = Directory.GetDirectories(dataPath);
                for (int i = 0; i < directories.Length; i++)
                {
                    if (!directories[i].Equals(".") && !directories[i].Equals(".."))
                    {
                        string pluginPath = directories[i];
                        DirectoryInfo pluginPefix = new DirectoryInfo(pluginPath);
                        // Versionsinformation auslesen
                        Addon addon = null;
                        // A folder with version.xml is a classic package; import is false here, so
                        // startup does not run CheckAssembly on plugin assemblies.
                        string xmlFile = Path.Combine(pluginPath, "version.xml");
                        if (File.Exists(xmlFile))
                        {
                            addon = CheckAddon(xmlFile, false);
                        }
                        else
                        {
                            string[] files = Directory.GetFiles(pluginPath, $"*{WIDGET_EXTENSION}", SearchOption.TopDirectoryOnly);
                            // Without version.xml, the folder counts as a widget only when exactly
                            // one top-level JSON file exists; with zero or two JSON files, addon
                            // stays null and the folder is reported as not a plugin.
                            if (files != null && files.Length == 1)
                            {
                                try
                                {
                                    // Widgettemplate vorhanden
                                    addon = CreateWidget(files[0]);

                                    // Registers the widget's own translations under its
                                    // identifier; if CreateWidget returned null, this dereference
                                    // throws, the catch logs it, and the folder is reported below.
                                    CTranslate.Lng.Add(addon.Package.I18n, addon.Package.Identifier);
                                }
                                catch (Exception ex)
                                {
                                    CLog.Error.Log(ex.Message);
                                }
                            }
                        }
                        // Folders that yield no addon are logged by folder name and left out of
                        // the list, so one bad folder does not stop the scan.
                        if (addon == null)
                        {
                            String msg = String.Format(CTranslate.Lng.Translate("#error.plugins.noplugin"), pluginPefix.Name);
                            CLog.Error.Log(msg);
                        }
                        else
                        {
                            items.Add(addon);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same live list as Items.
        /// </summary>
        public List<Addon> GetData()
        {
            return this.items;
        }

        /// <summary>
        /// Prüft die Existens einer bestimmten Versionsdatei und überprüft diese dann,
        /// dann wenn sie uneeindeutig oder fehlerhaft ist, dann wird null zurückgegeben.
        /// </summary>
        /// <param name="file">Versionsdatei</param>
        /// <param name="import">Assembly des Plugins prüfen</param>
        private Addon CheckAddon(String file, bool import = true)
        {
            // A missing file returns null without logging anything.
            if (File.Exists(file))
            {
                Addon addon = null;
                // Erzeuge ein neues Plugin-Objekt zur angegeben Datei
                try
                {
                    // CreateAddon returns null for any type other than PlugIn, Symbols or
                    // Template; the next assignment then throws, the general catch logs it, and
                    // the method returns null.
                    addon = CreateAddon(type);
                    addon.BasePath = basePath;
                    // FilePath is the folder holding version.xml, and the language and interface
                    // files are looked up next to it.
                    addon.FilePath = Path.GetDirectoryName(file);

                    // Versionsdatei einlesen
                    this.ReadVersion(addon, file);

                    // The addon's language file is opened before translating, because LngKey (set
                    // by ReadVersion to the raw name text) is resolved through it; Name then holds
                    // the translated text.
                    CTranslate.Lng.Open(Path.Combine(addon.FilePath, "config_lang.xml"));
                    addon.Name = CTranslate.Lng.Translate(addon.LngKey);

                    String InterfacePath = Path.Combine(addon.FilePath, "interface.xml");
                    // Symbols packages read no interface file, so only plugins and templates read
                    // interface.xml here; a failed cast skips the reading without an error.
                    switch (type)
                    {
                        case AddonType.PlugIn:
                            PluginPackage package = addon as PluginPackage;
                            if (package != null)
                            {
                                ReadPluginInterface(package, InterfacePath);
                                // Assemblies are checked only during import; a wrong processor
                                // architecture surfaces as the BadImageFormatException caught
                                // below.
                                if (import) package.CheckAssembly();
                            }
                            break;
                        case AddonType.Template:
                            CDeviceTemplate template = addon as CDeviceTemplate;
                            if (template != null)
                            {
                                ReadTemplateInterface(template, InterfacePath);
                            }
                            break;
                    }

                    return addon;
                }
                catch (BadImageFormatException e)
                {
                    // Das gewünschte Assembly kann nicht importiert werden. Möglicherweise besitzt das
                    // Plugin einen falschen Prozessor (ARCHITEKTUR) Tpyp.
                    CLog.Error.Log(PrepareErrorMessage(addon, e));
                }
                catch (DirectoryNotFoundException n)
                {
                    // Eine Ordner, eine DLl oder ähnliches kann nicht gefunden werden
                    CLog.Error.Log(PrepareErrorMessage(addon, n));
                }
                catch (Exception ex)
                {
                    // Any other failure, such as an invalid package ID or a missing header element
                    // in ReadVersion, is logged and ends in null.
                    CLog.Error.Log("#error.plugins.init", ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Liefert eine neues AddIn Objekt des angeforderten Typs zurück.
        /// </summary>
        /// <param name="type">Gewünschter Typ des Datenpakets</param>
        /// <returns>Leeres AddIn Objekt</returns>
        private static Addon CreateAddon(AddonType type)
        {
            // Maps PlugIn to PluginPackage, Symbols to SymbolsPackage and Template to
            // CDeviceTemplate; any other value gives null.
            return type == AddonType.PlugIn ? new PluginPackage()
                 : type == AddonType.Symbols ? new SymbolsPackage()
                 : type == AddonType.Template ? new CDeviceTemplate()
                 : null;
        }

        /// <summary>
        /// Liest die Allgemeinen Parameter des Addons aus der Versionsdatei aus.
        /// </summary>
        private void ReadVersion(Addon addon, String file)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver set, external entities and DTDs referenced by the file are not
            // fetched while loading.
            xmldoc.XmlResolver = null;
            xmldoc.Load(file);
            // Read package ID
            XmlNode node = xmldoc.SelectSingleNode($"{prefix}/header/id");
            // A missing, empty or non-matching ID aborts reading with an ArgumentException, which
            // CheckAddon catches before returning null.
            if (node == null || string.IsNullOrEmpty(node.InnerText) || !Addon.PackageIDRegex.IsMatch(node.InnerText))
                throw new ArgumentException($"Invalid package ID [{node?.InnerText}]!", "id");
            addon.InternalID = node.InnerText;
            // Read version information
            node = xmldoc.SelectSingleNode($"{prefix}/header/version");
            // Version and name are required: if either element is missing, node is null and the
            // property access throws, which CheckAddon logs.
            addon.VersionInfo = node.InnerText;
            // Read package name
            node = xmldoc.SelectSingleNode($"{prefix}/header/name");
            addon.Name = node.InnerText;
            // Name and LngKey both receive the raw text; CheckAddon later replaces Name with the
            // translation of LngKey.
            addon.LngKey = node.InnerText;
            // Read package manufacturer
            node = xmldoc.SelectSingleNode($"{prefix}/header/manufacturer");
            // Manufacturer and contact are optional and keep their previous values when the
            // element is absent.
            if (node != null) addon.Manufacturer = node.InnerText;
            // Read package contact info (Website, mail address, ...)
            node = xmldoc.SelectSingleNode($"{prefix}/header/contact");
            if (node != null) addon.Contact = node.InnerText;
            // Read flag to support GIPC
            node = xmldoc.SelectSingleNode($"{prefix}/header/support_gipc");
            if (node != null)
            {
                bool support_gipc = false;
                // Only text that bool.TryParse accepts, such as true or False, changes the flag;
                // any other text leaves the addon's current value.
                if (bool.TryParse(node.InnerText, out support_gipc))
                    addon.SupportGIPC = support_gipc;
            }
            // Read flag to support NCP
            node = xmldoc.SelectSingleNode($"{prefix}/header/support_ncp");
            if (node != null)
            {
                bool support_ncp = false;
                if (bool.TryParse(node.InnerText, out support_ncp))
                    addon.SupportNCP = support_ncp;
            }
            // Read extended version parameters
            addon.ReadVersionSupplement(prefix, xmldoc);
        }

        /// <summary>
        /// Liest die Schnittstellenbeschreibung einer Vorlage ein.
        /// </summary>
        /// <param name="template">Vorlage</param>
        /// <param name="file">Schnittstellendatei</param>
        private void ReadTemplateInterface(CDeviceTemplate template, String file)
        {
            // TplName receives Name as already translated by CheckAddon, before the interface file
            // is read.
            template.TplName = template.Name;
            XmlReader reader = XmlReader.Create(file);
            try
            {
                // Only start elements are handled; continue inside the switch resumes the while
                // loop, so unrecognised elements simply fall through to the next Read.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "query":
                                // query elements are recognised, but nothing is read from them.
                                continue;
                            case "template":
                                // Load template basic config
                                string has_timer = reader.GetAttribute("has_timer");
                                bool check = false;
                                // A missing or unparsable has_timer attribute leaves check false,
                                // so the template gets no timer.
                                bool.TryParse(has_timer, out check);
                                template.HasTimer = check;
                                template.FunctionKey = reader.GetAttribute("function_key");
                                template.FolderKey = reader.GetAttribute("folder");
                                // Only a non-empty folder key is resolved to a device folder path;
                                // otherwise FolderPath is not set here.
                                if (template.FolderKey != null && template.FolderKey.Length > 0)
                                {
                                    template.FolderPath = CPlugInFolder.Devices.GetPath(template.FolderKey);
                                }
                                template.DefaultSymbol = reader.GetAttribute("symbol");
                                // A missing symbol attribute falls back to the current value of
                                // the static DefaultSymbol.
                                if (template.DefaultSymbol == null)
                                {
                                    template.DefaultSymbol = DefaultSymbol;
                                }
                                continue;
                            case "slot":
                                // Load template slot configuration
                                CTemplateSlot slot = new CTemplateSlot();
                                slot.ID = reader.GetAttribute("id");
                                // The loop stops at the first character outside CorrectSlotChars,
                                // so a bad ID is logged once per slot, and the slot is still added
                                // below.
                                for (int i = 0; i < slot.ID.Length; i++)
                                {
                                    if (!CorrectSlotChars.Contains(slot.ID[i].ToString()))
                                    {
                                        CLog.Error.Log(String.Format(CTranslate.Lng.Translate("#error.plugins.wrongslotid"), template.Name));
                                        break;
                                    }
                                }

                                String text = reader.GetAttribute("text");
                                if (text != null)
                                {
                                    slot.Text = CTranslate.Lng.Translate(text);
                                }
                                String help = reader.GetAttribute("help");
                                if (help != null)
                                {
                                    slot.ShortHelp = CTranslate.Lng.Translate(help);
                                }

                                slot.SlotType = reader.GetAttribute("type");
                                bool required;
                                // required defaults to true when the attribute is missing or not a
                                // bool, while only_with_timer defaults to false.
                                if (!bool.TryParse(reader.GetAttribute("required"), out required))
                                {
                                    required = true;
                                }
                                slot.Required = required;
                                bool onlyWithTimer;
                                if (!bool.TryParse(reader.GetAttribute("only_with_timer"), out onlyWithTimer))
                                {
                                    onlyWithTimer = false;
                                }
                                slot.OnlyVisibleIfHasTimer = onlyWithTimer;
                                string usedSubs = reader.GetAttribute("used_on_subtemplate");
                                // Semicolon-separated indexes: for example, 0;2;x gives the list
                                // [0, 2], because parts that are not integers are dropped; without
                                // the attribute, UsedSubTemplates is not assigned here.
                                if (!String.IsNullOrEmpty(usedSubs))
                                {
                                    string[] subs = usedSubs.Split(';');
                                    int sub = 0;
                                    slot.UsedSubTemplates = new List<int>();
                                    foreach (String s in subs)
                                    {
                                        if (Int32.TryParse(s, out sub))
                                        {
                                            slot.UsedSubTemplates.Add(sub);
                                        }
                                    }
                                }

                                template.Slots.Add(slot);
                                continue;
                            case "iconset":
                                // The icon set data is read from the same reader and keyed by the
                                // template's ID.
                                CIconSet._item.loadData(template.InternalID, reader);
                                continue;
                            case "parameter":
                                // Load template parameters
                                CTemplateParameter parameter = new CTemplateParameter(template.InternalID, reader);
                                // The parameter has already read its own attributes from the
                                // reader; its ID is checked like a slot ID, and a failure only
                                // produces one log entry.
                                for (int i = 0; i < parameter.ID.Length; i++)
                                {
                                    if (!CorrectSlotChars.Contains(parameter.ID[i].ToString()))
                                    {
                                        CLog.Error.Log(String.Format(CTranslate.Lng.Translate("#error.plugins.wrongparamid"), template.Name));
                                        break;
                                    }
                                }
                                String texta = reader.GetAttribute("text");
                                if (texta != null)
                                {
                                    parameter.Text = CTranslate.Lng.Translate(texta);
                                }
                                String helpa = reader.GetAttribute("help");
                                if (helpa != null)
                                {
                                    parameter.ShortHelp = CTranslate.Lng.Translate(helpa);
                                }
                                template.Parameters.Add(parameter);
                                continue;
                            case "timer":
                                // Timer-Extension: Read tracking attribute from the <timer> tag
                                string ta = reader.GetAttribute("tracking");
                                // Upper-casing makes the match case-insensitive, so all or All
                                // gives TrackingType.all; a missing or any other value gives none.
                                ta = ta?.ToUpper();
                                switch (ta)
                                {
                                    case "ALL":
                                        template.TrackingType = TrackingType.all;
                                        break;
                                    case "LAST":
                                        template.TrackingType = TrackingType.last;
                                        break;
                                    default:
                                        template.TrackingType = TrackingType.none;
                                        break;
                                }
                                continue;
                            case "subtemplate":
                                String tStext = reader.GetAttribute("text");
                                if (tStext != null)
                                {
                                    // Subtemplate elements without a text attribute are skipped,
                                    // so the list holds only translated names in document order.
                                    template.SubTemplates.Add(CTranslate.Lng.Translate(tStext));
                                }
                                continue;
                            case "channel":
                                TemplateChannel channel = new TemplateChannel(reader);
                                template.Channels.Add(channel);
                                continue;
                            case "functions":
                                template.Functions.Add(new FunctionType(reader));
                                continue;
                        }
                    }
                }
            }
            finally
            {
                // Closing in finally releases the interface file even when an element handler
                // throws.
                reader.Close();
            }
        }

        private void ReadPluginInterface(PluginPackage plugin, String file)
        {
            // The plugin parses its own interface file, and the reader is disposed when parsing
            // ends or throws.
            using (XmlReader reader = XmlReader.Create(file)) {
                plugin.ReadInterface(reader);
            }
        }

        /// <summary>
        /// Generiert die Fehlerausgabe für ungültige Plugins beim Laden.
        /// </summary>
        /// <param name="addon">Fehlerhaftes Addon</param>
        /// <returns>Fehlertext</returns>
        private static String PrepareErrorMessage(Addon addon, Exception e)
        {
            // Produces the text message [id] name; callers pass the addon that was being built
            // when the exception occurred.
            return $"{e.Message} [{addon.InternalID}] {addon.Name}";
        }

        /// <summary>
        /// Importiert alle Addons aus den angegebenen Container.
        /// </summary>
        /// <param name="package">Vollständger Pfad zur Containerdatei</param>
        public IDictionary<Addon, bool[]> ImportContainer(String package)
        {
            // Results are keyed by addon, and Dictionary.Add throws if an equal key is added
            // twice.
            IDictionary<Addon, bool[]> items = new Dictionary<Addon, bool[]>();
            Addon addon = null;
            bool[] result = null;
            // Paket entpacken und verarbeiten...
            string tempPath = GetExtractionPath();
            FastZip fz = new FastZip();
            fz.RestoreDateTimeOnExtract = true;
            fz.ExtractZip(package, tempPath, String.Empty);
            // Only top-level files of the extracted container are examined; the text after the
            // last dot picks the manager (.hsm to symbols, .hsp to plugins, .hst to templates),
            // and any other extension is ignored.
            foreach (String file in Directory.GetFiles(tempPath, "*.hs?"))
            {
                switch (file.Substring(file.LastIndexOf('.')))
                {
                    case ".hsm":
                        // Null results, such as a package without version.xml, are left out.
                        addon = symbols.ImportPackage(file, out result);
                        if (addon != null) items.Add(addon, result);
                        break;
                    case ".hsp":
                        addon = plugins.ImportPackage(file, out result);
                        if (addon != null) items.Add(addon, result);
                        break;
                    case ".hst":
                        // A template package can bring several addons (its contained symbol
                        // packages plus itself), so every returned entry is merged.
                        foreach (KeyValuePair<Addon, bool[]> add in templates.ImportTemplate(file, out result))
                        {
                            items.Add(add);
                        }
                        break;
                }
            }

            // The temp folder is removed only after every extracted file has been processed.
            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }
            return items;
        }

        /// <summary>
        /// Importiert eine Template Dateipaket in die Projekte.
        /// </summary>
        /// <param name="package">Pfad des Paketes</param>
        /// <returns>State Array, Index 0: Plugin vorher vorhanden? Index 1: Plugin nach Prüfung ersetzt? Index 2: Version unbekannt?</returns>
        public Addon ImportPackage(String package, out bool[] state)
        {
            Addon addon = null;
            // These three flags become the state array [found, replace, unknown]: found means an
            // addon with the same ID was already listed, replace means the user accepted the other
            // version, and unknown means no addon could be read.
            bool found = false, replace = false, unknown = false;

            bool matches = false;
            // The assignment inside the condition keeps the latest comparison; a path containing
            // any whitelist entry stops the loop with matches true, and the package is then
            // returned as a proxy with unknown set instead of being imported.
            foreach (String ignore in Addon.WhiteList)
            {
                if (matches = package.Contains(ignore))
                {
                    break;
                }
            }

            if (File.Exists(package) && !matches)
            {
                FastZip fz = new FastZip();
                fz.RestoreDateTimeOnExtract = true;
                // Widget archives carry a JSON template instead of version.xml and are installed
                // by copying that file.
                if (Path.GetExtension(package).Equals($"{WIDGET_ZIP_EXTENSION}"))
                {
                    // Create temporary directory
                    string tempPath = GetExtractionPath();
                    fz.ExtractZip(package, tempPath, String.Empty);

                    // Versionsdatei suchen
                    String widget = Directory.GetFiles(tempPath, $"*{WIDGET_EXTENSION}", SearchOption.TopDirectoryOnly)?.FirstOrDefault();
                    // Without a JSON file, or when CreateWidget fails, the temp folder is removed
                    // and a proxy for the package path is returned with unknown true.
                    if (string.IsNullOrWhiteSpace(widget))
                    {
                        Directory.Delete(tempPath, true);
                        unknown = true;
                        state = new bool[] { found, replace, unknown };
                        return new AddonProxy(package);
                    }
                    addon = CreateWidget(widget);
                    if (addon == null)
                    {
                        // Plugin im Temp Folder lässt sich nicht anlegen
                        Directory.Delete(tempPath, true);
                        unknown = true;
                        state = new bool[] { found, replace, unknown };
                        return new AddonProxy(package);
                    }
                    // Überprüfen, ob es ein Update gibt und dieses importieren, die alte Version löschen.
                    UpdatePluginDialog(addon, out found, out replace);
                    if (!found || replace)
                    {
                        // Create backup
                        FileInfo fileInfo = new FileInfo(package);
                        // The original archive is kept in src as a backup; an existing backup is
                        // overwritten only when it can be opened exclusively, otherwise the copy
                        // is skipped and installation continues.
                        string backupFile = Path.Combine(srcPath, fileInfo.Name);
                        if (!File.Exists(backupFile) || !IsFileLocked(new FileInfo(backupFile)))
                        {
                            File.Copy(package, backupFile, true);
                        }
                        // The template is always stored as widget.json in the addon's folder,
                        // which CreateWidget has already confirmed lies inside the data folder.
                        String dest = Path.Combine(addon.FilePath, WIDGET_PACKAGE_NAME + WIDGET_EXTENSION);
                        // Update-Daten kopieren
                        Directory.CreateDirectory(addon.FilePath);
                        File.Copy(widget, dest, true);
                        Directory.Delete(tempPath, true);
                        // A new widget is appended to the list, while a replacement is already in
                        // it.
                        if (!replace)
                        {
                            items.Add(addon);
                        }
                        LogImport(addon);
                    }
                    // Covers the case where nothing was installed, since the install path has
                    // already deleted the folder itself.
                    if (Directory.Exists(tempPath))
                    {
                        Directory.Delete(tempPath, true);
                    }
                }
                else
                {
                    String tempPath = GetExtractionPath();
                    fz.ExtractZip(package, tempPath, String.Empty);
                    // Versionsdatei suchen
                    String version = Path.Combine(tempPath, "version.xml");
                    // A classic package needs version.xml at the archive root; without it the temp
                    // folder is removed and null is returned with all state flags false.
                    if (File.Exists(version))
                    {
                        try
                        {
                            // The addon is built from the temp folder with import set, so plugin
                            // assemblies are checked before anything is installed.
                            addon = CheckAddon(version, true);
                            if (addon != null)
                            {
                                // Überprüfen, ob es ein Update gibt und dieses importieren, die alte Version löschen.
                                Addon previous = items.Find(x => addon.InternalID.Equals(x.InternalID));
                                UpdatePluginDialog(addon, out found, out replace);
                                // Install runs only for a new addon or an accepted replacement; if
                                // it returns false, control falls through to the restore branch.
                                if ((!found || replace) && addon.Install(package, tempPath, dataPath, srcPath))
                                {
                                    if (!replace)
                                    {
                                        items.Add(addon);
                                    }
                                    LogImport(addon);
                                }
                                else if (replace)
                                {
                                    // For a replacement whose install failed, UpdatePluginDialog
                                    // has already put the new addon in the list, so its slot gets
                                    // the previous addon back.
                                    items[items.IndexOf(addon)] = previous;
                                }
                            }
                            else
                            {
                                // Plugin im Temp Folder lässt sich nicht anlegen
                                addon = new AddonProxy(package);
                                // CheckAddon could not build an addon from version.xml, so the
                                // package is reported as a proxy with unknown set.
                                unknown = true;
                            }
                        }
                        finally
                        {
                            // Removes the temp folder whether or not checking or installation
                            // threw.
                            if (Directory.Exists(tempPath))
                            {
                                Directory.Delete(tempPath, true);
                            }
                        }
                    }
                    else
                    {
                        Directory.Delete(tempPath, true);
                    }
                }
            }
            else
            {
                // Reached for a missing file or a whitelisted path.
                addon = new AddonProxy(package);
                unknown = true;
            }
            state = new bool[] { found, replace, unknown };
            return addon;
        }

        /// <summary>
        /// Überprüft, ob einen Datei gelockt ist
        /// </summary>
        /// <param name="file">Dateiinformationen</param>
        /// <returns>true wenn gelockt, false wenn nicht</returns>
        private bool IsFileLocked(FileInfo file)
        {
            try
            {
                // Opening with FileShare.None fails with an IOException while any other handle is
                // open; a missing file also raises an IOException subtype, so it counts as locked
                // too.
                using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Erstellt ein Widget und gibt es zurück.
        /// </summary>
        /// <param name="package">Pfad zur json des Widgets</param>
        /// <returns>Widget Addon</returns>
        private Addon CreateWidget(String package)
        {
            WidgetPackage wPackage;
            try
            {
                // Deserialisation errors are shown to the user and logged, and null is returned.
                wPackage = Newtonsoft.Json.JsonConvert.DeserializeObject< WidgetPackage>(File.ReadAllText(package),  new WidgetConverter());
            }
            catch (Exception e)
            {
                MessageBox.Show(CTranslate.Lng.Translate("#error.plugins.error.plugin.config"));
                CLog.Error.Log($"Fehler beim Einlesen des Widgetpackages: {package} Fehler: {e.Message}");
                return null;
            }
            // The identifier from the JSON becomes a folder name under data.
            string filePath = Path.Combine(dataPath, wPackage.Identifier);
            // Rejects identifiers that resolve outside the data folder, such as .. or ..\other;
            // such widgets are logged and give null.
            if (!IsInsideDataPath(filePath))
            {
                CLog.Error.Log($"Ungültiger Bezeichner im Widgetpackage: {package} [{wPackage.Identifier}]");
                return null;
            }
            // Widgets are represented as PluginPackage objects carrying the deserialised package,
            // and the preview entry becomes the icon.
            return new PluginPackage
            {
                BasePath = basePath,
                Contact = wPackage.Website,
                InternalID = wPackage.Identifier,
                Icon = wPackage.Hs_Preview,
                Manufacturer = wPackage.Manufacturer,
                Name = wPackage.DisplayName,
                VersionInfo = wPackage.Version,
                FilePath = filePath,
                Package = wPackage
            };
        }

        /// <summary>
        /// Prüft, ob ein Pfad unterhalb des Datenverzeichnisses liegt.
        /// </summary>
        /// <param name="path">Zu prüfender Pfad</param>
        /// <returns>true wenn der Pfad im Datenverzeichnis liegt</returns>
        private bool IsInsideDataPath(String path)
        {
            // The root gets exactly one trailing separator, so a sibling folder does not pass the
            // prefix test: with data at C:\app\data, the root is C:\app\data\, so C:\app\data\w1
            // passes while C:\app\data2\w1 and C:\app\w1 fail.
            string root = Path.GetFullPath(dataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            // The comparison ignores case, and the length check rejects the root folder itself,
            // such as a path that resolves to C:\app\data\.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }

        /// <summary>
        /// Sucht in der aktuellen Liste der Plugins nach ihm und updatet diesen ggf.
        /// </summary>
        /// <param name="addon">Zu importierendes Addon</param>
        /// <param name="found">Plugin ist bereits vorhanden (unabhängig von der Version)</param>
        /// <param name="replace">Plugin muss ersetzt werden</param>
        private void UpdatePluginDialog(Addon addon, out bool found, out bool replace)
        {
            found = false; replace = false;
            // Matching is by InternalID only, regardless of version.
            int index = items.FindIndex(x => addon.InternalID.Equals(x.InternalID));
            if (index >= 0)
            {
                Addon _addon = items[index];
                found = true;
                // Any version difference, newer or older, triggers the question; the dialog shows
                // the name, the listed version and the incoming version.
                if (addon.CompareVersionTo(_addon) != 0)
                {
                    if (MessageBox.Show(String.Format(CTranslate.Lng.Translate("#msg.tpl.exists"), addon.Name, _addon.VersionInfo, addon.VersionInfo),
                        CTranslate.Lng.Translate("#msg.msg"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        replace = true;
                        // Accepting swaps the list entry right away, before the caller installs
                        // anything.
                        items[index] = addon;
                    }
                }
                else
                {
                    // An identical version is only logged; found stays true and replace false, so
                    // the caller skips installation.
                    LogIgnoreImport(addon);
                }
            }
        }

        /// <summary>
        /// Importiert ein Vorlagenpaket in eine vorhandene Family,
        /// falls noch keine besteht wird die Family angelegt.
        /// </summary>
        /// <param name="package">Pakedatei</param>
        /// <returns>State Array, Index 0: Plugin vorher vorhanden? Index 1: Plugin nach Prüfung ersetzt? Index 2: Version unbekannt?</returns>
        public IDictionary<Addon, bool[]> ImportTemplate(String package, out bool[] state)
        {
            // Importiere zuerst ggf. vorhandene Plugins.
            var items = ImportContainedPackages(package, ".hsm");

            // Contained .hsm packages are imported first through the Symbols manager, then the
            // package itself through this manager; state reports only the package's own outcome.
            Addon addon = ImportPackage(package, out state);
            if (addon != null) items.Add(addon, state);


            return items;
        }

        /// <summary>
        /// Import all packages with the passed type.
        /// </summary>
        /// <param name="package">Package file</param>
        /// <param name="type">Type to import</param>
        private IDictionary<Addon, bool[]> ImportContainedPackages(String package, String type)
        {
            Dictionary<Addon, bool[]> items = new Dictionary<Addon, bool[]>();
            if (File.Exists(package))
            {
                string tempPath = GetExtractionPath();
                FastZip fz = new FastZip();
                fz.RestoreDateTimeOnExtract = true;
                // The archive is read entry by entry to find names ending with the requested
                // extension, such as .hsm.
                using (ZipInputStream zip = new ZipInputStream(File.OpenRead(package)))
                {
                    ZipEntry entry = null;
                    bool[] state = null;
                    while ((entry = zip.GetNextEntry()) != null)
                    {
                        if (entry.Name.EndsWith(type))
                        {
                            try
                            {
                                // Each match is extracted into the shared temp folder by passing
                                // its name as FastZip's file filter, and extraction errors are
                                // only written to the console.
                                fz.ExtractZip(package, tempPath, entry.Name);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e);
                            }

                            // Always imported through the Symbols manager whatever the type
                            // argument is; if extraction failed, ImportPackage finds no file and
                            // returns a proxy with unknown set.
                            Addon addon = Symbols.ImportPackage(Path.Combine(tempPath, entry.Name), out state);
                            if (addon != null) items.Add(addon, state);
                        }
                    }
                }
                // Removed once all entries have been handled.
                Directory.Delete(tempPath, true);
            }
            return items;
        }

        /// <summary>
        /// Gibt einen Pfad für das tmeporäre extrahieren zurück. quadconfig innerhalb von temp.
        /// </summary>
        private static String GetExtractionPath()
        {
            // Combines the system temp folder, quadconfig and a name from Path.GetRandomFileName;
            // a leftover folder with that name is deleted, so the caller always starts with an
            // empty folder.
            string tempPath = Path.Combine(Path.Combine(Path.GetTempPath(), TempBasePath), Path.GetRandomFileName());
            if (Directory.Exists(tempPath))
            {
                Directory.Delete(tempPath, true);
            }
            if (!Directory.Exists(tempPath))
            {
                // CreateDirectory also creates the quadconfig folder when it does not exist yet.
                Directory.CreateDirectory(tempPath);
            }
            return tempPath;
        }

        /// <summary>
        /// Schreibt das Logfile bei einem erfogreichen Import.
        /// </summary>
        /// <param name="addon">Importiertes Package</param>
        private static void LogImport(Addon addon)
        {
            // Written to the log file, with the addon type as localized text plus its ID, name and
            // version.
            String msg = $"{CTranslate.Lng.Translate("#addon.import")} [{addon.AddonType.AsString<Localization>()}: {addon.InternalID}] \"{addon.Name}\" ({addon.VersionInfo})";
            CLog.Msg.LogFile(msg);
        }

        /// <summary>
        /// Goes to the message log, not the log file, through a translated format that takes type
        /// with ID, name and version as its three arguments.
        /// </summary>
        private static void LogIgnoreImport(Addon addon)
        {
            String msg = String.Format(CTranslate.Lng.Translate("#error.plugins.ignoreImport"),
                addon.AddonType.AsString<Localization>() + ": " + addon.InternalID, addon.Name, addon.VersionInfo);
            CLog.Msg.Log(msg);
        }

        /// <summary>
        /// Löscht ein Plugin.
        /// </summary>
        /// <param name="addon">Plugin im Bezugscontainer</param>
        public bool Delete(Addon addon)
        {
            bool success = false;

            // FilePath is reset from the ID before deleting, so the folder removed is always
            // data\ID, wherever the addon was loaded from.
            addon.FilePath = Path.Combine(dataPath, addon.InternalID);

            // Each branch asks for confirmation first; a cancelled dialog, or an addon of any
            // other kind, returns false.
            if (addon is CDeviceTemplate)
            {
                CDeviceTemplate template = addon as CDeviceTemplate;
                if (ShowDeletionConfirmationDialog(template))
                {
                    success = DeleteTemplate(template);
                }
            }
            else if (addon is PluginPackage)
            {
                PluginPackage plugin = addon as PluginPackage;
                if (ShowDeletionConfirmationDialog(plugin))
                {
                    success = DeletePlugin(plugin);
                }
            }
            else if (addon is SymbolsPackage && Addon.PackageIDRegex.IsMatch(addon.InternalID) && !Addon.WhiteList.Contains(addon.InternalID))
            {
                SymbolsPackage package = addon as SymbolsPackage;
                if (ShowDeletionConfirmationDialog(package))
                {
                    success = DeleteImages(package);
                }
            }

            return success;
        }

        /// <summary>
        /// Zeigt eine Confirmation Dialog für das zu löschende Addon
        /// </summary>
        /// <param name="addon">Addon das gelöscht werden soll</param>
        /// <returns>Wunsich vom Anwender</returns>
        private Boolean ShowDeletionConfirmationDialog(Addon addon)
        {
            // The message names the manager's type rather than the addon's, along with the ID, the
            // name and the src folder.
            String msg = String.Format(CTranslate.Lng.Translate("#msg.plugin.removal"), this.type.AsString<Localization>(), addon.InternalID, addon.Name, srcPath);
            return MessageBox.Show(msg, CTranslate.Lng.Translate("#msg.msg"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK;
        }

        /// <summary>
        /// Löscht eine Vorlage aus der Liste und Entfernt die dazugehörigen Konfigurationsdateien.
        /// </summary>
        private Boolean DeleteTemplate(CDeviceTemplate template)
        {
            try
            {
                // Deletes the folder, then the conversions file, then the list entry; an
                // IOException at any step returns false, leaving earlier deletions done and later
                // ones not, and other exception types are not caught here.
                Directory.Delete(template.FilePath, true);
                File.Delete(template.GetConversionsFile());
                items.Remove(template);
            }
            catch (IOException e)
            {
                CLog.Error.Log(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Löscht ein Plugin aus der Liste und entfernt die dazugehörigen Programmteile.
        /// </summary>
        private Boolean DeletePlugin(PluginPackage plugin)
        {
            bool success = true;
            try
            {
                // Removing the files is left to the plugin; only an IOException is treated as a
                // file in use and shown to the user.
                plugin.Remove();
            }
            catch (IOException e)
            {
                success = false;
                MessageBox.Show(CTranslate.Lng.Translate("#error.plugins.fileinuse"));
                // Den internationalen Log haben wir noch nicht, das passiert nur wenn l:s vorhanden sind.
                CLog.Error.Log(e);
            }
            finally
            {
                // Runs only after a successful Remove, and the result then also requires that the
                // plugin was found in the list.
                if (success) success = items.Remove(plugin);
            }

            return success;
        }

        /// <summary>
        /// Löscht ein Bilderpakt aus der Liste und entfernt die dazugehörigen Bilddateien.
        /// </summary>
        private Boolean DeleteImages(SymbolsPackage package)
        {
            // Follows the same flow as DeletePlugin, but without a dialog on failure.
            bool success = true;
            try
            {
                package.Remove();
            }
            catch(IOException e)
            {
                success = false;
                // Den internationalen Log haben wir noch nicht, das passiert nur wenn l:s vorhanden sind.
                CLog.Error.Log(e);
            }
            finally
            {
                // After a successful Remove, the result also requires that the package was found
                // in the list.
                if (success) success = items.Remove(package);
            }

            return success;
        }
    }
}
