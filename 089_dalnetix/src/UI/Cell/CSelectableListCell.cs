/*
 * A clickable list row tied to a popup that adds a selection mark: an optional vector icon shown
 * only for a selected item. Data reads the "mark" element and hands every other element to the
 * clickable cell's parser. Run builds the mark after the base parts, and Load shows or hides it
 * from the item's Selected flag after the base load.
 */
using System;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Cell
{
    using Panel = System.Windows.Controls.Panel;
    public class CSelectableListCell : CClickableListCell
    {
        public class Item : CListCell.Item
        {
            public Item()
            {
            }

            public Item(int id) : this(id, null, null, false)
            {
            }

            public Item(int id, string text) : this(id, null, text)
            {
            }

            public Item(int id, string icon, string text) : this(id, icon, text, false)
            {
            }

            public Item(int id, string text, bool selected) : this(id, null, text, selected)
            {
            }

            /// <summary>
            /// Without text, these constructors take the id from the hash of the current UTC time,
            /// while the icon-text-selected one uses the millisecond.
            /// </summary>
            public Item(string text) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.GetHashCode(), text)
            {
            }

            public Item(string icon, string text) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.GetHashCode(), icon, text)
            {
            }
            
            public Item(string text, bool selected) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.GetHashCode(), text, selected)
            {
            }            
            
            public Item(string icon, string text, bool selected) : this(text != null ? text.GetHashCode() : DateTime.UtcNow.Millisecond, icon, text, selected)
            {
            }

            public Item(int id, string icon, string text, bool selected) : base(id, icon, text)
            {
                // Items are unselected unless a constructor is given true.
                Selected = selected;
            }

            #region Properties

            public bool Selected { get; set; }

            #endregion
        }

        public class Data : CClickableListCell.Data
        {
            public Data()
            {
            }

            public Data(XmlReader xml) : base(xml)
            {
            }
            
            #region Properties
            
            public CIconVectorData MarkData { get; private set; }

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
                                // Only "mark" is handled at this level. Every other element goes,
                                // as its own subtree, to the clickable cell's parser.
                                case "mark":

                                    MarkData = new CIconVectorData(xml);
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
        /// Kept separately from the base's data field, which is private to CListCell.
        /// </summary>
        private Data data;

        private CIconVector mark;

        #endregion

        #region Constructors

        public CSelectableListCell()
        {
        }

        public CSelectableListCell(IPopupBase popup, Data data) : this(popup, data, data.Top)
        {
        }

        public CSelectableListCell(IPopupBase popup, Data data, int top) : base(popup, data, top)
        {
            Initialize(popup, data, top);
        }

        public static CSelectableListCell Create(IPopupBase popup, Data data, Panel parent)
        {
            // Null data yields a cell made with the parameterless constructor. Either way the cell
            // joins the parent's children before Run(0).
            CSelectableListCell listCell = data != null ? new CSelectableListCell(popup, data) : new CSelectableListCell();

            parent.Children.Add(listCell);
            listCell.Run(0);

            return listCell;
        }

        #endregion

        #region Properties

        public CIconVector Mark
        {
            get { return mark; }
            protected set { mark = value; }
        }
        
        #endregion

        #region Public Methods

        public override void Run(int key, int top)
        {
            // The base parts are built first. The mark then goes at the same top offset and starts
            // hidden until Load decides.
            base.Run(key, top);
            
            try
            {
                if (data.MarkData != null)
                {
                    Mark = new CIconVector(data.MarkData);
                    Mark._visible = false;
                    Mark.SetValue(Canvas.TopProperty, (double)top);
                    Mark.run(this);
                }
            }
            catch (Exception ex)
            {
                // Errors, including null data in a cell built without data, are logged rather than
                // thrown.
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void Clear()
        {
            base.Clear();
            
            try
            {
                if (mark != null)
                {
                    mark.clear();
                    mark = null;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void Load(CListCell.Item item)
        {
            // The as-cast turns any item that is not this class's Item into null, so it loads as
            // no item and the mark is hidden. The cast also routes the call to the private
            // overload rather than back into this override.
            Load(item as Item);
        }

        private void Load(Item item)
        {
            // The base load runs first, so text, icon and enabled state are set before the mark.
            base.Load(item);

            if (mark != null)
            {
                // Shown only for a non-null item whose Selected is true; the mark ignores Active.
                mark._visible = item != null ? item.Selected : false;
            }
        }
        #endregion

        #region Protected Internal Methods

        protected internal void Initialize(IPopupBase popup, Data data, int top)
        {
            // Base initialization runs first, then the data that Run reads is stored.
            base.Initialize(popup, data, top);

            this.data = data;
        }

        #endregion
    }
}
