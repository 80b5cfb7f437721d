/*
 * Manages an ordered list of player child items and one ConfigChanged link for the plugin tree,
 * and stores them as XML. Every child operation works on the shared private items list, so indices
 * handed out by GetChilds and CreateChild match list positions only until the next move, delete or
 * load. Init creates the link, the grid field and one default PlayerItem, and must run before
 * LoadFromArray or SaveToArray, which dereference ConfigChanged. Validate requires the link to
 * have a positive ID as soon as any player has SonosPlayer set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using de.cyteza.config_framework;
using de.cyteza.config_net.data.type;
using de.cyteza.config_net.utils;
using de.cyteza.config_net.data;

namespace hs_config_universalplayer {
    public class ConfigUniversalPlayer : IPlugin {
        /// <summary>
        /// Built once in Init with field ID 20000 and bound to the ConfigChanged property by name;
        /// OnSelectNode adds this same instance to the grid on every selection.
        /// </summary>
        private CGridFieldCobject configChangedField = null;

        [COType(COFormatType.ONInt8)]
        [Validation(Validation.Level.Mandatory)]
        public CPluginLinkCObject ConfigChanged { get; set; }

        /// <summary>
        /// Seeding one PlayerItem means a fresh configuration starts with a child; LoadFromArray
        /// discards it once saved items are found.
        /// </summary>
        public void Init(string defaultLang, XmlReader xml, CPluginImageManager imageManager) {

            // Link Init
            ConfigChanged = new CPluginLinkCObject();


            // Grid Init
            configChangedField = new CGridFieldCobject(20000, CQConfig.FW.Translate("#1-25.configChanged"),
                                      CQConfig.FW.Translate("#1-25.configChanged.info"), this, "ConfigChanged");

            // Device create
            items.Add(new PlayerItem(null));

        }

        // Recommended filling of link information
        public void GetLinks(ref List<CPluginLink> links) {
            // Fill in the available links
            if (ConfigChanged != null) {
                links.Add(ConfigChanged);
            }

            // The plugin's own link is added first, then each child appends its links in list
            // order.
            foreach (CBaseItem item in items) {
                item.GetLinks(ref links);
            }
        }

        /// <summary>
        /// If the item uses child items
        /// </summary>
        /// <returns>Information about the child items</returns>
        public CPluginListItems GetChilds() {
            // This local shadows the field, hence this.items below. Sort is off so the tree shows
            // the list order produced by the move methods.
            CPluginListItems items = new CPluginListItems();
            items.Sort = false;
            for (int i = 0; i < this.items.Count; i++) {
                items.Items.Add(new CPluginListItem(i, this.items[i]));
            }
            return items;
        }

        /// <summary>
        /// Requests the fields from the child item
        /// </summary>
        /// <param name="child">Child item</param>
        /// <param name="fields">Grid fields</param>
        public void OnSelectChild(CPluginListItem child, CGridFields fields) {
            // Tag carries the CBaseItem placed there by GetChilds or CreateChild; anything else is
            // ignored.
            if (child.Tag is CBaseItem) {
                (child.Tag as CBaseItem).AppendFields(fields);
            }
        }

        /// <summary>
        /// Create new child
        /// </summary>
        /// <returns>Child item info</returns>
        public CPluginListItem CreateChild() {
            // The new item goes at the end, so with three existing items it gets index 3 (Count -
            // 1 after the add).
            PlayerItem item = new PlayerItem(null);
            items.Add(item);
            return new CPluginListItem(items.Count - 1, item);
        }

        /// <summary>
        /// Delete child item
        /// </summary>
        /// <param name="child">Child item</param>
        /// <returns>True if deletion was possible</returns>
        public bool DeleteChild(CPluginListItem child) {
            if (child == null || child.Tag == null) {
                return false;
            }
            // A Tag that is not a CBaseItem becomes null here, and Remove then reports false
            // unless that item is in the list.
            CBaseItem item = child.Tag as CBaseItem;
            return items.Remove(item);
        }

        public void OnItemChanged(CHsBase item, ItemChangedTypes type) {
           
        }

        /// <summary>
        /// Validates the plugin settings and returns error information
        /// </summary>
        /// <param name="errors">Error information</param>
        /// <returns>True in case of successful test, otherwise false</returns>
        public bool Validate(ref List<CPluginErrorItem> errors) {
            // Check if there is a Sonos device present. If yes, then also ConfigChanged needs to be configured
            bool use_sonos = false;
            // The loop casts every item to PlayerItem and checks all of them, so a single Sonos
            // player is enough to require the link.
            foreach (CBaseItem item in items) {
                if ((item as PlayerItem).SonosPlayer) {
                    use_sonos = true;
                }
            }
            // An ID of zero or below counts as unlinked. With no Sonos players, or an empty list,
            // validation passes.
            if (use_sonos && (ConfigChanged.ID <= 0)) {
                CPluginErrorItem error = new CPluginErrorItem(EPluginErrorMsgType.Error, CQConfig.FW.Translate("#1-25.configChangedError"));
                errors.Add(error);
                return false;
            }

            return true;
        }

        public void Free() {
        }

        public bool CanAddChilds() {
            return true;
        }

        public bool CanDeleteChilds() {
            // Deletion is offered only while there is at least one child.
            return items.Count > 0;
        }

        /// <summary>
        /// Moves the child item up one position
        /// </summary>
        /// <param name="child">Child item</param>
        public void MoveChildUp(CPluginListItem child) {
            if (child.Tag != null && child.Tag is CBaseItem) {
                CBaseItem item = child.Tag as CBaseItem;
                int index = items.IndexOf(item);
                // Removing and then reinserting one slot earlier swaps the item with its
                // predecessor, e.g. index 2 moves to 1. The first item (0) and an unknown item
                // (-1) stay put.
                if (index > 0) {
                    items.Remove(item);
                    items.Insert(index - 1, item);
                }
            }
        }

        /// <summary>
        /// Moves the child item down one position
        /// </summary>
        /// <param name="child">Child item</param>
        public void MoveChildDown(CPluginListItem child) {
            if (child.Tag != null && child.Tag is CBaseItem) {
                CBaseItem item = child.Tag as CBaseItem;
                int index = items.IndexOf(item);
                // After removal the list is one shorter, so inserting at index + 1 places the item
                // just after its former successor. With 3 items, index 1 is reinserted at 2, the
                // end. The last item stays put.
                if (index >= 0 && index < items.Count - 1) {
                    items.Remove(item);
                    items.Insert(index + 1, item);
                }
            }
        }

        /// <summary>
        /// Request the fields when the node is selected
        /// </summary>
        /// <param name="fields">Grid fields information</param>
        public void OnSelectNode(CGridFields fields) {
            fields.Fields.Add(configChangedField);
            fields.HelpTopic = "/html/index.html";
        }

        public void OnGridChanged() {
        }

        public bool CanMoveChilds() {
            // Reordering only makes sense with two or more children.
            return items.Count > 1;
        }

        public bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID) {
            // Only drops onto the grid are accepted; list drops are refused by DropOverList
            // returning null.
            if (destination != DragDropDestination.Grid) {
                return false;
            }
            return CheckDropTarget(item, fieldID);
        }

        public void DropOverGrid(CHsBase item, int fieldID) {
            if (item != null) {
                switch (item.ItemType) {
                    // Only these two item types are forwarded to DragDropUtils; other types are
                    // silently ignored.
                    case 11002:
                    case 11001:
                        DragDropUtils.DropOverGrid(items, item, fieldID);
                        break;
                }
            }
        }

        public CPluginListItem DropOverList(CHsBase item) {
            return null;
        }

        #region Private
        private List<CBaseItem> items = new List<CBaseItem>();
        private bool CheckDropTarget(CHsBase item, int fieldID) {
            return DragDropUtils.CheckDropTarget(items, item, fieldID);
        }

        /// <summary>
        /// Load grid data
        /// </summary>
        /// <param name="data">load grid data</param>
        public void LoadFromArray(byte[] data) {
            // The flag makes the default list be cleared only when the data holds at least one
            // item element. Otherwise the item created in Init survives.
            bool first = true;
            if (data != null) {
                CBaseItem newItem = null;
                try {
                    using (XmlReader reader = XmlReader.Create(new MemoryStream(data))) {
                        reader.MoveToContent();

                        int result = 0;
                        // A missing or non-numeric coConfigChanged attribute leaves the link ID
                        // unchanged.
                        if (Int32.TryParse(reader.GetAttribute("coConfigChanged"), out result)) {
                            this.ConfigChanged.SetID(result);
                        }

                        if (!reader.IsEmptyElement) {
                            // Every descendant is visited, but only "item" elements are handled,
                            // so the "items" wrapper written by SaveToArray is simply passed over.
                            while (reader.Read()) {
                                if (reader.NodeType == XmlNodeType.Element) {
                                    string name = reader.Name;
                                    switch (name) {
                                        case "item":
                                            if (first) {
                                                items.Clear();
                                                // The static counter is lowered once, at the moment
                                                // the existing items are discarded.
                                                PlayerItem.InstanceID--;
                                                first = false;
                                            }
                                            newItem = new PlayerItem(reader.GetAttribute("name"));
                                            // read services
                                            using (XmlReader subtree = reader.ReadSubtree()) {
                                                subtree.MoveToContent();
                                                newItem.LoadData(subtree);
                                            }

                                            items.Add(newItem);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                } catch (Exception ex) {
                    // Errors are only logged, and items read before the failure stay in the list.
                    CQConfig.FW.LogError("LoadFromArray: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Save grid data
        /// </summary>
        /// <param name="data">grid data</param>
        public void SaveToArray(out byte[] data) {
            try {
                using (MemoryStream stream = new MemoryStream()) {
                    using (XmlWriter writer = XmlWriter.Create(stream)) {
                        // The layout is project, with a coConfigChanged attribute, wrapping items,
                        // which holds each child's own XML. This is the shape LoadFromArray reads
                        // back.
                        writer.WriteStartElement("project");

                        writer.WriteAttributeString("coConfigChanged", this.ConfigChanged.ID.ToString());

                        writer.WriteStartElement("items");

                        foreach (CBaseItem sw in items) {
                            sw.WriteData(writer);
                        }
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        // Flushing pushes any buffered XML into the stream before its bytes are
                        // copied out with ToArray.
                        writer.Flush();
                    }
                    data = stream.ToArray();
                }
            } catch (Exception ex) {
                CQConfig.FW.LogError("SaveToArray: " + ex.Message);
                // On failure the caller gets null. LoadFromArray treats null as nothing to load.
                data = null;
            }
        }
        #endregion
    }
}
