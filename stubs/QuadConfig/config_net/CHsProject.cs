// Stand-in for the configurator's open project and main window (de.cyteza.config_net), not in the code base.
// A project is <dir>/<name>.hs3 with the quad client project <dir>/<name>/quadconfig/project.xml (the layout
// Velvalin reads). The real .hs3 is the home server project; the stand-in reads the objects a plug-in can link
// from it when it is XML: nested <item id=".." type=".." caption=".."/> elements (type: the DataType numbers of
// CHsCobjectEIB, CHsArchive, ...). An empty .hs3 has no objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using de.cyteza.config_framework;
using de.cyteza.config_net.data;

namespace de.cyteza.config_net
{
    public class CHsProject
    {
        private readonly List<CMetaObject> hs3Items = new List<CMetaObject>();
        private readonly List<CMetaObject> items = new List<CMetaObject>();

        public CHsProject(string hs3File)
        {
            Hs3File = Path.GetFullPath(hs3File);
            ProjectPath = Path.Combine(Path.GetDirectoryName(Hs3File), Path.GetFileNameWithoutExtension(Hs3File));
            ProjectFile = Path.Combine(ProjectPath, "quadconfig", "project.xml");
            Directory.CreateDirectory(Path.Combine(ProjectPath, "quadconfig", "plugins"));
            Document = new XmlDocument();
            if (File.Exists(ProjectFile))
            {
                Document.Load(ProjectFile);
                foreach (XmlElement section in Document.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    Read(section, null, items, CreateQuadItem);
                }
            }
            if (File.Exists(Hs3File) && new FileInfo(Hs3File).Length > 0)
            {
                XmlDocument hs3 = new XmlDocument();
                hs3.Load(Hs3File);
                Read(hs3.DocumentElement, null, hs3Items, CreateHs3Item);
                hs3Items.ForEach(i => i.Exportable = false);
            }
        }

        /// <summary>The project open in the configurator.</summary>
        public static CHsProject Project { get; set; }

        public string Hs3File { get; private set; }

        /// <summary>The project's output folder, &lt;dir&gt;/&lt;name&gt;.</summary>
        public string ProjectPath { get; private set; }

        public string ProjectFile { get; private set; }

        public XmlDocument Document { get; private set; }

        /// <summary>An object of the quad client project, or also of the home server project.</summary>
        public CMetaObject GetItemByID(int id, bool hs3)
        {
            return items.FirstOrDefault(i => i.ID == id) ?? (hs3 ? GetHs3Item(id) : null);
        }

        public CMetaObject GetHs3Item(int id)
        {
            return hs3Items.FirstOrDefault(i => i.ID == id);
        }

        /// <summary>All objects of one type, or null when there are none.</summary>
        public List<CMetaObject> GetData(int type)
        {
            List<CMetaObject> data = items.Concat(hs3Items).Where(i => i.ItemType == type).ToList();
            return data.Count > 0 ? data : null;
        }

        /// <summary>The quad client project's objects by type.</summary>
        public Dictionary<int, List<CMetaObject>> GetItemsByType()
        {
            return items.GroupBy(i => i.ItemType).ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>Takes an object out of the home server project (the user deleted it there).</summary>
        public void RemoveHs3Item(CMetaObject item)
        {
            hs3Items.Remove(item);
            if (item.Parent != null)
            {
                item.Parent.Childs.Remove(item);
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ProjectFile));
            Document.Save(ProjectFile);
        }

        /// <summary>Copies project.xml, and the plug-ins' data if asked, to quadconfig/backup/&lt;time&gt;/ with the reason in backup.txt.</summary>
        public void CreateBackup(string reason, bool withPlugins)
        {
            string folder = Path.Combine(ProjectPath, "quadconfig", "backup", DateTime.Now.ToString("yyyyMMdd-HHmmss-fff"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "backup.txt"), reason);
            if (File.Exists(ProjectFile))
            {
                File.Copy(ProjectFile, Path.Combine(folder, "project.xml"));
            }
            string plugins = Path.Combine(ProjectPath, "quadconfig", "plugins");
            if (withPlugins && Directory.Exists(plugins))
            {
                Directory.CreateDirectory(Path.Combine(folder, "plugins"));
                foreach (string file in Directory.GetFiles(plugins))
                {
                    File.Copy(file, Path.Combine(folder, "plugins", Path.GetFileName(file)));
                }
            }
        }

        private static void Read(XmlElement parent, CMetaObject owner, List<CMetaObject> list, Func<XmlElement, CMetaObject> create)
        {
            foreach (XmlElement element in parent.ChildNodes.OfType<XmlElement>())
            {
                CMetaObject item = create(element);
                item.Data = element;
                item.Parent = owner;
                if (owner != null)
                {
                    owner.AddChild(item);
                }
                list.Add(item);
                Read(element, item, list, create);
            }
        }

        private static CMetaObject CreateQuadItem(XmlElement element)
        {
            switch (element.Name)
            {
                case "floor":
                case "room":
                    return new CQuadRoom(element.Name);
                case "roomdevice":
                    return new CQuadRoomDevice(element.Name);
                case "device":
                    return new CQuadDevice(element.Name);
                case "functiondevice":
                    return new CQuadFunctionDevice(element.Name);
                case "menu":
                case "page":
                    return new CQuadMenu(element.Name);
                case "mytouchbtns":
                    return new CQuadMyTouch(element.Name);
                case "mytouchbtn":
                    return new CQuadMyTouchItem(element.Name);
                case "terminal":
                    return new CQuadTerminal(element.Name);
                default:
                    return new CHsBase(element.Name, 0);
            }
        }

        private static CMetaObject CreateHs3Item(XmlElement element)
        {
            int type;
            int.TryParse(element.GetAttribute("type"), out type);
            switch (type)
            {
                case CHsCobjectEIB.DataType: return new CHsCobjectEIB(element.Name);
                case CHsCobjectInternal.DataType: return new CHsCobjectInternal(element.Name);
                case CHsCamArchive.DataType: return new CHsCamArchive(element.Name);
                case CHsArchive.DataType: return new CHsArchive(element.Name);
                case CHsArchiveItem.DataType: return new CHsArchiveItem(element.Name);
                case CHsMsgArchive.DataType: return new CHsMsgArchive(element.Name);
                case CHsMsgArchiveItem.DataType: return new CHsMsgArchiveItem(element.Name);
                case CHsScene.DataType: return new CHsScene(element.Name);
                case CHsSequence.DataType: return new CHsSequence(element.Name);
                default: return new CHsBase(element.Name, type);
            }
        }
    }

    /// <summary>The configurator's main window, as far as plug-ins ask it: whether the project has unsaved changes.
    /// The stand-in host changes project.xml only through a plug-in, which saves it, so nothing waits to be saved.</summary>
    public static class FDock
    {
        public static bool needsSave()
        {
            return false;
        }

        public static void wasSaved()
        {
        }
    }
}
