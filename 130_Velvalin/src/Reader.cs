/*
 * Reads project.xml into the static collections of the output-file classes. It walks every element
 * of the document and hands each recognised section to its own reader through a subtree reader.
 * Prepare must run before Read so template and plugin data are already loaded. The class also owns
 * a running MID counter, seeded from the info element's mid attribute and advanced by GetNextMID,
 * and a user list that starts empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Velvalin.Datatypes;

namespace Velvalin
{
    public static class Reader
    {
        //
        // Properties
        //
        public static ICollection<User> X_Users { get; private set; }

        //
        // Static fields
        //
        static long mid;

        //
        // Static Properties
        //
        internal static long MID
        {
            get
            {
                return mid;
            }
        }

        //
        // Static Internal Methods
        //
        internal static long GetNextMID()
        {
            // Pre-increments, so the first id handed out is one above the file's value: with
            // mid="41" the next call returns 42, and MID then reads 42.
            return ++mid;
        }
      
        //
        // Static Constructor
        //
        static Reader()
        {
            // X_Users is created empty here, and nothing in this class adds to it.
            X_Users = new List<User>();
        }

        //
        // Public static methods
        //
        public static void Prepare()
        {
            // Both data subfolders are combined with a trailing backslash.
            Velvalin.OutputFiles.Templates.ReadTemplatesPath(Path.Combine(Program.TemplatePath, "data\\"));
            Velvalin.OutputFiles.Plugins.ReadPluginsPath(Path.Combine(Program.PluginPath, "data\\"));
        }

        //
        // Methods
        //
        public static bool Read(string file)
        {
            bool readProject = false;

            // Returns true as soon as the file exists, even if ReadProject then fails and only
            // logs the error; false means the file was not found.
            if (File.Exists(file))
            {
                Logger.LogInfo("START ReadProject (" + file + ")");
                ReadProject(file);
                readProject = true;
            }

            return readProject;
        }

        private static void ReadProject(string file)
        {
            try
            {
                using (XmlReader xml = XmlReader.Create(file))
                {
                    // Moves to the root element; a self-closing root has nothing to read.
                    xml.MoveToContent();

                    if (!xml.IsEmptyElement)
                    {
                        // Read walks the whole document depth-first, so a recognised element name
                        // is handled wherever it is nested, not only directly under the root.
                        while (xml.Read())
                        {
                            if (xml.NodeType == XmlNodeType.Element)
                            {
                                switch (xml.Name)
                                {
                                    case "info":
                                        // TryParse writes 0 into mid when the attribute is missing
                                        // or not a number, so the counter restarts at 0 in that
                                        // case.
                                        long.TryParse(xml.GetAttribute("mid"), out Reader.mid);
                                        break;

                                    case "usergrps":
                                        // ReadSubtree limits the section reader to this element.
                                        // Disposing it leaves the outer reader on the element's
                                        // end tag, so the loop does not revisit the section's
                                        // children.
                                        using (XmlReader usergrpsReader = xml.ReadSubtree())
                                        {
                                            Usergroups.Read(usergrpsReader);
                                        }
                                        break;

                                    case "users":
                                        using (XmlReader usersReader = xml.ReadSubtree())
                                        {
                                            Users.Read(usersReader);
                                        }
                                        break;

                                    case "devices":
                                        using (XmlReader devicesReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.Devices.Read(devicesReader);
                                        }
                                        break;

                                    case "rooms":
                                        using (XmlReader roomsReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.BuildingStructure.Read(roomsReader);
                                        }
                                        break;

                                    case "menues":
                                        using (XmlReader menuesReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.Menus.Read(menuesReader);
                                        }
                                        break;

                                    case "functions":
                                        using (XmlReader functionsReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.Functions.Read(functionsReader);
                                        }
                                        break;

                                    case "plugins":
                                        using (XmlReader pluginsReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.Plugins.Read(pluginsReader);
                                        }
                                        // Evaluated right after the plugins section, so it uses
                                        // whatever General and Menus hold at this point, which
                                        // covers only sections earlier in the file.
                                        if (OutputFiles.General.GeneratePluginPage && OutputFiles.Menus.Instances.Count > 0)
                                        {
                                            Velvalin.OutputFiles.Menus.CreatePlugInFolder();
                                        }
                                        break;

                                    case "system":
                                        using (XmlReader systemReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.General.Read(systemReader);
                                        }
                                        break;

                                    case "mytouch":
                                        using (XmlReader mytouchReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.MyTouch.Read(mytouchReader);
                                        }
                                        break;

                                    case "browsers":
                                        using (XmlReader browserReader = xml.ReadSubtree())
                                        {
                                            Velvalin.OutputFiles.Browsers.Read(browserReader);
                                        }
                                        break;

                                    case "terminals":
                                        using (XmlReader terminalsReader = xml.ReadSubtree())
                                        {
                                            Terminals.Read(terminalsReader);
                                        }
                                        break;

                                    // Unknown element names are skipped here, but the loop still
                                    // visits their children.
                                    default:
                                        break;
                                } // switch
                            } // if
                        } // while
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse error stops reading at that point. Sections read before it stay loaded,
                // and the fatal entry sets the project status to Errors.
                Logger.LogError("Fehler beim Einlesen der project.xml [" + file + "]: " + ex, Logger.ErrorType.Fatal, "kfexcproj", Logger.ItemType.None, 0L);
            }
        }
    }
}
