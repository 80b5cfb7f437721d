/*
 * Collects project objects into an in-memory XML library and writes that library out as a bundle
 * file. AddObject exports an object to an XmlElement and rewrites numeric reference attributes
 * into "FullPath|ID|#Object-Type:#TypeName" strings. It then files the element in _bib under a
 * plural group tag and its id, and recurses through resolveUp and resolveDown to pull in parents
 * and linked or contained objects. Init must run first, because the resolve steps look up related
 * objects in the map it stores. RemoveObject, EditObject and Purge change _bib, and WriteBundle
 * serializes it to bundle.xml in a BibZip working folder and zips that folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using de.cyteza.config_net;
using de.cyteza.config_net.data;
using de.cyteza.config_framework;
using de.cyteza.config_lib;
namespace de.cyteza.bundle_plugin
{
	/// <summary>
	/// Zentrale Klasse des Importers
	/// </summary>
    public class CExport : CImport, IBundlePlugin
    {
        /// <summary>
        /// The outer key is the group tag (for example "rooms" or "devices") and the inner key is
        /// the element's id attribute. The getter returns the live dictionary itself, so changes
        /// made through it change what WriteBundle writes.
        /// </summary>
        public Dictionary<string, Dictionary<int,XmlElement>> bib { get { return this._bib; } }
        private Dictionary<string, Dictionary<int, XmlElement>> _bib = new Dictionary<string,Dictionary<int,XmlElement>>();
    
        /// <summary>
        /// Owner document for every exported element and for copies made with ImportNode. It is not
        /// written out itself; WriteBundle writes only the elements stored in _bib.
        /// </summary>
        private XmlDocument _doc = new XmlDocument();
        /// <summary>
        /// Set by Init: all project objects grouped by ItemType. resolveDown and resolveUp search
        /// it for children and parents by PID and ID, so those branches need Init to have run
        /// first.
        /// </summary>
        private Dictionary<int, List<CMetaObject>> _items;
        /// <summary>
        /// Used by WriteBundle only when no target path is passed in.
        /// </summary>
        private SaveFileDialog ofdBundle = new SaveFileDialog();

        /// <summary>
        /// Group names for tags that do not just take an "s". "floor" shares "rooms" with room
        /// elements, and "menu" and "page" share "menues". Any other tag gets "s" appended, so
        /// "device" becomes "devices".
        /// </summary>
        private Dictionary<string, string> _taglist = new Dictionary<string, string>() { { "floor", "rooms" },{"mytouchbtns","mytouch"},{"menu","menues"},{"page","menues"} };
        /// <summary>
        /// Constructor
        /// </summary>
        public CExport()
        {
            this.ofdBundle.DefaultExt = "*.qclib";
            this.ofdBundle.Filter = "*.qclib|*.qclib|Alle Dateien|*.*";
        }
        /// <summary>
        /// Initialisieren des Importers
        /// </summary>
        /// <param name="items">Parameter im Format Punkt-Paar... sleber lesen darin</param>
        /// <param name="lang">Sprache nach ISO-639-1 , z.B "de" oder "en"</param>
        /// <returns>übersetzter Meldungstext zum Laden des Bundles</returns>
        public string Init(object items, string lang = "de")
        {
            // The cast throws InvalidCastException for any other object type. A null argument
            // passes the cast and leaves _items null.
            this._items = (Dictionary<int, List<CMetaObject>>)items;
            // Sets the language on the shared translator singleton, which affects every later
            // Translate call made through it.
            CTranslate.Instance.Lang = lang;
            return CTranslate.Instance.Translate("#bundle_load");
        }
        /// <summary>
        /// Fragt nach dem Objekt, ob es exportiert werden darf, bzw. ob dem Export-Prozess der Type bekannt ist.
        /// </summary>
        /// <param name="type">ItemType des CMetaObjects</param>
        /// <returns>true, wenn es exportiert werden darf</returns>
        public bool isExportAllowed(int type)
        {
            // Every ItemType is accepted; the type argument is not consulted.
            return true;
        }
        /// <summary>
        /// Übersetzt einen Key in einen Text
        /// </summary>
        /// <param name="key">#key</param>
        /// <param name="lang">null, wenn die  Sprache von "Init()" gelten sollen, oder eine spezielle Spache z.B. "de"</param>
        public string Translate(string key, string lang = null)
        {
            return CTranslate.Instance.Translate(key, lang);
        }
        /// <summary>
        /// Fügt ein Object hinzu
        /// </summary>
        /// <param name="obj">CMetaObject</param>
        /// <param name="up">ist die Option aktiv, dann werden alle Eltern mit in die Bibliothek aufgenommen</param>
        /// <param name="down">ist die Option aktiv, dann werden alle Kinder mit in die Bibliothek aufgenommen</param>
        /// <returns>gibt die Id, mit der das Object gespeichert wird</returns>
public int AddObject(object obj,bool up=false,bool down=true)
        {
            // Stays 0 when obj is null, when XmlExport returns null, or when the parent test below
            // skips the export, so callers get 0 in those cases.
            int retVal = 0;
            // A non-CMetaObject argument throws InvalidCastException here. A null argument stays
            // null, and then the method only logs.
            CMetaObject mobj = (CMetaObject)obj;
            if (mobj != null)
            {
                // The object itself is exported only if it has no parent, or if up is false and
                // its ItemType is not 999010. Otherwise resolveUp below exports a clone of the
                // parent that holds this object as its only child. Example: a room with a parent
                // and up=true skips this block, and the clone of its parent is added instead.
                if (mobj.Parent == null || (!up && mobj.ItemType != 999010)) //fuer den Export von Funktionen brauchen wir den Raum nicht
                {
                    // XmlExport builds the element in _doc; a null result skips all library
                    // handling.
                    XmlElement xel = mobj.XmlExport(_doc);
                    if (xel != null)
                    {
                        string tag_type = xel.Name;
                        // The id attribute becomes both the return value and the inner library
                        // key. If the attribute is missing, GetAttribute gives an empty string,
                        // and Convert.ToInt32 throws FormatException, which is not caught here.
                        retVal = Convert.ToInt32(xel.GetAttribute("id"));

                        // Every device attribute whose name starts with "tpl_" and whose value is
                        // not "-" is read as a template item id and replaced by a path string that
                        // can be resolved later. Example: value "42" resolving to an item becomes
                        // "<FullPath>|42|#Object-Type:#<class name>".
                        if (xel.Name.Equals("device"))//Behandlung für die Slots
                        {
                            foreach (XmlAttribute attr in xel.Attributes)
                            {
                                if (attr.Name.StartsWith("tpl_") && attr.Value != "-")
                                {
                                    string hsn_string = string.Empty;
                                    CMetaObject mobj_templ = null;
                                    CMetaObject mobj_templ_old = null;
                                    // A non-numeric value or a failing lookup is swallowed, which
                                    // leaves the template variables null.
                                    try
                                    {
                                        int id=0;

                                        id = Convert.ToInt32(attr.Value);
                                        mobj_templ_old = CHsProject.Project.GetItemByID(id, false);
                                        mobj_templ = CHsProject.Project.GetHs3Item(id);
                                    }
                                    catch { }
                                    // Resolved through GetHs3Item, the attribute gets the path
                                    // string. Found only through GetItemByID, it is marked with a
                                    // leading "-", so "42" becomes "-42". Found by neither, it is
                                    // left unchanged.
                                    if (mobj_templ != null)
                                    {

                                        hsn_string = mobj_templ.FullPath.ToString()+"|"+mobj_templ.ID.ToString()+"|#Object-Type:#"+mobj_templ.GetType().Name;
                                        attr.Value = hsn_string;
                                    }
                                    else if (mobj_templ_old != null)//Wenn die Vorlage nicht gefunden wurde, Markierung vornehmen
                                    {
                                        attr.Value = "-"+attr.Value;
                                    }
                                }
                            }
                        }
                        // Any attribute whose name starts with "co" is treated as an item id.
                        // Unlike the tpl_ handling above, a value that cannot be resolved is
                        // cleared to an empty string rather than kept or marked.
                        if (xel.Name.Equals("roomdevice") || xel.Name.Equals("functiondevice"))//Zusatzbehandlung Verbindung  zu COs 
                        {
                            foreach (XmlAttribute attr in xel.Attributes)
                            {
                                if (attr.Name.StartsWith("co") && attr.Value != "-")
                                {
                                    string hsn_string = string.Empty;
                                    CMetaObject mobj_templ = null;
                                    try
                                    {
                                        int id = 0;

                                        id = Convert.ToInt32(attr.Value);
                                        mobj_templ = CHsProject.Project.GetHs3Item(id);
                                    }
                                    catch { }
                                    if (mobj_templ != null)
                                    {

                                        hsn_string = mobj_templ.FullPath.ToString()+"|"+mobj_templ.ID.ToString()+"|#Object-Type:#"+mobj_templ.GetType().Name;
                                        attr.Value = hsn_string;
                                    }
                                    else
                                    {
                                        attr.Value = string.Empty;
                                    }
                                }
                            }
                        }

                        // Rewrites the "co" attribute of each mytouchbtn element matched by the
                        // absolute XPath //mytouchbtn; values that cannot be resolved are cleared.
                        if (xel.Name.Equals("mytouchbtns"))//Zusatzbehanldung Verbindung zu COs
                        {
                            foreach (XmlElement xelCo in xel.SelectNodes("//mytouchbtn"))
                            {
                                XmlAttribute attrCo = xelCo.Attributes["co"];
                                if (attrCo != null && attrCo.Value != "-")
                                {
                                    string hsn_string = string.Empty;
                                    CMetaObject mobj_templ = null;
                                    try
                                    {
                                        int id = 0;

                                        id = Convert.ToInt32(attrCo.Value);
                                        mobj_templ = CHsProject.Project.GetHs3Item(id);
                                    }
                                    catch { }
                                    if (mobj_templ != null)
                                    {

                                        hsn_string = mobj_templ.FullPath.ToString() + "|" + mobj_templ.ID.ToString() + "|#Object-Type:#" + mobj_templ.GetType().Name;
                                        attrCo.Value = hsn_string;
                                    }
                                    else
                                    {
                                        attrCo.Value = string.Empty;
                                    }
                                }
                            }
                        }

                        // Menu reference attributes are those named exactly "co", starting with
                        // "co_" or ending with "_co"; each gets the same resolve-or-clear rewrite.
                        if (xel.Name.Equals("menu"))//Zusatzbehandlung Verbindung zu COs
                        {
                            foreach (XmlAttribute attrCo in xel.Attributes)
                            {
                                if (attrCo.Name.Equals("co") || attrCo.Name.StartsWith("co_") || attrCo.Name.EndsWith("_co"))
                                {
                                    if (attrCo.Value != "-" && attrCo != null)
                                    {
                                        string hsn_string = string.Empty;
                                        CMetaObject mobj_templ = null;
                                        try
                                        {
                                            int id = 0;

                                            id = Convert.ToInt32(attrCo.Value);
                                            mobj_templ = CHsProject.Project.GetHs3Item(id);
                                        }
                                        catch { }
                                        if (mobj_templ != null)
                                        {

                                            hsn_string = mobj_templ.FullPath.ToString() + "|" + mobj_templ.ID.ToString() + "|#Object-Type:#" + mobj_templ.GetType().Name;
                                            attrCo.Value = hsn_string;
                                        }
                                        else
                                        {
                                            attrCo.Value = string.Empty;
                                        }
                                    }
                                }
                            }
                        }

                        // Terminal reference attributes are "co" and those starting with "co_";
                        // values that cannot be resolved are cleared.
                        if (xel.Name.Equals("terminal"))//Zusatzbehandlung für User Tasten
                        {
                            foreach (XmlAttribute attr in xel.Attributes)
                            {
                                if (attr.Name.Equals("co") || attr.Name.StartsWith("co_"))
                                {
                                    if (attr.Value != "-" && attr != null)
                                    {
                                        string hsn_string = string.Empty;
                                        CMetaObject mobj_templ = null;
                                        try
                                        {
                                            int id = 0;

                                            id = Convert.ToInt32(attr.Value);
                                            mobj_templ = CHsProject.Project.GetHs3Item(id);
                                        }
                                        catch { }
                                        if (mobj_templ != null)
                                        {

                                            hsn_string = mobj_templ.FullPath.ToString() + "|" + mobj_templ.ID.ToString() + "|#Object-Type:#" + mobj_templ.GetType().Name;
                                            attr.Value = hsn_string;
                                        }
                                        else
                                        {
                                            attr.Value = string.Empty;
                                        }
                                    }
                                }
                            }
                        }

                        // A plugin first gets its co attributes rewritten, then its own
                        // configuration file is embedded below it.
                        if (xel.Name.Equals("plugin"))
                        {
                            foreach (XmlAttribute attr in xel.Attributes)
                            {
                                if (attr.Name.Equals("co") || attr.Name.StartsWith("co_"))
                                {
                                    if (attr.Value != "-")
                                    {
                                        string hsn_string = string.Empty;
                                        CMetaObject mobj_templ = null;
                                        try
                                        {
                                            int id = 0;

                                            id = Convert.ToInt32(attr.Value);
                                            mobj_templ = CHsProject.Project.GetHs3Item(id);
                                        }
                                        catch { }
                                        if (mobj_templ != null)
                                        {

                                            hsn_string = mobj_templ.FullPath.ToString() + "|" + mobj_templ.ID.ToString() + "|#Object-Type:#" + mobj_templ.GetType().Name;
                                            attr.Value = hsn_string;
                                        }
                                        else
                                        {
                                            attr.Value = string.Empty;
                                        }
                                    }
                                }
                            }
                            // Declared outside the try so the catch block can close a reader left
                            // open by a failure.
                            XmlTextReader reader = null;
                            try
                            {
                                string parent = xel.GetAttribute("parent") ?? string.Empty;
                                string child = xel.GetAttribute("id") ?? string.Empty;
                                // Built from the element's parent and id attributes. Example:
                                // parent "3" and id "17" give quadconfig\plugins\3_17.xml below
                                // the project path.
                                string pluginFile = @"quadconfig\plugins\" + parent + "_" + child + ".xml";
                                string linksFile = @"quadconfig\plugins\links.xml";
                                string pluginPath = Path.Combine(CHsProject.Project.ProjectPath, pluginFile);
                                string linksPath = Path.Combine(CHsProject.Project.ProjectPath, linksFile);
                                // Holds the id values of every link element in links.xml. Only
                                // attribute values in the plugin file that match one of these ids
                                // are rewritten as references.
                                List<string> linksIds = new List<string>();

                                // Without links.xml the list stays empty, so no plugin attributes
                                // are rewritten, but the plugin file is still embedded.
                                if (File.Exists(linksPath))
                                {
                                    reader = new XmlTextReader(linksPath);
                                    if (reader != null)
                                    {
                                        // No external resources such as DTDs are fetched while
                                        // loading, and whitespace-only nodes are skipped.
                                        reader.XmlResolver = null;
                                        reader.WhitespaceHandling = WhitespaceHandling.None;
                                        reader.MoveToContent();
                                        XmlDocument tempXmlDoc = new XmlDocument();
                                        tempXmlDoc.Load(reader);
                                        reader.Close();
                                        // A root other than "links" raises an ArgumentException.
                                        // The catch below shows it in a message box, and the
                                        // plugin file is then not embedded.
                                        if (tempXmlDoc.DocumentElement.Name != "links")
                                        {
                                            throw new ArgumentException(CTranslate.Instance.Translate("#bundle_not_links_error"));
                                        }
                                        foreach(XmlNode node in tempXmlDoc.DocumentElement.SelectNodes("//link"))
                                        {
                                            // A link element without an id contributes an empty
                                            // string, because GetAttribute returns "" for a
                                            // missing attribute.
                                            linksIds.Add(((XmlElement)node).GetAttribute("id") ?? "");
                                        }
                                        reader.Close();
                                        // Cleared so the catch block does not close this reader
                                        // again once the next file is opened.
                                        reader = null;
                                    }
                                }
                                
                                if (File.Exists(pluginPath))
                                {
                                    reader = new XmlTextReader(pluginPath);
                                    if (reader != null)
                                    {
                                        reader.XmlResolver = null;
                                        reader.WhitespaceHandling = WhitespaceHandling.None;
                                        reader.MoveToContent();
                                        XmlDocument tempXmlDoc = new XmlDocument();
                                        tempXmlDoc.Load(reader);
                                        reader.Close();
                                        // The plugin file must have a "project" root; any other
                                        // root aborts the embedding through the catch below.
                                        if (tempXmlDoc.DocumentElement.Name != "project")
                                        {
                                            throw new ArgumentException(CTranslate.Instance.Translate("#bundle_not_plugin_error"));
                                        }
                                        // ImportNode makes a deep copy owned by xel's document,
                                        // which is required before it can be appended to xel.
                                        XmlNode pluginNode = xel.OwnerDocument.ImportNode(tempXmlDoc.DocumentElement, true);
                                        // Every attribute of every element in the copied tree is
                                        // checked. Example: with link id "55" in links.xml, an
                                        // attribute value "55" becomes the resolved path string,
                                        // or an empty string if no item is found.
                                        foreach (XmlNode n in pluginNode.SelectNodes("//*"))
                                        {
                                            foreach (XmlAttribute attr in n.Attributes)
                                            {
                                                if (linksIds.Contains(attr.Value) && attr.Value != "-")
                                                {
                                                    string hsn_string = string.Empty;
                                                    CMetaObject mobj_templ = null;
                                                    try
                                                    {
                                                        int id = 0;

                                                        id = Convert.ToInt32(attr.Value);
                                                        mobj_templ = CHsProject.Project.GetHs3Item(id);
                                                    }
                                                    catch { }
                                                    if (mobj_templ != null)
                                                    {
                                                        hsn_string = mobj_templ.FullPath.ToString() + "|" + mobj_templ.ID.ToString() + "|#Object-Type:#" + mobj_templ.GetType().Name;
                                                        attr.Value = hsn_string;
                                                    }
                                                    else
                                                    {
                                                        attr.Value = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                        // The whole copied project tree becomes the last child of
                                        // the plugin element.
                                        xel.AppendChild(pluginNode);
                                        reader.Close();
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // Any failure while reading either file leaves the plugin element
                                // in the library with its rewritten co attributes but without the
                                // embedded file; the error is shown, not thrown.
                                if (reader != null) { reader.Close(); }
                                MessageBox.Show(e.Message,CTranslate.Instance.Translate("#bundle_load_plugin_error"));
                            }
                        }
                        // Example: "floor" maps to "rooms", while "terminal" becomes "terminals".
                        if (this._taglist.ContainsKey(tag_type))
                        {
                            tag_type = this._taglist[tag_type];
                        }
                        else
                        {
                            tag_type += "s";
                        }
                        // An element added again under the same group and id is merged rather than
                        // simply replaced. Children of the stored element whose id is not found
                        // through the XPath lookup in the new element are copied over, and then
                        // the new element takes the stored element's place.
                        if (this._bib.ContainsKey(tag_type))
                        {
                            if (this._bib[tag_type].ContainsKey(retVal))
                            {
                                if (this._bib[tag_type][retVal].HasChildNodes)//vorhandene Kinder Knoten hinzufügen
                                {
                                    foreach (XmlNode xn in this._bib[tag_type][retVal].ChildNodes)
                                    {
                                        // ImportNode copies the child, which leaves the old
                                        // element's ChildNodes unchanged while the loop runs.
                                        XmlNode newChild = _doc.ImportNode(xn, true);
                                        string id = ((XmlElement)xn).GetAttribute("id");
                                        // Example: the first parent clone holds room 5 and the
                                        // second holds room 6. Room 5 is not found in the new
                                        // element, so it is appended, and the stored element ends
                                        // up with both rooms.
                                        XmlNode found = xel.SelectSingleNode("//*[@id = '" + id + "']");
                                        if (found == null)
                                        {
                                            xel.AppendChild(newChild);
                                        }
                                    }
                                }
                                this._bib[tag_type][retVal] = xel;//überschreiben
                            }
                            else
                            {
                                this._bib[tag_type].Add(retVal, xel);
                            }
                        }
                        else
                        {
                            // The first element of a new group creates that group's inner
                            // dictionary.
                            this._bib[tag_type] = new Dictionary<int, XmlElement>();
                            this._bib[tag_type].Add(retVal, xel);
                        }
                    }
                }
            }
            // resolveUp climbs one level per call. Its own AddObject call uses up=true, so the
            // climb continues for each further parent. ItemType 999010 always climbs, whatever up
            // is.
            if (mobj != null && (up || mobj.ItemType == 999010))
            {
                this.resolveUp(mobj);
            }
            // Resolves links from the object and from each of its direct children. Every object
            // added there uses down=true, so links are followed on through the whole chain.
            if (mobj != null & down)
            {
                this.resolveDown(mobj);
                foreach (CMetaObject nmobj in mobj.Childs)
                {
                    this.resolveDown(nmobj);
                }
            }
            // Logged on every call, including skipped or null objects; Convert.ToString(null)
            // yields an empty string.
            CLog.Msg.Log(Convert.ToString(obj)+" "+CTranslate.Instance.Translate("#bundle_added"));

            return retVal;
        }

        /// <summary>
        /// Dispatches on ItemType and adds every related object it finds through AddObject. Most of
        /// these calls use up=false and down=true, so each new object is resolved further in turn.
        /// </summary>
        private void resolveDown(CMetaObject el)
        {
            int type = 999006;
            // A room that is a floor pulls in every room in _items whose PID equals the floor's
            // ID. The && means the CQuadRoom cast only runs once the type matches.
            if (el.ItemType == type && ((CQuadRoom)el).IsFloor)//Räume unter Etagen
            {
                if (this._items.ContainsKey(type))
                {
                    foreach (CQuadRoom bm in _items[type])
                    {
                        if (bm.PID == el.ID)
                        {
                            AddObject(bm, false, true);
                        }
                    }
                }
            }
            if (el.ItemType == 999010)
            {
                // The linked device is added. A null Destination casts to null, and AddObject then
                // only logs.
                CQuadDevice dev = (CQuadDevice)((CQuadFunctionDevice)el).Device.Destination;
                AddObject(dev, false, true);
            }
            // For ItemType 999007 the linked device is added first. Then every ItemType 999010
            // object whose Device id equals that device's ID is added with up=true and down=false,
            // so resolveUp also brings in its parents.
            if (el.ItemType == 999007)//Geräte unter RoomDevices
            {
                CQuadDevice dev = (CQuadDevice)((CQuadRoomDevice)el).Device.Destination;
                AddObject(dev, false, true);

                int type_func = 999010;
                if (dev != null && this._items.ContainsKey(type_func))
                {
                    foreach (CMetaObject obj in _items[type_func])
                    {
                        CQuadFunctionDevice func = (CQuadFunctionDevice)obj;
                        if (func.Device.GetID() == dev.ID)
                        {
                            AddObject(func, true, false);
                        }
                    }
                }
            }
            else if (el.ItemType == 999005)//Devices Slots
            {
                // Each slot's linked destination is added when both the link and its destination
                // are set.
                foreach (CQuadDeviceSlot slot in ((CQuadDevice)el).Slots)
                {
                    if (slot.Link != null && slot.Link.Destination != null)
                    {
                        AddObject(slot.Link.Destination, false, true);
                    }
                }
            }
            else if (el.ItemType == 999012)//Mytouch
            {
                // Each child is cast to CQuadMyTouchItem, so a child of another class throws
                // InvalidCastException. Only children with ItemType 999013 have their room, floor,
                // plugin and function links added.
                foreach (CMetaObject obj in (el as CQuadMyTouch).Childs)
                {
                    CQuadMyTouchItem ch = (CQuadMyTouchItem)obj;
                    if (ch!=null && ch.ItemType== 999013)
                    {
                        if (ch.Room != null && ch.Room.Destination != null)
                        {
                            AddObject(ch.Room.Destination, false, true);
                        }
                        if (ch.Floor != null && ch.Floor.Destination != null)
                        {
                            AddObject(ch.Floor.Destination, false, true);
                        }
                        if (ch.Plugin1 != null && ch.Plugin1.Destination!=null)
                        {
                            AddObject(ch.Plugin1.Destination, false, true);
                        }
                        if (ch.Plugin2 != null && ch.Plugin2.Destination != null)
                        {
                            AddObject(ch.Plugin2.Destination, false, true);
                        }
                        if (ch.Function != null && ch.Function.Destination != null)
                        {
                            AddObject(ch.Function.Destination, false, true);
                        }
                    }	
                }
            }
            else if (el.ItemType == 999008)//Menu
            {
                // Adds the same five link destinations as the MyTouch items.
                CQuadMenu qmenu = el as CQuadMenu;
                if (qmenu != null && qmenu.ItemType == 999008)
                {
                    if (qmenu.Room != null && qmenu.Room.Destination != null)
                    {
                        AddObject(qmenu.Room.Destination, false, true);
                    }
                    if (qmenu.Floor != null && qmenu.Floor.Destination != null)
                    {
                        AddObject(qmenu.Floor.Destination, false, true);
                    }
                    if (qmenu.Plugin1 != null && qmenu.Plugin1.Destination != null)
                    {
                        AddObject(qmenu.Plugin1.Destination, false, true);
                    }
                    if (qmenu.Plugin2 != null && qmenu.Plugin2.Destination != null)
                    {
                        AddObject(qmenu.Plugin2.Destination, false, true);
                    }
                    if (qmenu.Function != null && qmenu.Function.Destination != null)
                    {
                        AddObject(qmenu.Function.Destination, false, true);
                    }

                    // A menu folder also pulls in every menu in _items whose PID equals its ID.
                    // Because those menus are added with down=true, nested folders are walked as
                    // well.
                    if (qmenu.IsMenuFolder && this._items.ContainsKey(999008))
                    {
                        foreach (CMetaObject obj in _items[999008])
                        {
                            CQuadMenu ch = (CQuadMenu)obj;
                            if (ch.PID == el.ID)
                            {
                                AddObject(ch, false, true);
                            }

                        }
                    }
                }
            }
            else if (el.ItemType == 999022)//Terminal
            {
                // Each of the four user shortcuts is added when its link and destination are set.
                CQuadTerminal ch = el as CQuadTerminal;
                if (ch.UserShortcut1 != null && ch.UserShortcut1.Destination != null)
                {
                    AddObject(ch.UserShortcut1.Destination, false, true);
                }
                if (ch.UserShortcut2 != null && ch.UserShortcut2.Destination != null)
                {
                    AddObject(ch.UserShortcut2.Destination, false, true);
                }
                if (ch.UserShortcut3 != null && ch.UserShortcut3.Destination != null)
                {
                    AddObject(ch.UserShortcut3.Destination, false, true);
                }
                if (ch.UserShortcut4 != null && ch.UserShortcut4.Destination != null)
                {
                    AddObject(ch.UserShortcut4.Destination, false, true);
                }
  
            }
        }

        /// <summary>
        /// Adds the parent level of el. If el has a Parent, a clone of the parent is built that
        /// holds el as its only child, and it is added with up=true and down=false. If el has no
        /// Parent, a room with a nonzero PID instead gets the room whose ID equals that PID added.
        /// </summary>
        private void resolveUp(CMetaObject el)
        {
            if (el.Parent != null)
            {
                // The caption is read before cloning and set again on the clone afterwards.
                string caption = el.Parent.Caption;
                CMetaObject mobj = el.Parent.MyClone(el.Parent.ID);
                // With only el as a child, the clone adds just this branch. The merge step in
                // AddObject then joins it with siblings added through other calls.
                mobj.ClearChilds();
                mobj.AddChild(el);
                mobj.Caption = caption;
                AddObject(mobj,true,false);
                mobj = null;
                // Only the first applicable parent source is used per call.
                return;
            }

            int type = 999006;
            // Example: a room with PID 4 and no Parent object makes the room with ID 4 in _items
            // be cloned and added.
            if (el.ItemType == type && el.PID!=0 && this._items.ContainsKey(type))
            {
                foreach (CQuadRoom bm in this._items[type])
                {
                    if (bm.ID == el.PID)
                    {
                        string caption = bm.Caption;
                        CMetaObject mobj = bm.MyClone(bm.ID);
                        mobj.Caption = caption;
                        AddObject(mobj, true, false);
                        mobj = null;
                        return;
                    }
                }
            }
        }

        public void Purge()
        {
            // Clearing happens only on a Yes answer; the outer Clear removes every group along
            // with its elements.
            if (MessageBox.Show(CTranslate.Instance.Translate("#bundle_ask_purge"),CTranslate.Instance.Translate("#bundle_ask_purge_head"), MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)==DialogResult.Yes)
            {
                this._bib.Clear();
                CLog.Msg.Log(CTranslate.Instance.Translate("#bundle_purged"));
            }
        }

        public void RemoveObject(int id)
        {
            // Only the first group that contains the id loses its entry; a group left empty stays
            // as a key, and WriteBundle then writes it as an empty element.
            foreach (KeyValuePair<string,Dictionary<int,XmlElement>> pair in this.bib)
            {
                if (pair.Value.ContainsKey(id))
                {
                    CLog.Msg.Log(pair.Value[id].GetAttribute("caption")+" "+CTranslate.Instance.Translate("#bundle_removed"));
                    pair.Value.Remove(id);
                    break;
                }
            }
            // A roomdevice with this id is also removed from every stored room element. The XPath
            // compares the id attribute numerically, and RemoveChild accepts only a direct child
            // of that room element.
            if (this.bib.ContainsKey("rooms"))//Zusatzbehandlung floorplan
            {
                foreach (KeyValuePair<int, XmlElement> pair in this.bib["rooms"])
                {
                    XmlNode xn = pair.Value.SelectSingleNode("//roomdevice[@id = "+id+"]");
                    if (xn != null)
                    {
                        pair.Value.RemoveChild(xn);
                    }
                }
            }
     
        }

        public void EditObject(int id, string attr, string value)
        {
            foreach (KeyValuePair<string, Dictionary<int, XmlElement>> pair in this.bib)
            {
                // Only the first group that contains the id is edited.
                if (pair.Value.ContainsKey(id))
                {
                    XmlElement el = pair.Value[id];
                    // The log entry is written before the attribute check, so it also appears when
                    // nothing is changed.
                    CLog.Msg.Log(el.GetAttribute("caption")+" "+CTranslate.Instance.Translate("#bundle_edited"));
                    // Only attributes that already exist are changed; an unknown name leaves the
                    // element untouched.
                    if (!el.HasAttribute(attr)){break;}
                    // Null is stored as an empty attribute value.
                    if (value == null) { value = ""; }
                    el.SetAttribute(attr, value);
                    break;
                }
            }
        }

        public void Manage()
        {
            // Opens the management form modally and passes in this exporter.
            FormManage fm = new FormManage(this);
            fm.ShowDialog();
        }

        /// <summary>
        /// Schreiben des BUndles
        /// </summary>
        /// <param name="name">Anzeigename des Bundles</param>
        /// <param name="pfad">Wenn null, dann fragt der Plugin per Filedialog nach dem Speicherort</param>
        public void WriteBundle(string name, string pfad = null)
        {
            // If the dialog is cancelled, pfad stays null and nothing is written.
            if (pfad == null)
            {
                if (this.ofdBundle.ShowDialog() == DialogResult.OK)
                {
                    pfad = this.ofdBundle.FileName;
                }
            }
            if (pfad != null)
            {
                // bundle.xml is written into the BibPath folder that CreateBib sets up, and
                // CreateBibZip then builds the bundle file from that folder.
                BibZip cbz = new BibZip(pfad,CHsProject.Project.ProjectPath);
                cbz.CreateBib();
                string xmlFile = Path.Combine(cbz.BibPath, "bundle.xml");
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                bool written = true;
                using (XmlWriter writer = XmlWriter.Create(xmlFile, settings))
                {

                    try
                    {
                        // The file gets the layout <bundle><info bundle_name=name/><group>stored
                        // elements…</group>…</bundle>, with one group element per _bib key in
                        // dictionary order.
                        writer.WriteStartElement("bundle");
                        writer.WriteStartElement("info");
                        writer.WriteAttributeString("bundle_name", name);
                        writer.WriteEndElement();
                        foreach (KeyValuePair<string, Dictionary<int, XmlElement>> pair in this._bib)
                        {
                            string tag = pair.Key;
                            Dictionary<int, XmlElement> dic = pair.Value;
                            writer.WriteStartElement(tag);
                            foreach (KeyValuePair<int, XmlElement> pair2 in dic)
                            {
                                // Each stored element is written with all its children, including
                                // merged children and embedded plugin trees.
                                pair2.Value.WriteTo(writer);
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                        writer.Flush();
                        CLog.Msg.Log(CTranslate.Instance.Translate("#bundle_exported"));
                    }
                    catch (Exception e)
                    {
                        // A failure is reported in a message box and clears the flag, so no zip is
                        // made from a partial file.
                        written = false;
                        MessageBox.Show(e.Message, CTranslate.Instance.Translate("#bundle_save_bundle_error"));
                    }
                    finally
                    {
                        writer.Close();
                    }
                }
                // The zip is built only after a successful write. RemoveBib runs in both cases,
                // but it is skipped if XmlWriter.Create or CreateBibZip throws, since it is not in
                // a finally block.
                if (written)
                {
                    cbz.CreateBibZip();
                }
                cbz.RemoveBib();
            }
        }
    }
}
