// Stand-in for the configurator's project model (de.cyteza.config_net.data), which is not in the code base.
// An object of the quad client project is one element of quadconfig/project.xml (the file Velvalin converts):
// its attributes are the object's data, nested elements its children. Objects of the home server project come
// from the stand-in's .hs3 file (see CHsProject).
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using de.cyteza.config_framework;

namespace de.cyteza.config_net.data
{
    public class CMetaObject
    {
        private List<CMetaObject> childs = new List<CMetaObject>();

        public CMetaObject(string tag, int itemType)
        {
            Data = new XmlDocument().CreateElement(tag);
            ItemType = itemType;
        }

        /// <summary>The element that holds the object's attributes.</summary>
        public XmlElement Data { get; internal set; }

        public int ItemType { get; private set; }

        public CMetaObject Parent { get; internal set; }

        public IList<CMetaObject> Childs
        {
            get { return childs; }
        }

        public int ID
        {
            get { return GetInt("id"); }
            set { Data.SetAttribute("id", value.ToString()); }
        }

        /// <summary>ID of the object this one sits under in the project's tree.</summary>
        public virtual int PID
        {
            get { return Parent == null ? 0 : Parent.ID; }
        }

        public virtual string Caption
        {
            get { return Data.GetAttribute("caption"); }
            set { Data.SetAttribute("caption", value); }
        }

        /// <summary>The captions from the top of the tree down to this object.</summary>
        public string FullPath
        {
            get { return Parent == null ? Caption : Parent.FullPath + "\\" + Caption; }
        }

        public void AddChild(CMetaObject child)
        {
            childs.Add(child);
        }

        public void ClearChilds()
        {
            childs.Clear();
        }

        /// <summary>A copy under another ID, with the same children (the list is its own).</summary>
        public CMetaObject MyClone(int id)
        {
            CMetaObject clone = (CMetaObject)MemberwiseClone();
            clone.Data = (XmlElement)Data.CloneNode(false);
            clone.childs = new List<CMetaObject>(childs);
            clone.ID = id;
            return clone;
        }

        /// <summary>False for objects of the home server project, which are no part of project.xml.</summary>
        public bool Exportable { get; internal set; } = true;

        /// <summary>The object as a project.xml element of the document, its children nested; null when it is not exportable.</summary>
        public XmlElement XmlExport(XmlDocument doc)
        {
            if (!Exportable)
            {
                return null;
            }
            XmlElement element = doc.CreateElement(Data.Name);
            foreach (XmlAttribute attribute in Data.Attributes)
            {
                element.SetAttribute(attribute.Name, attribute.Value);
            }
            foreach (XmlElement child in childs.Select(c => c.XmlExport(doc)).Where(c => c != null))
            {
                element.AppendChild(child);
            }
            return element;
        }

        public int GetInt(string attribute)
        {
            int value;
            int.TryParse(Data.GetAttribute(attribute), out value);
            return value;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    /// <summary>A reference from a quad object to another object by an ID attribute.</summary>
    public class CMetaLink
    {
        private readonly CMetaObject owner;
        private readonly string attribute;
        private readonly bool hs3;

        public CMetaLink(CMetaObject owner, string attribute, bool hs3)
        {
            this.owner = owner;
            this.attribute = attribute;
            this.hs3 = hs3;
        }

        public int GetID()
        {
            return owner.GetInt(attribute);
        }

        /// <summary>The referenced object: of the home server project for slots, else of the quad project.</summary>
        public CMetaObject Destination
        {
            get
            {
                int id = GetID();
                if (id <= 0 || CHsProject.Project == null)
                {
                    return null;
                }
                return hs3 ? CHsProject.Project.GetHs3Item(id) : CHsProject.Project.GetItemByID(id, false);
            }
        }
    }

    /// <summary>Room or floor (element room/floor); a room's floor is its floorid.</summary>
    public class CQuadRoom : CHsBase
    {
        public const int DataType = 999006;

        public CQuadRoom(string tag) : base(tag, DataType) { }

        public bool IsFloor
        {
            get { return Data.Name == "floor"; }
        }

        public override int PID
        {
            get { return GetInt("floorid"); }
        }
    }

    public class CQuadDevice : CHsBase
    {
        public CQuadDevice(string tag) : base(tag, 999005) { }

        /// <summary>The template slots (attributes tpl_&lt;slot&gt;), each linked to a home server object.</summary>
        public IEnumerable<CQuadDeviceSlot> Slots
        {
            get
            {
                foreach (XmlAttribute attribute in Data.Attributes)
                {
                    if (attribute.Name.StartsWith("tpl_"))
                    {
                        yield return new CQuadDeviceSlot(attribute.Name.Substring(4), new CMetaLink(this, attribute.Name, true));
                    }
                }
            }
        }
    }

    public class CQuadDeviceSlot
    {
        public CQuadDeviceSlot(string id, CMetaLink link)
        {
            ID = id;
            Link = link;
        }

        public string ID { get; private set; }

        public CMetaLink Link { get; private set; }
    }

    /// <summary>A device placed in a room.</summary>
    public class CQuadRoomDevice : CHsBase
    {
        public CQuadRoomDevice(string tag) : base(tag, 999007) { }

        public CMetaLink Device
        {
            get { return new CMetaLink(this, "deviceid", false); }
        }
    }

    /// <summary>A device assigned to a trade function.</summary>
    public class CQuadFunctionDevice : CHsBase
    {
        public CQuadFunctionDevice(string tag) : base(tag, 999010) { }

        public CMetaLink Device
        {
            get { return new CMetaLink(this, "deviceid", false); }
        }
    }

    /// <summary>A menu entry (element menu) or a menu page (element page); an entry's page is its pageid.</summary>
    public class CQuadMenu : CHsBase
    {
        public CQuadMenu(string tag) : base(tag, 999008) { }

        public bool IsMenuFolder
        {
            get { return Data.Name == "page"; }
        }

        public override int PID
        {
            get { return GetInt("pageid"); }
        }

        public override string Caption
        {
            get { return Data.GetAttribute("line1"); }
            set { Data.SetAttribute("line1", value); }
        }

        public CMetaLink Room { get { return new CMetaLink(this, "room", false); } }

        public CMetaLink Floor { get { return new CMetaLink(this, "floor", false); } }

        public CMetaLink Plugin1 { get { return new CMetaLink(this, "plugin1", false); } }

        public CMetaLink Plugin2 { get { return new CMetaLink(this, "plugin2", false); } }

        public CMetaLink Function { get { return new CMetaLink(this, "function", false); } }
    }

    /// <summary>The MyTouch buttons (element mytouchbtns, its buttons nested).</summary>
    public class CQuadMyTouch : CHsBase
    {
        public CQuadMyTouch(string tag) : base(tag, 999012) { }
    }

    public class CQuadMyTouchItem : CHsBase
    {
        public CQuadMyTouchItem(string tag) : base(tag, 999013) { }

        public CMetaLink Room { get { return new CMetaLink(this, "room", false); } }

        public CMetaLink Floor { get { return new CMetaLink(this, "floor", false); } }

        public CMetaLink Plugin1 { get { return new CMetaLink(this, "plugin1", false); } }

        public CMetaLink Plugin2 { get { return new CMetaLink(this, "plugin2", false); } }

        public CMetaLink Function { get { return new CMetaLink(this, "function", false); } }
    }

    /// <summary>An end device; its four user shortcuts are users of the project.</summary>
    public class CQuadTerminal : CHsBase
    {
        public CQuadTerminal(string tag) : base(tag, 999022) { }

        public CMetaLink UserShortcut1 { get { return new CMetaLink(this, "shortcut1", false); } }

        public CMetaLink UserShortcut2 { get { return new CMetaLink(this, "shortcut2", false); } }

        public CMetaLink UserShortcut3 { get { return new CMetaLink(this, "shortcut3", false); } }

        public CMetaLink UserShortcut4 { get { return new CMetaLink(this, "shortcut4", false); } }
    }
}
