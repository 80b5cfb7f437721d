/*
 * Shows one e-mail at a time from a list, with its subject in the selector, its body as text, and
 * action-bar entries for delete and for opening the HTML body. LoadDesignData loads the shared
 * layout before any frame is run. run wires the base frame's list, delete and link handlers and
 * sets the action-bar labels. Show drops items flagged as deleted, and View then displays the item
 * at the current position and marks it read. OnDelete flags and removes the current item, then
 * either shows a neighbour or blanks the frame when none remain.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.Linq;
using dalnetix.UI.Frame;
using dalnetix;
using dalnetix.UI.Panel;
using hs_client_net;

namespace hs_client_quad_email.UI
{
    sealed class CMailItemFrame : CTextListFrame<CEmailItem>
    {       
        private class Data : CTextFrame.Data
        {
            public Data(XmlReader xml) : base(xml) { }

            /// <summary>
            /// Handles document and bar child elements itself and passes every other element,
            /// limited to its own subtree, to the base loader.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "document":

                                    using (XmlReader reader = xml.ReadSubtree())
                                    {
                                        DocumentData = new CFlowDocumentView.Data(reader);
                                    }

                                    break;
                                case "bar":

                                    using (XmlReader reader = xml.ReadSubtree())
                                    {
                                        ActionBarData = new CActionBar<CCustomClickArea, CCustomClickArea.Data>.Data(reader);
                                    }

                                    break;
                                default:
                                    using (XmlReader reader = xml.ReadSubtree())
                                    {
                                        base.LoadDataAdditions(reader);
                                    }

                                    break;
                            }

                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Shared by all instances; only the first LoadDesignData call fills it.
        /// </summary>
        private static Data data;

        public CMailItemFrame() : base() { }

        public override String Header
        {
            get
            {
                if (Item == null || Item.Subject == null)
                {
                    return null;
                }

                return Item.Subject;
            }
        }

        public override String Content
        {
            get
            {
                if (Item == null || Item.Body == null)
                {
                    return null;
                }

                return Item.Body;
            }
        }

        private Boolean IsNative { get { return CQuadEnvironment._item.ClientType == clientType.NATIVE; } }

        private Boolean HasHtmlContent
        {
            get
            {
                if (Item == null)
                {
                    return false;
                }
                return Item.HtmlBody != null;
            }
        }

        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }

            // Also seeds the base frame's shared data if nothing has set it yet.
            if (CTextFrame.data == null)
            {
                CTextFrame.data = data;
            }
        }

        public void run(CQuadSubControl.DelegateOnClick onList)
        {
            base.run(onList, OnDelete, OnLink);

            ActionBar[1].Text = String.Empty;
            ActionBar[2].Icon = CMailItemFrame.data.ActionBarData[2].IconData._icon;
            ActionBar[2].Text = CMailItemFrame.data.ActionBarData[2].TextData._text;
            ActionBar[3].Icon = CMailItemFrame.data.ActionBarData[3].IconData._icon;
            ActionBar[3].Text = CMailItemFrame.data.ActionBarData[3].TextData._text;

            // On non-native clients the link entry stays disabled without text, and PrepareLink
            // re-enables it only for native clients.
            if (!IsNative)
            {
                ActionBar[3].Active = false;
                ActionBar[3].Text = null;
            }
        }

        public override void Show(List<CEmailItem> items, Int32 position)
        {
            // Passes a fresh filtered copy, so removals in OnDelete do not touch the caller's
            // list.
            base.Show(new List<CEmailItem>(items.Where((x) => !x.DeleteFlag)), position);
            View();
        }

        protected override void CreateDocument()
        {
            // Falls back to the base frame's document layout when this design data has none.
            Document = new CFlowDocumentView(data.DocumentData != null ? data.DocumentData : CTextFrame.data.DocumentData, this);
        }

        protected override void View()
        {
            base.View();

            // Position must index into Items here; an empty list is handled by Void instead.
            Item = base.Items[base.Position];
            base.Selector._text = Item.Subject;
            base.PrepareText(Item.Body);
            PrepareLink();
            PrepareDeletion();

            MarkAsRead();
        }

        private void Void()
        {
            AdjustNavigation();

            ActionBar[2].Active = false;
            ActionBar[3].Active = false;
            base.Selector._text = String.Empty;
            base.PrepareText(string.Empty);
            Item = null;
        }

        private void MarkAsRead()
        {
            Item.IsNewEmail = false;
        }

        private void PrepareLink()
        {
            if (IsNative)
            {
                ActionBar[3].Active = HasHtmlContent;
            }
        }

        private void PrepareDeletion()
        {
        }

        private void OnDelete(Point point)
        {
            Item.DeleteFlag = true;
            Items.Remove(Item);

            // Deleting the last item steps back one. Example: with 3 items at position 2, Count
            // becomes 2 after removal, so Position becomes 1.
            if (Position == Items.Count)
            {
                Position--;
            }

            // With nothing left, the frame is blanked instead of viewing an item.
            if (Items.Count == 0)
            {
                Void();
                return;
            }

            View();
        }

        private void OnLink(Point point)
        {
            // Only items with an HTML body open in the browser panel.
            if (HasHtmlContent)
            {
                CPanelBrowser._item.restore();
                CPanelBrowser._item.showBrowser(Item.HtmlBody, true);
            }
        }

        /// <summary>
        /// Sets the selector's second action and both arrows to the same state.
        /// </summary>
        private void ToggleButtonState(Boolean state)
        {
            base.Selector.Action2Active = state;
            base.Selector._rightActive = state;
            base.Selector._leftActive = state;
        }
    }
}
