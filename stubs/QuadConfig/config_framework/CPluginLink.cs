// Stand-in for the configurator's plug-in framework: the links from a plug-in to objects of the project.
// A link keeps the ID of its object; the host resolves it to the object's caption, lists it in links.xml
// and lets the user drop matching objects on it.
using de.cyteza.config_net;
using de.cyteza.config_net.data;

namespace de.cyteza.config_framework
{
    public enum LinkTypes
    {
        CObject,
        Archive,
        MsgArchive,
        CamArchive,
        QuadClientRoom,
        File
    }

    public class CPluginLink
    {
        /// <summary>ID of the linked object, 0 when nothing is linked.</summary>
        public int ID;

        private string text = string.Empty;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public LinkTypes ItemType { get; set; }

        /// <summary>Links the object with this ID; its caption becomes the text ("?" when the project does not hold it).</summary>
        public void SetID(int id)
        {
            ID = id;
            if (id <= 0)
            {
                Text = string.Empty;
                return;
            }
            CMetaObject target = Find(id);
            Text = target != null ? target.Caption : "?";
        }

        /// <summary>Whether the dragged object may be linked here.</summary>
        public bool CanDrop(CHsBase item)
        {
            return item != null && Accepts(item.ItemType);
        }

        /// <summary>Runs the link's own action when the user opens it in the grid; false when it has none.</summary>
        public virtual bool CallExternalLink()
        {
            return false;
        }

        /// <summary>The object this link points to, looked up in the project.</summary>
        public virtual CMetaObject Find(int id)
        {
            return CQConfig.FW.GetObject(id);
        }

        protected virtual bool Accepts(int itemType)
        {
            return false;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>Link to a communication object.</summary>
    public class CPluginLinkCObject : CPluginLink
    {
        public CPluginLinkCObject()
        {
            ItemType = LinkTypes.CObject;
        }

        protected override bool Accepts(int itemType)
        {
            return itemType == CHsCobjectEIB.DataType || itemType == CHsCobjectInternal.DataType;
        }
    }

    /// <summary>Link to a column of a data archive.</summary>
    public class CPluginLinkArchive : CPluginLink
    {
        public CPluginLinkArchive()
        {
            ItemType = LinkTypes.Archive;
        }

        protected override bool Accepts(int itemType)
        {
            return itemType == CHsArchiveItem.DataType;
        }
    }

    /// <summary>Link to a message archive.</summary>
    public class CPluginLinkMsgArchive : CPluginLink
    {
        public CPluginLinkMsgArchive()
        {
            ItemType = LinkTypes.MsgArchive;
        }

        protected override bool Accepts(int itemType)
        {
            return itemType == CHsMsgArchive.DataType;
        }
    }

    /// <summary>Link to a camera archive.</summary>
    public class CPluginLinkCamArchive : CPluginLink
    {
        public CPluginLinkCamArchive()
        {
            ItemType = LinkTypes.CamArchive;
        }

        protected override bool Accepts(int itemType)
        {
            return itemType == CHsCamArchive.DataType;
        }
    }

    /// <summary>Link to a room of the quad client project (not of the home server project).</summary>
    public class CPluginLinkQuadClientRoom : CPluginLink
    {
        public CPluginLinkQuadClientRoom()
        {
            ItemType = LinkTypes.QuadClientRoom;
        }

        public override CMetaObject Find(int id)
        {
            return CHsProject.Project == null ? null : CHsProject.Project.GetItemByID(id, false);
        }

        protected override bool Accepts(int itemType)
        {
            return itemType == CQuadRoom.DataType;
        }
    }
}
