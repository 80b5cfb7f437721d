/*
 * A list row with a second text line. Data reads a "text2" element and passes all other elements
 * to the plain list cell's parser, and Run builds the second text after the base text and icon.
 * Load, ClearContent and the SetContent and ShowContent overloads extend their CListCell versions
 * to carry a second string, each calling the base version first.
 */
using System;
using System.Windows.Controls;
using System.Xml;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Cell
{
    using Panel = System.Windows.Controls.Panel;
    public class CTwinLineListCell : CListCell
    {
        public class Item : CListCell.Item
        {
            public Item()
            {
            }

            public Item(int id) : this(id, null, null, null)
            {
            }

            public Item(int id, string text) : this(id, null, text, null)
            {
            }

            public Item(int id, string text, string text2) : this(id, null, text, text2)
            {
            }

            /// <summary>
            /// Chains to the id-and-text constructor, so text2 and icon stay null. A missing text
            /// takes its id from the UTC millisecond.
            /// </summary>
            public Item(string text) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.Millisecond, text)
            {
            }

            public Item(string icon, string text) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.Millisecond, icon, text, null)
            {
            }
            
            public Item(string icon, string text, string text2) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.Millisecond, icon, text, text2)
            {
            }

            public Item(int id, string icon, string text, string text2) : base(id, icon, text)
            {
                Text2 = text2;
            }

            #region Properties

            public string Text2 { get; set; }

            #endregion
        }

        public class Data : CListCell.Data
        {
            public Data()
            {
            }

            public Data(XmlReader xml) : base(xml)
            {
            }

            #region Properties

            public CTextData Text2Data { get; private set; }

            #endregion

            #region Protected Methods

            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            switch (xml.Name)
                            {
                                // Only "text2" is handled here. "text", "icon" and any other
                                // element are passed as a subtree to CListCell.Data, which handles
                                // the first two.
                                case "text2":

                                    Text2Data = new CTextData(xml);
                                    break;

                                default:

                                    using (XmlReader xmlSubtree = xml.ReadSubtree())
                                    {
                                        base.LoadDataAdditions(xmlSubtree);
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }

            #endregion
        }

        #region Private Attributes

        /// <summary>
        /// This class's own copy of the layout data, since CListCell keeps its data field private.
        /// </summary>
        private Data data;

        private CText text2;

        #endregion

        #region Constructors

        public CTwinLineListCell()
        {
        }

        public CTwinLineListCell(Data data) : this(data, data.Top)
        {
        }

        public CTwinLineListCell(Data data, int top) : base(data, top)
        {
            Initialize(data, top);
        }

        public static CTwinLineListCell Create(Data data, Panel parent)
        {
            // Null data gives an empty cell. The cell is added to the parent before Run(0) builds
            // its parts.
            CTwinLineListCell listCell = data != null ? new CTwinLineListCell(data) : new CTwinLineListCell();

            parent.Children.Add(listCell);
            listCell.Run(0);

            return listCell;
        }

        #endregion

        #region Properties

        public CText Text2
        {
            get { return text2; }
            protected set { text2 = value; }
        }

        #endregion

        #region Public Methods

        public override void Run(int top)
        {
            base.Run(top);
            
            try
            {
                if (data.Text2Data != null)
                {
                    Text2 = new CText(data.Text2Data);
                    // The second line uses the same Canvas.Top offset as the base parts.
                    Text2.SetValue(Canvas.TopProperty, (double)top);
                    Text2.run(this);
                }
            }
            catch (Exception ex)
            {
                // Errors, including null data in a cell made without data, are logged, not thrown.
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void Clear()
        {
            base.Clear();
            
            try
            {
                if (text2 != null)
                {
                    text2.clear();
                    text2 = null;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void Load(CListCell.Item item)
        {
            // An item of another Item type arrives as null, so the row is disabled and text2 keeps
            // its old content. The cast also picks the private overload over this override.
            Load(item as Item);
        }

        private void Load(Item item)
        {
            base.Load(item);
            
            if (item != null && text2 != null)
            {
                // Set after base.Load, which has already enabled or disabled the row.
                text2._text = item.Text2;
            }
        }

        public override void ClearContent()
        {
            base.ClearContent();
            
            // Expects Run to have built text2, just as the base expects text and icon.
            text2.ClearContent();
        }
        
        /// <summary>
        /// Has the same parameter types as CListCell.SetContent(icon, text), so on this class a
        /// two-string call sets both text lines and never the icon.
        /// </summary>
        public void SetContent(string text1, string text2)
        {
            SetContent(text1);
            
            if (this.text2 != null)
            {
                // The parameter hides the field, hence this.text2; a missing second line is
                // skipped.
                this.text2._text = text2;
            }
        }
        
        public void SetContent(string icon, string text1, string text2)
        {
            // Called through base because this class's two-string SetContent means text and text2.
            base.SetContent(icon, text1);
            
            if (this.text2 != null)
            {
                this.text2._text = text2;
            }
        }
        
        /// <summary>
        /// Likewise hides the base ShowContent(icon, text): here, two strings mean the two text
        /// lines.
        /// </summary>
        public void ShowContent(string text1, string text2)
        {
            SetContent(text1, text2);
            
            ShowContent();
        }

        public void ShowContent(string icon, string text1, string text2)
        {
            SetContent(icon, text1, text2);
            
            ShowContent();
        }

        #endregion

        #region Protected Internal Methods

        protected internal void Initialize(Data data, int top)
        {
            // Base initialization runs first, then the data that Run reads is stored.
            base.Initialize(data, top);

            this.data = data;
        }

        #endregion
    }
}
