/*
 * A list row that, after Run, shows an optional text and an optional vector icon built from XML
 * layout data, and fills them from an Item. Data parses the "text" and "icon" child elements and
 * hands any other element to the base cell's parser. Run builds the parts from that data, Load
 * copies an Item's text, icon and active flag into them, and Clear tears them down. Subclasses
 * extend these methods in the same pattern, calling the base version first.
 */
using System;
using System.Windows.Controls;
using System.Xml;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Cell
{
    using Panel = System.Windows.Controls.Panel;
    public class CListCell : CCell
    {
        public class Item : CCell.Item
        {
            public Item()
            {
            }

            public Item(int id) : this(id, null, null)
            {
            }

            public Item(int id, string text) : this(id, null, text)
            {
            }

            /// <summary>
            /// Without text, the id comes from the current UTC millisecond (0 to 999), so such ids
            /// can repeat. With text, equal texts give equal ids.
            /// </summary>
            public Item(string text) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.Millisecond, text)
            {
            }

            public Item(string icon, string text) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.Millisecond, icon, text)
            {
            }

            public Item(int id, string icon, string text) : base(id)
            {
                // New items start active, which makes the row enabled when loaded.
                Active = true;
                Icon = icon;
                Text = text;
            }

            #region Properties

            public bool Active { get; set; }

            public string Icon { get; set; }

            public string Text { get; set; }

            #endregion
        }

        public class Data : CCell.Data
        {
            public Data()
            {
            }

            public Data(XmlReader xml) : base(xml)
            {
            }

            #region Properties

            public CTextData TextData { get; private set; }

            public CIconVectorData IconData { get; private set; }

            #endregion

            #region Protected Methods

            protected override void LoadDataAdditions(XmlReader xml)
            {
                // Reads to the end of the given reader. Each unrecognized element is passed as its
                // own subtree, so the base parser reads only that element.
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            switch (xml.Name)
                            {
                                case "text":

                                    TextData = new CTextData(xml);
                                    break;
                                
                                case "icon":

                                    IconData = new CIconVectorData(xml);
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
        /// Layout data kept for Run; null when the cell is built with the parameterless
        /// constructor.
        /// </summary>
        private Data data;

        private CText text;
        
        private CIconVector icon;

        private Item item;

        #endregion

        #region Constructors

        public CListCell()
        {
        }

        public CListCell(Data data) : this(data, data.Top)
        {
        }

        public CListCell(Data data, int top) : base(data, top)
        {
            Initialize(data, top);
        }

        public static CListCell Create(Data data, Panel parent)
        {
            // Null data gives an empty cell. The cell joins the parent's children before Run(0)
            // places its parts at offset zero.
            CListCell listCell = data != null ? new CListCell(data) : new CListCell();

            parent.Children.Add(listCell);
            listCell.Run(0);

            return listCell;
        }

        #endregion

        #region Properties

        public CText Text
        {
            get { return text; }
            protected set { text = value; }
        }

        public CIconVector Icon
        {
            get { return icon; }
            protected set { icon = value; }
        }
        
        public Item CurrentItem
        {
            get { return item; }
            protected set { item = value; }
        }

        #endregion

        #region Public Methods

        public override void Run(int top)
        {
            base.Run(top);
            
            try
            {
                if (data.TextData != null)
                {
                    Text = new CText(data.TextData);
                    // Every part sits at the same Canvas.Top offset given to Run.
                    Text.SetValue(Canvas.TopProperty, (double)top);
                    Text.run(this);
                }

                if (data.IconData != null)
                {
                    Icon = new CIconVector(data.IconData);
                    // The icon stays hidden until Load shows it for an active item.
                    Icon._visible = false;
                    Icon.SetValue(Canvas.TopProperty, (double)top);
                    Icon.run(this);
                }
            }
            catch (Exception ex)
            {
                // Failures while building parts are logged instead of thrown. This includes data
                // being null for a cell made without data.
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void Clear()
        {
            // The base cell is cleared first. Each part is then cleared and dropped, so a later
            // Run builds fresh ones.
            base.Clear();
            
            try
            {
                if (text != null)
                {
                    text.clear();
                    text = null;
                }

                if (icon != null)
                {
                    icon.clear();
                    icon = null;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public virtual void Load(Item item)
        {
            this.item = item;
            
            // The cell is disabled first. With a null item it stays disabled, and the parts keep
            // their previous content.
            this.Disable();
            
            if (item != null)
            {
                if (text != null)
                {
                    text._text = item.Text;
                    text._enabled = item.Active;
                }

                if (icon != null)
                {
                    icon._icon = item.Icon;
                    // An inactive item keeps its text, shown disabled, while its icon is hidden.
                    icon._visible = item.Active;
                }

                this.Enable();

                // IsEnabled follows Active, so an inactive item's row is shown but takes no input.
                IsEnabled = item.Active;
            }
        }
        
        public virtual void ClearContent()
        {
            // Expects Run to have created both icon and text.
            icon.ClearContent();
            text.ClearContent();
        }
        
        public void SetContent(string text)
        {
            // A part absent from the layout data is skipped.
            if (this.text != null)
            {
                this.text._text = text;
            }
        }

        public void SetContent(string icon, string text)
        {
            if (this.icon != null)
            {
                this.icon._icon = icon;
            }
            
            SetContent(text);
        }

        public void ShowContent(string text)
        {
            SetContent(text);
            
            ShowContent();
        }

        public void ShowContent(string icon, string text)
        {
            SetContent(icon, text);
            
            ShowContent();
        }

        #endregion

        #region Protected Internal Methods

        protected internal void Initialize(Data data, int top)
        {
            // The base initialization runs before the data that Run reads later is stored.
            base.Initialize(data, top);

            this.data = data;
        }

        #endregion
    }
}
