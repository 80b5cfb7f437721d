/*
 * Keeps an ordered list of camera archive entries for a configuration plugin, each pairing a
 * caption with a link to a message archive by its ID. The editor adds entries through CreateChild
 * or by dropping an archive item in DropOverList, reorders and deletes them, and edits them
 * through OnSelectChild. SaveToArray and LoadFromArray store the list as project/archive/camarchiv
 * XML. Write emits a separate project XML with view flags and one repeat per entry, and L10NKeys
 * exposes each caption under an ID-based key. Entry IDs come from a static counter shared by all
 * CKamArchiv instances.
 */
namespace kameraarchive_config
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using de.cyteza.config_framework;
    using de.cyteza.config_framework.Core.Util;

    internal class CKamArchiv
    {
        /// <summary>
        /// Next ID to hand out, shared across all instances; the constructor and the loader both
        /// advance it, so IDs stay distinct within a session.
        /// </summary>
        internal static int Sequence = 1;
        /// <summary>
        /// Pass false when the ID is supplied from stored data, as LoadFromArray does, so the
        /// counter is not advanced for a throwaway value.
        /// </summary>
        public CKamArchiv(bool createID = true)
        {
            if (createID) {ID = Sequence++;}
        }

        public int        ID { get; internal set; }
        /// <summary>
        /// Link to the message archive; only its ID is stored and exported, so this object always
        /// exists and callers never need a null check.
        /// </summary>
        public CPluginLinkCamArchive archiv {get; set;} = new CPluginLinkCamArchive();

        private string _caption     = "";
        private string _archid      = "";
        private string _path        = "";
        private int    _span        = 0;
        
        public string caption   {get { return _caption;   } set { _caption    = value; } }
        public string archid    {get { return _archid;    } set { _archid     = value; } }
        public string path      {get { return _path;      } set { _path       = value; } }
        public int    span      {get { return _span;      } set { _span       = value; } }
        
        public override string ToString() {return caption;}
    }

    public class CKameraarchive : ILocalizablePlugin, IPlugin, IWidgetProject
    {
        private List<CKamArchiv>   archList = new List<CKamArchiv>();

        #region ILocalizablePlugin Members
        /// <summary>
        /// Produces the exported project XML, which differs from the SaveToArray format: fixed view
        /// flags, then under datapoints/repeats one repeat element per entry in list order with
        /// archiveName and archiveId entries. On any exception the error is logged and data is set
        /// to null instead of a partial buffer.
        /// </summary>
        public void Write(out byte[] data)
        {
            try
            {
                using (MemoryStream mstream = new MemoryStream())
                {
                    using (XmlWriter xml = XmlWriter.Create(mstream))
                    {
                    xml.WriteStartElement("project");

                        xml.WriteElementString("api_version", "1.0");
                        xml.WriteStartElement("views");
                            xml.WriteElementString("homeserver",         "False");
                            xml.WriteElementString("homeserver_half",    "False");
                            xml.WriteElementString("homeserver_full",    "False");
                            xml.WriteElementString("homeserver_mobile",  "True");
                        xml.WriteEndElement();
                        xml.WriteStartElement("datapoints");
                            xml.WriteStartElement("repeats");
                            foreach(CKamArchiv k in archList)
                            {
                                xml.WriteStartElement("repeat");
                                xml.WriteAttributeString("id", "archives");
                                    WriteNodeEntry(xml, "config", "archiveName",  "string", k.caption);
                                    WriteNodeEntry(xml, "config", "archiveId",    "string", k.archiv.ID.ToString());
                                xml.WriteEndElement();
                            }
                            xml.WriteEndElement();
                        xml.WriteEndElement();
                    xml.WriteEndElement();
                    xml.Flush();
                    }
                    // Read only after the writer's using block has closed, so the buffered output
                    // is already in the stream.
                    data = mstream.ToArray();
                }
            }
            catch (Exception e)
            {
                CQConfig.FW.LogError("Write: " + e.Message);
                data = null;
            }
        }

        /// <summary>
        /// Writes one entry element whose attributes hold node, id and type, with the value as text
        /// content.
        /// </summary>
        void WriteNodeEntry(XmlWriter xml, string node, string id, string type, string value)
        {
            xml.WriteStartElement("entry");
            xml.WriteAttributeString("node", node);
            xml.WriteAttributeString("id",   id);
            xml.WriteAttributeString("type", type);
            xml.WriteString(value);
            xml.WriteEndElement();
        }


        /// <summary>
        /// Builds one row per entry: column 0 is the key made from the entry ID, column 1 the
        /// caption. For example, ID 3 with caption Gate gives "3.caption" and "Gate". An empty list
        /// yields a 0 by 2 array.
        /// </summary>
        public string[,] L10NKeys
        {
            get
            {
                string[,] res = new string[archList.Count, 2];
                for (int i = 0; i < archList.Count; i++)
                {
                    CKamArchiv el = archList[i];
                    res[i, 0] = el.ID + ".caption";
                    res[i, 1] = el.caption;
                }
                return res;
            }
        }


        public void Init(string _defaultLang, XmlReader _configXml, CPluginImageManager _pim)
        {
        }

        /// <summary>
        /// Reads camarchiv elements at any depth and appends them in document order without
        /// clearing archList, so loading twice duplicates entries. Null input does nothing, and an
        /// empty root element returns at once. If parsing fails partway, entries read before the
        /// error stay in the list and the error is logged.
        /// </summary>
        public void LoadFromArray(byte[] _data)
        {
            if (_data != null)
            {
                try
                {
                    using (XmlReader r = XmlReader.Create(new MemoryStream(_data)))
                    {
                        r.MoveToContent();
                        if (r.IsEmptyElement)
                            return;

                        while (r.Read())
                        {
                            if (r.NodeType == XmlNodeType.Element)
                            {
                                switch (r.Name)
                                {
                                    case "camarchiv":
                                    CKamArchiv k = new CKamArchiv(false);
                                    // The stored id goes through the shared helper together with
                                    // the counter by reference, so the helper can keep later IDs
                                    // from new entries clear of loaded ones.
                                    k.ID = ItemUtils.GetCommonID(r.GetAttribute("id"), ref CKamArchiv.Sequence);
                                    k.caption = r.GetAttribute("title");
                                    int archverID = 0;
                                    // A missing or non-numeric archid leaves archverID at 0, so
                                    // the link is set to ID 0 rather than an error being raised.
                                    Int32.TryParse(r.GetAttribute("archid"), out archverID);
                                    k.archiv.SetID(archverID);
                                    archList.Add(k);
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                CQConfig.FW.LogError("LoadFromArray: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Writes the format LoadFromArray reads back: project/archive/camarchiv elements with id,
        /// title and archid attributes, one per entry in list order. On failure it logs the error
        /// and returns null.
        /// </summary>
        public void SaveToArray(out byte[] data)
        {
            try
            {
                using (MemoryStream mstream = new MemoryStream())
                {
                    using (XmlWriter xml = XmlWriter.Create(mstream))
                    {
                    xml.WriteStartElement("project");
                        xml.WriteStartElement("archive");
                             foreach (CKamArchiv k in archList)
                             {
                              xml.WriteStartElement("camarchiv");
                               xml.WriteAttributeString("id", k.ID.ToString());
                               xml.WriteAttributeString("title", k.caption);
                               xml.WriteAttributeString("archid", k.archiv.ID.ToString());
                              xml.WriteEndElement();
                             }
                            xml.WriteEndElement();
                        xml.WriteEndElement();
                    xml.Flush();
                    xml.Close();
                    }

                    data = mstream.ToArray();
                }
            }
            catch (Exception e)
            {
                CQConfig.FW.LogError("SaveToArray: " + e.Message);
                data = null;
            }
        }

        /// <summary>
        /// Appends every entry's archive link to the caller's list, which must already exist;
        /// entries are not deduplicated.
        /// </summary>
        public void GetLinks(ref List<CPluginLink> _lst)
        {
            foreach (CKamArchiv k in archList)
            {
                _lst.Add(k.archiv);
            }
        }
        #endregion


        #region IPluginTreeView Members

        public CPluginListItems GetChilds()
        {
            CPluginListItems _res = new CPluginListItems();
            // Sorting is turned off so the tree shows archList order, which MoveChildUp and
            // MoveChildDown change.
            _res.Sort = false;
            foreach (CKamArchiv k in archList)
            {
                _res.Items.Add(new CPluginListItem(k.ID, k));
            }
            return _res;
        }

        /// <summary>
        /// Sets the help topic, and for an entry child adds two grid fields, caption and archive
        /// link, each bound to the entry with a property name. A child whose Tag is not a
        /// CKamArchiv gets only the help topic.
        /// </summary>
        public void OnSelectChild(CPluginListItem _child, CGridFields cfg)
        {
             cfg.HelpTopic = "/html/lines.html";
             CKamArchiv cur = _child.Tag as CKamArchiv;
             if (cur != null)
             {
                 cfg.Fields.Add(new CGridFieldStandard(0, CQConfig.FW.Translate("#0-7_camarch_caption"),       CQConfig.FW.Translate("#0-7_camarch_caption_comment"), cur, "caption"));
                 cfg.Fields.Add(new CGridFieldMsgArchive(1, CQConfig.FW.Translate("#0-7_camarch_msgarchiv"),   CQConfig.FW.Translate("#0-7_camarch_msgarchiv_comment"), cur, "archiv"));
             }
        }
        /// <summary>
        /// A new entry takes the next counter ID, has an empty caption and an archive link that was
        /// never set, and is appended at the end.
        /// </summary>
        public CPluginListItem CreateChild()
        {
            CKamArchiv cur = new CKamArchiv();
            archList.Add(cur);
            return new CPluginListItem(cur.ID, cur);
        }

        /// <summary>
        /// Returns whether an entry was actually removed; a Tag of another type casts to null, and
        /// Remove(null) returns false because only non-null entries are ever added.
        /// </summary>
        public bool DeleteChild(CPluginListItem _child)
        {
            if ((_child != null) && (_child.Tag != null))
            {
                CKamArchiv r = _child.Tag as CKamArchiv;
                return archList.Remove(r);
            }
            return false;
        }

        public void OnItemChanged(CHsBase _item, ItemChangedTypes _type)
        {
        }

        public bool Validate(ref List<CPluginErrorItem> _lst)
        {
            return true;
        }



        public void Free()
        {
        }

        /// <summary>
        /// _child must not be null, since its Tag is read directly. For example, moving B in
        /// [A,B,C]: ix is 1, removal leaves [A,C], and inserting at 0 gives [B,A,C]. The first
        /// entry stays put.
        /// </summary>
        public void MoveChildUp(CPluginListItem _child)
        {
            CKamArchiv r = _child.Tag as CKamArchiv;
            if(archList.Contains(r))
            {
                int ix = archList.IndexOf(r);
                if(ix > 0)
                {
                    archList.Remove(r);
                    archList.Insert(ix - 1, r);
                }
            }
        }

        /// <summary>
        /// Moving B in [A,B,C]: ix is 1, removal leaves [A,C], and inserting at 2 gives [A,C,B].
        /// The last entry stays put because ix + 1 equals Count.
        /// </summary>
        public void MoveChildDown(CPluginListItem _child)
        {
            CKamArchiv r = _child.Tag as CKamArchiv;
            if (archList.Contains(r))
            {
                int ix = archList.IndexOf(r);
                if (ix + 1 < archList.Count)
                {
                    archList.Remove(r);
                    archList.Insert(ix + 1, r);
                }
            }
        }

        #endregion

        #region IPluginNode Members

        public void OnSelectNode(CGridFields _fields)
        {
             _fields.HelpTopic = "/html/index.html";
        }

        public void OnGridChanged() {
        }
        #endregion

        #region IPluginAddChilsChanger Members

        public bool CanAddChilds()
        {
            return true;
        }

        /// <summary>
        /// Deletion is offered only while at least one entry exists.
        /// </summary>
        public bool CanDeleteChilds()
        {
            return archList.Count > 0;
        }

        public bool CanMoveChilds()
        {
            return true;
        }
        #endregion

        #region IDragDrop Members

        /// <summary>
        /// Accepts only items dropped on the list whose ItemType matches the archive kind; grid
        /// drops and all other item types are refused.
        /// </summary>
        public bool CanDrop(DragDropDestination _destination, CHsBase _item, int _fieldID)
        {
            if ((_destination == DragDropDestination.List) && (_item != null) && (_item.ItemType == (int)CHsTreeView.Archives))
            {
                return true;
            }
            return false;
        }

        public void DropOverGrid(CHsBase _item, int _fieldID)
        {
        }

        /// <summary>
        /// Repeats the CanDrop type check, then creates a new entry with a fresh ID linked to the
        /// dropped archive's ID and an empty caption. Returns null for anything else, adding
        /// nothing.
        /// </summary>
        public CPluginListItem DropOverList(CHsBase _item)
        {
            if ((_item != null) && (_item.ItemType == (int)CHsTreeView.Archives))
            {
                CKamArchiv cur = new CKamArchiv();
                cur.archiv.SetID(_item.ID);
                archList.Add(cur);
                return new CPluginListItem(cur.ID, cur);
            }
            return null;
        }

        #endregion
    }
    }
