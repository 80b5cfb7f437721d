/*
 * Configures a message-archive widget plugin: CMsgArchiv is one list entry that owns a single
 * archive link, and CMeldungsarchive keeps an ordered list of such entries plus one global reload
 * value in milliseconds. The editor drives CMeldungsarchive through its plugin methods: Init
 * prepares the image manager and the reload grid field, CreateChild, DropOverList and
 * LoadFromArray add entries, the Move and Delete methods reorder or remove them, and OnSelectNode
 * and OnSelectChild fill the property grid. SaveToArray and LoadFromArray round-trip the editor
 * state as XML, while the two Write overloads export the same list as a widget project in XML or
 * JSON. The static Sequence counter in CMsgArchiv is shared by all entries and advances both on
 * creation and on loading.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using de.cyteza.config_framework;
using de.cyteza.config_framework.Core.Util;
using de.cyteza.config_net.data.type;
using de.cyteza.config_net.utils;

namespace meldungsarchive_config
{
    /* Meldungsarchiv Block */
    #region CMsgArchiv

    /// <summary>
    /// Definition eines Meldungsarchiv Bausteins
    /// </summary>
    public sealed class CMsgArchiv : CSymbolItem
    {
        /// <summary>
        /// noch nicht vergebene Id
        /// </summary>
        private static int Sequence = 1;
        /// <summary>
        /// Instanzzahler
        /// </summary>
        internal static int InstanceID;
        /// <summary>
        /// Feld Archiv
        /// </summary>
        private CGridFieldMsgArchive archiveField;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="imageManager">Bild Manager</param>
        /// <param name="createID">Id erstellen</param>
        public CMsgArchiv(CPluginImageManager imageManager, bool createID = true) : base(4, ++CMsgArchiv.InstanceID, imageManager)
        {
            // With createID false, as LoadFromArray passes it, the ID is left for LoadData to take
            // from the XML, so Sequence is not used up by entries that already carry an id.
            if (createID)
            {
                // Post-increment: the first new entry gets 1 and Sequence then holds 2, the next
                // free number.
                this.ID = CMsgArchiv.Sequence++;
            }
            // The link must exist before the grid field, because the field is created with the key
            // under which this link is stored.
            this.Archive = new CPluginLinkMsgArchive();
            // LinkID is incremented before use, so the first link of an entry passes 1 to
            // CalculateFieldID; the resulting key is shared by the Links entry and the grid field.
            int key = this.CalculateFieldID(++this.LinkID);
            this.Links[key] = this.Archive;
            // The last argument names the Archive property as a string, so it must be kept in step
            // with that property's name.
            this.archiveField = new CGridFieldMsgArchive(key, CQConfig.FW.Translate("#0-4_arch_msgarchiv"), CQConfig.FW.Translate("#0-4_arch_msgarchiv_comment"), this, "Archive");
        }
        /// <summary>
        /// Archiv Block
        /// </summary>
        public CPluginLinkMsgArchive Archive { get; set; }
        /// <summary>
        /// Felder erstellen
        /// </summary>
        /// <param name="fields">Felder</param>
        public override void AppendFields(CGridFields fields)
        {
            // Base fields are added first, so the archive field always appears after them in the
            // grid.
            base.AppendFields(fields);
            fields.Fields.Add(this.archiveField);
        }
        /// <summary>
        /// Alle Verknüpfungen
        /// </summary>
        /// <param name="links">Verknüpfungen</param>
        public override void GetLinks(ref List<CPluginLink> links)
        {
            base.GetLinks(ref links);
            // Archive has a public setter, so it is checked before being handed out.
            if (this.Archive != null)
            {
                links.Add(this.Archive);
            }
        }
        /// <summary>
        /// Lade Daten XML
        /// </summary>
        /// <param name="xml">XmlReader</param>
        public override void LoadData(XmlReader xml)
        {
            base.LoadData(xml);
            // GetCommonID receives Sequence by reference, so a loaded id can move the shared
            // counter; this overrides whatever ID the constructor or base.LoadData left.
            this.ID = ItemUtils.GetCommonID(xml.GetAttribute("id"), ref CMsgArchiv.Sequence);
            this.Name = xml.GetAttribute("title");
            // Reads the "archid" attribute written by WriteData into the archive link.
            CBaseItem.LoadLink(this.Archive, xml, "archid");
        }
        /// <summary>
        /// Schreibe Daten XML
        /// </summary>
        /// <param name="xml">XmlWriter</param>
        public override void WriteData(XmlWriter xml)
        {
            // The element name "msgarchiv" is the one LoadFromArray switches on, so both must
            // change together.
            xml.WriteStartElement("msgarchiv");
            xml.WriteAttributeString("id", this.ID.ToString());
            xml.WriteAttributeString("title", this.Name);
            // An entry without an icon is written with an empty string rather than leaving the
            // attribute out.
            xml.WriteAttributeString("icon", (this.Icon != null) ? this.Icon.GetFile() : string.Empty);
            xml.WriteAttributeString("archid", this.Archive.ID.ToString());
            xml.WriteEndElement();
        }
    }
    #endregion
    /// <summary>
    /// Definition Meldungsarchive
    /// </summary>
    public class CMeldungsarchive : ILocalizablePlugin, IPlugin, IWidgetProject
    {
        /// <summary>
        /// Builds one row per entry: column 0 is the key "&lt;ID&gt;.caption", column 1 the entry
        /// name; an entry with ID 3 and name "Alarme" yields the row "3.caption", "Alarme". An
        /// empty list yields a 0 by 2 array.
        /// </summary>
        public string[,] L10NKeys
        {
            get
            {
                string[,] keys = new string[this.items.Count, 2];
                for (int i = 0; i < this.items.Count; i++)
                {
                    CBaseItem item = this.items[i];
                    keys[i, 0] = item.ID + ".caption";
                    keys[i, 1] = item.Name;
                }
                return keys;
            }
        }
        /// <summary>
        /// Liste der Bausteine
        /// </summary>
        private List<CBaseItem> items = new List<CBaseItem>();
        /// <summary>
        /// Vorgabe Reload in ms
        /// </summary>
        private int reload = 100;
        /// <summary>
        /// Bild Manager
        /// </summary>
        private CPluginImageManager imageManager;
        /// <summary>
        /// Feld Gesamtreload
        /// </summary>
        private CGridFieldStandard reloadField;
        /// <summary>
        /// Vorgabe Reload in ms
        /// </summary>
        public int Reload { get { return this.reload; } set { this.reload = value; } }
        /// <summary>
        /// Schreiben als Binär Array
        /// </summary>
        /// <param name="data">Binär Daten</param>
        public void Write(out byte[] data)
        {
            // Any exception is logged and data is set to null, so callers see null instead of an
            // exception.
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream))
                    {
                        // Produces project with api_version, a views block, and datapoints that
                        // hold the reload entry and a repeats list with one repeat per entry.
                        xmlWriter.WriteStartElement("project");
                        xmlWriter.WriteElementString("api_version", "1.0");
                        xmlWriter.WriteStartElement("views");
                        // These view flags are fixed; the JSON export in Write(JObject) sets a
                        // different combination of them.
                        xmlWriter.WriteElementString("homeserver", "False");
                        xmlWriter.WriteElementString("homeserver_half", "True");
                        xmlWriter.WriteElementString("homeserver_full", "False");
                        xmlWriter.WriteElementString("homeserver_mobile", "True");
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteStartElement("datapoints");
                        this.WriteNodeEntry(xmlWriter, "config", "reload", "integer", this.reload.ToString());
                        xmlWriter.WriteStartElement("repeats");
                        // The foreach casts each element to CMsgArchiv; CreateChild, DropOverList
                        // and LoadFromArray add only that type.
                        foreach (CMsgArchiv cmsgarchiv in this.items)
                        {
                            xmlWriter.WriteStartElement("repeat");
                            // Every repeat carries the same id "archives", which marks all of them
                            // as rows of one repeated group.
                            xmlWriter.WriteAttributeString("id", "archives");
                            this.WriteNodeEntry(xmlWriter, "config", "title", "string", cmsgarchiv.Name);
                            this.WriteNodeEntry(xmlWriter, "config", "icon", "icon", (cmsgarchiv.Icon != null) ? cmsgarchiv.Icon.GetFile() : string.Empty);
                            this.WriteNodeEntry(xmlWriter, "config", "archiveId", "string", cmsgarchiv.Archive.ID.ToString());
                            xmlWriter.WriteEndElement();
                        }
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndElement();
                        // Flushing before the writer is disposed ensures every buffered byte is in
                        // the stream.
                        xmlWriter.Flush();
                    }
                    // ToArray runs after the writer's using block has closed it, so the array
                    // holds the complete document.
                    data = memoryStream.ToArray();
                }
            }
            catch (Exception e)
            {
                CQConfig.FW.LogError("Write: " + e.Message);
                data = null;
            }
        }
        /// <summary>
        /// Xml Eintrag in Node/Entry schreiben
        /// </summary>
        /// <param name="xml">Xml Writer</param>
        /// <param name="node">node</param>
        /// <param name="id">id</param>
        /// <param name="type">type</param>
        /// <param name="value">value</param>
        private void WriteNodeEntry(XmlWriter xml, string node, string id, string type, string value)
        {
            // Produces one entry element; for a reload of 100 the result is <entry node="config"
            // id="reload" type="integer">100</entry>.
            xml.WriteStartElement("entry");
            xml.WriteAttributeString("node", node);
            xml.WriteAttributeString("id", id);
            xml.WriteAttributeString("type", type);
            xml.WriteString(value);
            xml.WriteEndElement();
        }
        /// <summary>
        /// Schreiben als JSON Objekt
        /// </summary>
        /// <param name="obj">JSON Objekt</param>
        public void Write(JObject obj)
        {
            // root
            obj.Add("api_version", "1.0");
            // datapoints
            JObject entry = new JObject();
            // reload
            entry.Add("entry", this.CreateConfigNode("reload", this.reload.ToString(), "integer"));
            // Datapoints hold a single "entry" object here, whereas each repeat below holds an
            // array of entries.
            obj.Add("datapoints", entry);
            // repeat
            JObject repeats = new JObject();
            // The "@" and "#text" keys follow the attribute and text convention Json.NET uses for
            // XML conversion, so this JSON mirrors the XML of the other Write overload.
            JArray repeat = new JArray();
            foreach (CMsgArchiv item in this.items)
            {
                JObject reobj = new JObject();
                reobj.Add("@id", "archives");
                JArray entries = new JArray();
                entries.Add(this.CreateConfigNode("title", item.Name, "string"));
                string value = (item.Icon != null) ? item.Icon.GetFile() : string.Empty;
                entries.Add(this.CreateConfigNode("icon", value, "icon"));
                // Reads Archive.ID directly, so every entry needs its archive link set.
                entries.Add(this.CreateConfigNode("archiveId", item.Archive.ID.ToString(), "string"));
                reobj.Add("entry", entries);
                repeat.Add(reobj);
            }
            repeats.Add("repeat", repeat);
            obj.Add("repeats", repeats);
            // These view flags are fixed and differ from the ones written by the XML Write.
            JObject views = new JObject();
            views.Add("homeserver", "True");
            views.Add("homeserver_full", "False");
            views.Add("homeserver_half", "False");
            views.Add("homeserver_mobile", "True");
            obj.Add("views", views);
        }
        /// <summary>
        /// Erstelle Json Objekt Config
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="value">value</param>
        /// <param name="type">type</param>
        /// <returns>Objekt</returns>
        private JObject CreateConfigNode(string id, string value, string type)
        {
            // For id "title", value "Alarme" and type "string" this returns
            // {"#text":"Alarme","@id":"title","@node":"config","@type":"string"}.
            JObject entry = new JObject();
            entry.Add("#text", value);
            entry.Add("@id", id);
            entry.Add("@node", "config");
            entry.Add("@type", type);
            return entry;
        }
        /// <summary>
        /// Initialisierung
        /// </summary>
        /// <param name="defaultLang">Standard Sprache</param>
        /// <param name="xml">Xml Reader</param>
        /// <param name="imageManager">Zugriff auf Bilddateien</param>
        public void Init(string defaultLang, XmlReader xml, CPluginImageManager imageManager)
        {
            // The stored image manager is passed to every entry created by CreateChild,
            // DropOverList and LoadFromArray, so Init has to run before those.
            this.imageManager = imageManager;
            this.imageManager.Translate("Standard", null);
            // OnSelectNode adds this field to the grid, so it is null there until Init has run; it
            // binds to the Reload property by name.
            this.reloadField = new CGridFieldStandard(0, CQConfig.FW.Translate("#0-4_reload_caption"), CQConfig.FW.Translate("#0-4_reload_caption_comment"), this, "Reload");
        }
        /// <summary>
        /// Laden Daten
        /// </summary>
        /// <param name="data">Binär Daten</param>
        public void LoadFromArray(byte[] data)
        {
            // A null array leaves the current state unchanged.
            if (data != null)
            {
                try
                {
                    using (XmlReader xmlReader = XmlReader.Create(new MemoryStream(data)))
                    {
                        // For an empty root such as <project/> nothing is read and reload keeps
                        // its value.
                        xmlReader.MoveToContent();
                        // nur wenn nicht leer
                        if (!xmlReader.IsEmptyElement)
                        {
                            // Every element at any depth is visited in document order; only
                            // "archive" and "msgarchiv" are handled, all others are skipped.
                            while (xmlReader.Read())
                            {
                                if (xmlReader.NodeType == XmlNodeType.Element)
                                {
                                    string name = xmlReader.Name;
                                    CBaseItem cmsg;
                                    switch (name)
                                    {
                                        case "archive":
                                            // When the attribute is missing or not a number,
                                            // TryParse sets reload to 0 rather than keeping the
                                            // previous value.
                                            int.TryParse(xmlReader.GetAttribute("reload"), out this.reload);
                                            break;
                                        case "msgarchiv":
                                            cmsg = new CMsgArchiv(this.imageManager, false);
                                            // The subtree reader confines LoadData to this one
                                            // element; disposing it leaves the outer reader at the
                                            // element's end, so the loop continues with the next
                                            // sibling.
                                            using (XmlReader sub = xmlReader.ReadSubtree())
                                            {
                                                sub.MoveToContent();
                                                cmsg.LoadData(sub);
                                            }
                                            // Existing entries are not cleared, so each call
                                            // appends to the list.
                                            this.items.Add(cmsg);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are only logged; entries read before the failure stay in the list.
                    CQConfig.FW.LogError("LoadFromArray: " + e.Message);
                }
            }
        }
        /// <summary>
        /// Speichern Daten
        /// </summary>
        /// <param name="data">Binär Daten</param>
        public void SaveToArray(out byte[] data)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(memoryStream))
                    {
                        // Writes project > archive(reload) > msgarchiv elements, exactly the shape
                        // LoadFromArray reads back.
                        xmlWriter.WriteStartElement("project");
                        xmlWriter.WriteStartElement("archive");
                        xmlWriter.WriteAttributeString("reload", this.reload.ToString());
                        foreach (CBaseItem cmsg in this.items)
                        {
                            cmsg.WriteData(xmlWriter);
                        }
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndElement();
                        xmlWriter.Flush();
                    }
                    data = memoryStream.ToArray();
                }
            }
            catch (Exception e)
            {
                CQConfig.FW.LogError("SaveToArray: " + e.Message);
                data = null;
            }
        }
        /// <summary>
        /// Alle Verknüpfungen
        /// </summary>
        /// <param name="links">Verknüpfungen</param>
        public void GetLinks(ref List<CPluginLink> links)
        {
            // Appends the links of all entries to the caller's list without clearing it first.
            foreach (CBaseItem item in this.items)
            {
                item.GetLinks(ref links);
            }
        }
        /// <summary>
        /// Liste Kindknoten
        /// </summary>
        /// <returns>Liste</returns>
        public CPluginListItems GetChilds()
        {
            CPluginListItems items = new CPluginListItems();
            // Sorting is off so the tree shows the list order that MoveChildUp and MoveChildDown
            // change.
            items.Sort = false;
            foreach (CMsgArchiv item in this.items)
            {
                items.Items.Add(new CPluginListItem(item.ID, item));
            }
            return items;
        }
        /// <summary>
        /// Auswahl im Grid geändert/bestätigt
        /// </summary>
        /// <param name="child">Kindknoten</param>
        /// <param name="fields">Felder Grid</param>
        public void OnSelectChild(CPluginListItem child, CGridFields fields)
        {
            fields.HelpTopic = "/html/lines.html";
            // A tag that is not a CBaseItem shows only the help topic, with no fields.
            if (child.Tag is CBaseItem)
                (child.Tag as CBaseItem).AppendFields(fields);
        }
        /// <summary>
        /// Neuen Eintrag erstellen
        /// </summary>
        /// <returns>Kindknoten</returns>
        public CPluginListItem CreateChild()
        {
            // The new entry gets the next Sequence ID and is appended at the end.
            CBaseItem item = new CMsgArchiv(this.imageManager);
            this.items.Add(item);
            return new CPluginListItem(item.ID, item);
        }
        /// <summary>
        /// Eintrag löschen
        /// </summary>
        /// <param name="child">Kindknoten</param>
        /// <returns>true/false</returns>
        public bool DeleteChild(CPluginListItem child)
        {
            if ((child != null) && (child.Tag != null))
            {
                // A tag of another type becomes null, and Remove(null) then returns false; the
                // result tells whether the entry was actually in the list.
                CMsgArchiv item = child.Tag as CMsgArchiv;
                return this.items.Remove(item);
            }
            return false;
        }
        /// <summary>
        /// Item im Tab Seiten Explorer geändert
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="type">Änderungsart</param>
        public void OnItemChanged(CHsBase item, ItemChangedTypes type)
        {
            return;
        }
        /// <summary>
        /// Prüfen vor der Übertragung ins System
        /// </summary>
        /// <returns>true/false</returns>
        public bool Validate(ref List<CPluginErrorItem> errors)
        {
            // No checks are made; the error list is left untouched and validation always passes.
            return true;
        }
        /// <summary>
        /// Freigaben
        /// </summary>
        public void Free()
        {
            return;
        }
        /// <summary>
        /// Bewege Item hoch
        /// </summary>
        /// <param name="child">Item</param>
        public void MoveChildUp(CPluginListItem child)
        {
            // Tags of other types are ignored.
            if ((child.Tag == null) || !(child.Tag is CBaseItem))
                return;
            CBaseItem item = child.Tag as CBaseItem;
            int index = this.items.IndexOf(item);
            // Index 0 (already first) or -1 (not found) leaves the list as it is; at index 2 the
            // item is removed and reinserted at 1, swapping places with its predecessor.
            if (index > 0)
            {
                this.items.Remove(item);
                this.items.Insert(index - 1, item);
            }
        }
        /// <summary>
        /// Bewege Item runter
        /// </summary>
        /// <param name="child">Item</param>
        public void MoveChildDown(CPluginListItem child)
        {
            if ((child.Tag == null) || !(child.Tag is CBaseItem))
                return;
            CBaseItem item = child.Tag as CBaseItem;
            int index = this.items.IndexOf(item);
            // With 3 items, index 1 moves to 2; the last index (2) and -1 leave the list as it is.
            if ((index >= 0) && (index < this.items.Count - 1))
            {
                this.items.Remove(item);
                this.items.Insert(index + 1, item);
            }
        }
        /// <summary>
        /// Alle benötigten Felder erstellen
        /// </summary>
        /// <param name="fields">Felder</param>
        public void OnSelectNode(CGridFields fields)
        {
            // The root node shows only the reload field.
            fields.HelpTopic = "/html/index.html";
            fields.Fields.Add(this.reloadField);
        }
        /// <summary>
        /// Grid Änderung übernehmen
        /// </summary>
        public void OnGridChanged()
        {
            return;
        }
        /// <summary>
        /// Kann Kindknoten hinzufügen
        /// </summary>
        /// <returns>true/false</returns>
        public bool CanAddChilds()
        {
            return true;
        }
        /// <summary>
        /// Kann Kindknoten löschen
        /// </summary>
        /// <returns>true/false</returns>
        public bool CanDeleteChilds()
        {
            // Deleting is offered only while at least one entry exists.
            return this.items.Count > 0;
        }
        /// <summary>
        /// Kann Kindknoten bewegen
        /// </summary>
        /// <returns>true/false</returns>
        public bool CanMoveChilds()
        {
            return true;
        }

        /// <summary>
        /// Kann Element per Drag&Drop eingefügt werden
        /// </summary>
        /// <param name="destination">Ziel Explorer/Grid</param>
        /// <param name="item">Item</param>
        /// <param name="fieldID">Ziel Feld</param>
        /// <returns>true/false</returns>
        public bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID)
        {
            // Explorer drops are checked against the target field; other destinations than the two
            // listed are refused.
            switch (destination)
            {
                case DragDropDestination.Explorer:
                    return CheckDropTarget(item, fieldID);
                case DragDropDestination.ExplorerList:
                    // Baustein Meldungsarchivobjekt
                    return (item != null) && (item.ItemType == 16300);
            }
            return false;
        }
        /// <summary>
        /// Übernehme per Drag&Drop eingefügtes Element
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="fieldID">Ziel Feld</param>
        public void DropOverGrid(CHsBase item, int fieldID)
        {
            // The entry list and target field are passed on, so the helper works directly on this
            // list.
            DragDropUtils.DropOverGrid(this.items, item, fieldID);
            return;
        }
        /// <summary>
        /// Erstelle Item aus Drag&Drop im Explorer/Liste Grid
        /// </summary>
        /// <param name="item">Baustein</param>
        /// <returns>Liste Knoten</returns>
        public CPluginListItem DropOverList(CHsBase item)
        {
            // Uses the same type check as CanDrop, so every drop accepted there produces an entry
            // here.
            if ((item != null) && (item.ItemType == 16300))
            {
                CMsgArchiv newItem = new CMsgArchiv(this.imageManager);
                // The new entry gets a fresh Sequence ID of its own; only its archive link takes
                // the ID of the dropped item.
                newItem.Archive.SetID(item.ID);
                this.items.Add(newItem);
                return new CPluginListItem(newItem.ID, newItem);
            }
            // A refused drop returns null and adds nothing.
            return null;
        }
        /// <summary>
        /// Prüfe Ziel
        /// </summary>
        /// <param name="item">Baustein</param>
        /// <param name="fieldID">Ziel Feld</param>
        /// <returns>true/false</returns>
        private bool CheckDropTarget(CHsBase item, int fieldID)
        {
            // Delegates to the shared helper with the current entry list.
            return DragDropUtils.CheckDropTarget(this.items, item, fieldID);
        }
    }
}
