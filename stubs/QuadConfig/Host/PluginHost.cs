// Stand-in for the configurator host, plug-in part: loads a config plug-in (IPlugin) into a project, lets the user's
// steps work on its list and grid, and runs what the configurator does on saving and transfer: validate, save the
// plug-in's data to quadconfig/plugins/<class>_<instance>.xml, list its links in quadconfig/plugins/links.xml
// (both read by Velvalin and the bundle plug-in), and print the widget project and the texts to translate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using de.cyteza.config_framework;
using de.cyteza.config_lib;
using de.cyteza.config_net;
using de.cyteza.config_net.data;

namespace QuadConfig.Host
{
    public static class PluginHost
    {
        public const string Usage = "usage: config.exe /plugin <plugin.dll> <project.hs3> <instance id> <lang> [step ...]\n"
            + "steps: add | child:<n> | node | delete:<n> | up:<n> | down:<n> | <Property>[#<n>]=<value> | drop:<field id>=<object id>\n"
            + "       | list:<object id> | removed:<object id> | call:<Property>";

        /// <summary>Runs the plug-in's cycle; 0 when it is valid, 2 when its validation fails, 3 when a call failed, 1 on wrong arguments.</summary>
        public static int Run(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }
            string dll = Path.GetFullPath(args[1]);
            string instance = args[3];
            CHsProject project = Open(args[2], args[4], dll);
            IPlugin plugin = Create<IPlugin>(dll);
            if (plugin == null)
            {
                return 1;
            }
            string pluginClass = ClassOf(project, instance) ?? new DirectoryInfo(Path.GetDirectoryName(dll)).Name;
            string dataFile = Path.Combine(project.ProjectPath, "quadconfig", "plugins", pluginClass + "_" + instance + ".xml");
            Console.WriteLine("plug-in " + plugin.GetType().FullName + ", instance " + pluginClass + "_" + instance);

            string interfaceFile = Path.Combine(Path.GetDirectoryName(dll), "interface.xml");
            using (XmlReader config = File.Exists(interfaceFile) ? XmlReader.Create(interfaceFile) : XmlReader.Create(new StringReader("<interface/>")))
            {
                plugin.Init(args[4], config, new CPluginImageManager(Path.GetDirectoryName(dll)));
            }
            IProjectHS3 files = plugin as IProjectHS3;
            if (files != null)
            {
                Guard("project files", () =>
                {
                    files.SetHS3File(project.Hs3File);
                    files.SetProjectFile(project.ProjectFile);
                    files.SetConfigurationFile(dataFile);
                    files.SetInstanceID(instance);
                });
            }
            Guard("LoadFromArray", () => plugin.LoadFromArray(File.Exists(dataFile) ? File.ReadAllBytes(dataFile) : null));

            CGridFields grid = new CGridFields();
            plugin.OnSelectNode(grid);
            PrintChilds(plugin);
            foreach (string step in args.Skip(5))
            {
                Console.WriteLine("> " + step);
                Guard(step, () => grid = Step(plugin, project, grid, step));
            }

            Print(grid);
            PrintChilds(plugin);
            List<CPluginErrorItem> errors = new List<CPluginErrorItem>();
            bool valid = false;
            Guard("Validate", () => valid = plugin.Validate(ref errors));
            Console.WriteLine(valid ? "valid" : "not valid");
            foreach (CPluginErrorItem error in errors)
            {
                Console.WriteLine("  " + error);
            }

            byte[] data = null;
            Guard("SaveToArray", () => plugin.SaveToArray(out data));
            if (data != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dataFile));
                File.WriteAllBytes(dataFile, data);
                Console.WriteLine("saved " + dataFile);
            }

            List<CPluginLink> links = new List<CPluginLink>();
            Guard("GetLinks", () => plugin.GetLinks(ref links));
            WriteLinks(project, instance, links);

            IWidgetProject widget = plugin as IWidgetProject;
            if (valid && widget != null)
            {
                byte[] widgetData;
                widget.Write(out widgetData);
                Console.WriteLine("widget project:");
                Console.WriteLine(widgetData == null ? "(none)" : new StreamReader(new MemoryStream(widgetData)).ReadToEnd());
            }
            ILocalizablePlugin localizable = plugin as ILocalizablePlugin;
            if (localizable != null)
            {
                string[,] keys = localizable.L10NKeys;
                Console.WriteLine("texts:");
                for (int i = 0; i < keys.GetLength(0); i++)
                {
                    Console.WriteLine("  " + keys[i, 0] + " = " + keys[i, 1]);
                }
            }
            plugin.Free();
            return failed ? 3 : valid ? 0 : 2;
        }

        private static bool failed;

        /// <summary>Runs one call into the plug-in; a plug-in that fails is reported, and the host goes on.</summary>
        private static void Guard(string what, Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                failed = true;
                Console.WriteLine("error: " + what + ": " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }

        /// <summary>Opens the project and the configurator's texts (the plug-in's config_lang.xml), and shows the log on the console.</summary>
        internal static CHsProject Open(string hs3File, string lang, string dll)
        {
            CLog.Error.OnLog = (message, tag) => Console.WriteLine("error: " + message);
            CLog.Warn.OnLog = (message, tag) => Console.WriteLine("warning: " + message);
            CLog.Msg.OnLog = (message, tag) => Console.WriteLine("log: " + message);
            CTranslate.Lng.LanguageCode = lang;
            CTranslate.Lng.Open(Path.Combine(Path.GetDirectoryName(dll), "config_lang.xml"));
            CHsProject.Project = new CHsProject(hs3File);
            return CHsProject.Project;
        }

        /// <summary>Creates the plug-in class of the assembly that implements T; null (and says so) when it has none.</summary>
        internal static T Create<T>(string dll) where T : class
        {
            Type type = Assembly.LoadFrom(dll).GetExportedTypes().FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);
            if (type == null)
            {
                Console.Error.WriteLine(dll + " holds no plug-in class (" + typeof(T).Name + ")");
                return null;
            }
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>The plug-in class of an instance, from its entry in project.xml (plugins/plugin@parent).</summary>
        private static string ClassOf(CHsProject project, string instance)
        {
            XmlElement entry = project.Document.DocumentElement == null ? null
                : project.Document.DocumentElement.SelectNodes("plugins/plugin").OfType<XmlElement>().FirstOrDefault(e => e.GetAttribute("id") == instance);
            return entry == null || entry.GetAttribute("parent") == string.Empty ? null : entry.GetAttribute("parent");
        }

        private static CGridFields Step(IPlugin plugin, CHsProject project, CGridFields grid, string step)
        {
            int colon = step.IndexOf(':');
            string verb = colon < 0 ? step : step.Substring(0, colon);
            string argument = colon < 0 ? null : step.Substring(colon + 1);
            switch (verb)
            {
                case "add":
                    if (!plugin.CanAddChilds())
                    {
                        Console.WriteLine("  no more children");
                        return grid;
                    }
                    return Select(plugin, plugin.CreateChild());
                case "child":
                    return Select(plugin, Child(plugin, argument));
                case "node":
                    grid = new CGridFields();
                    plugin.OnSelectNode(grid);
                    return grid;
                case "delete":
                    Console.WriteLine(plugin.CanDeleteChilds() && plugin.DeleteChild(Child(plugin, argument)) ? "  deleted" : "  not deleted");
                    return grid;
                case "up":
                case "down":
                    if (plugin.CanMoveChilds())
                    {
                        if (verb == "up") plugin.MoveChildUp(Child(plugin, argument)); else plugin.MoveChildDown(Child(plugin, argument));
                    }
                    PrintChilds(plugin);
                    return grid;
                case "drop":
                    string[] target = argument.Split('=');
                    CHsBase dropped = Find(project, target[1]);
                    int fieldID = int.Parse(target[0]);
                    CGridField row = All(grid.Fields).FirstOrDefault(f => f.ID == fieldID && f.Visible && !(f is CGridFieldGroup));
                    if (row == null)
                    {
                        throw new ArgumentException("the grid shows no row " + target[0]);
                    }
                    // The object comes from the explorer (the object picker) onto a grid row: plug-ins ask for the one (005) or the other (016, 018).
                    bool accepted = plugin.CanDrop(DragDropDestination.Explorer, dropped, row.ID) || plugin.CanDrop(DragDropDestination.Grid, dropped, row.ID);
                    if (accepted)
                    {
                        plugin.DropOverGrid(dropped, row.ID);
                    }
                    Console.WriteLine(accepted ? "  dropped " + dropped : "  refused");
                    return grid;
                case "list":
                    CHsBase listed = Find(project, argument);
                    CPluginListItem created = plugin.CanDrop(DragDropDestination.List, listed, 0) || plugin.CanDrop(DragDropDestination.ExplorerList, listed, 0) ? plugin.DropOverList(listed) : null;
                    if (created == null)
                    {
                        Console.WriteLine("  refused");
                        return grid;
                    }
                    return Select(plugin, created);
                case "removed":
                    CHsBase removed = Find(project, argument);
                    project.RemoveHs3Item(removed);
                    plugin.OnItemChanged(removed, ItemChangedTypes.Remove);
                    return grid;
                case "call":
                    CGridFieldExternal external = Field(grid, argument) as CGridFieldExternal;
                    Console.WriteLine(external != null && external.Call() ? "  done" : "  nothing done");
                    return grid;
                default:
                    int equals = step.IndexOf('=');
                    CGridField field = equals < 0 ? null : Field(grid, step.Substring(0, equals));
                    if (field == null)
                    {
                        throw new ArgumentException("no such step or grid row: " + step + "\n" + Usage);
                    }
                    field.SetText(step.Substring(equals + 1));
                    plugin.OnGridChanged();
                    Console.WriteLine("  " + field.Caption + " = " + field.Text);
                    return grid;
            }
        }

        private static CGridFields Select(IPlugin plugin, CPluginListItem child)
        {
            CGridFields grid = new CGridFields();
            plugin.OnSelectChild(child, grid);
            Console.WriteLine("  selected " + child);
            return grid;
        }

        private static CPluginListItem Child(IPlugin plugin, string position)
        {
            CPluginListItems childs = plugin.GetChilds();
            return childs.Items[int.Parse(position) - 1];
        }

        private static CHsBase Find(CHsProject project, string id)
        {
            CHsBase item = (project.GetHs3Item(int.Parse(id)) ?? project.GetItemByID(int.Parse(id), false)) as CHsBase;
            if (item == null)
            {
                throw new ArgumentException("the project has no object " + id);
            }
            return item;
        }

        /// <summary>The row bound to this property; "Property#n" is the n-th such row (the objects of a grid may share property names).</summary>
        private static CGridField Field(CGridFields grid, string property)
        {
            int hash = property.LastIndexOf('#');
            int position;
            if (hash < 0 || !int.TryParse(property.Substring(hash + 1), out position))
            {
                position = 1;
                hash = property.Length;
            }
            return All(grid.Fields).Where(f => f.PropertyName == property.Substring(0, hash)).ElementAtOrDefault(position - 1);
        }

        private static IEnumerable<CGridField> All(IEnumerable<CGridField> fields)
        {
            foreach (CGridField field in fields)
            {
                yield return field;
                CGridFieldGroup group = field as CGridFieldGroup;
                if (group != null)
                {
                    foreach (CGridField inner in All(group.Fields))
                    {
                        yield return inner;
                    }
                }
            }
        }

        private static void PrintChilds(IPlugin plugin)
        {
            CPluginListItems childs = plugin.GetChilds();
            Console.WriteLine("children:" + (childs == null ? " none" : string.Empty));
            if (childs != null)
            {
                int position = 1;
                foreach (CPluginListItem child in childs.Items)
                {
                    Console.WriteLine("  " + position++ + ". [" + child.ID + "] " + child);
                }
            }
        }

        private static void Print(CGridFields grid)
        {
            Console.WriteLine("grid " + grid.Title + " (help " + grid.HelpTopic + "):");
            Print(grid.Fields, "  ");
        }

        private static void Print(IEnumerable<CGridField> fields, string indent)
        {
            foreach (CGridField field in fields)
            {
                string state = field.Visible ? string.Empty : " (hidden)";
                CGridFieldGroup group = field as CGridFieldGroup;
                if (group != null)
                {
                    Console.WriteLine(indent + "[" + field.ID + "] " + field.Caption + state + ":");
                    Print(group.Fields, indent + "  ");
                }
                else
                {
                    Console.WriteLine(indent + "[" + field.ID + "] " + field.Caption + " (" + field.PropertyName + ") = " + field.Text + state);
                }
            }
        }

        /// <summary>Replaces this instance's entries in links.xml by its links (each linked object once, with its type).</summary>
        private static void WriteLinks(CHsProject project, string instance, List<CPluginLink> links)
        {
            string file = Path.Combine(project.ProjectPath, "quadconfig", "plugins", "links.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                doc.Load(file);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("links"));
            }
            foreach (XmlElement old in doc.DocumentElement.SelectNodes("link").OfType<XmlElement>().Where(e => e.GetAttribute("plugin_id") == instance).ToList())
            {
                doc.DocumentElement.RemoveChild(old);
            }
            Console.WriteLine("links:");
            foreach (CPluginLink link in links.Where(l => l != null && l.ID > 0).GroupBy(l => l.ItemType + ":" + l.ID).Select(g => g.First()))
            {
                CMetaObject target = link.Find(link.ID);
                XmlElement element = doc.CreateElement("link");
                element.SetAttribute("plugin_id", instance);
                element.SetAttribute("id", link.ID.ToString());
                element.SetAttribute("type", target == null ? "0" : target.ItemType.ToString());
                doc.DocumentElement.AppendChild(element);
                Console.WriteLine("  " + link.ItemType + " " + link.ID + " " + link.Text + (target == null ? " (not in the project)" : string.Empty));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            doc.Save(file);
        }
    }
}
