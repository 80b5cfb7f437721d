/*
 * Shows a fixed number of cells as one page over an array of items, and moves through the array a
 * page at a time with next and previous click areas. Design data for the click areas and the cell
 * template is read once from XML into a static Data that every popup of the same closed generic
 * type shares. Run must come after LoadDesignData, because it reads that data to build the click
 * areas and one cell per slot. Show stores the items, enables the scroll areas only when the items
 * don't fit on one page, and fills the cells; Hide clears the items and the scroll position. Key
 * ids 3 and 4 scroll, and any other id except 1 and 2 becomes a cell line by subtracting 10.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using dalnetix.UI.Components;
using dalnetix.UI.Cell;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    /// <summary>
    /// C must be creatable with new so that CreateCell can build one cell per slot, and D must be
    /// creatable so that the Data reader can build the cell template from XML.
    /// </summary>
    public class CBaseListPopup<C, D, I> : CPopup where C : CListCell, new() where D : CListCell.Data, new() where I : CListCell.Item
    {
        /// <summary>
        /// Hides CPopup.Data and adds two things to the base design data: the two scroll click
        /// areas and the cell template.
        /// </summary>
        protected new class Data : CPopup.Data
        {
            /// <summary>
            /// The setter is protected internal so that CopyDataAdditions in a derived popup can
            /// fill it from another popup's data; the same holds for ClickPreviousData.
            /// </summary>
            public CPopupClickAreaData ClickNextData { get; protected internal set; }

            public CPopupClickAreaData ClickPreviousData { get; protected internal set; }

            private D cellData;
            public D CellData
            {
                get
                {
                    return this.cellData;
                }
                private set { cellData = value; }
            }

            public Data(XmlReader xml) :
            base(xml)
            {
            }

            /// <summary>
            /// Reads every node the reader yields and handles only elements. A cell or click_cell
            /// element creates a fresh D and loads it from that element's subtree alone, so a later
            /// cell element replaces an earlier one. The subtree of any other element goes to the
            /// base reader, so base design elements can appear among these ones.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        switch (xml.Name)
                        {
                            case "click_next": ClickNextData = new CPopupClickAreaData(xml); break;
                            case "click_prev": ClickPreviousData = new CPopupClickAreaData(xml); break;
                            case "cell":
                            case "click_cell":
                                CellData = new D();
                                using (XmlReader sub_xml = xml.ReadSubtree()) { CellData.LoadData(sub_xml); }
                                break;
                            default:
                                using (XmlReader subRead = xml.ReadSubtree()) { base.LoadDataAdditions(subRead); }
                                break;
                        }
                    }
                }
            }
        }

        protected static Data data;

        /// <summary>
        /// Sets only the starting capacity of the cell list; the number of cells actually made
        /// comes from the Slots value of the cell template.
        /// </summary>
        private const byte capacity = 4;

        private CPopupClickArea clickNext;

        private CPopupClickArea clickPrevious;

        private List<C> cells;

        private I[] items;

        /// <summary>
        /// Index into items of the item shown in the first cell; it moves in steps of the cell
        /// count and Hide resets it to 0.
        /// </summary>
        private int topItem;

        public CBaseListPopup()
        {
            cells = new List<C>(capacity);
        }
        protected CPopupClickArea ClickNext
        {
            get { return clickNext; }
            private set { clickNext = value; }
        }
        protected CPopupClickArea ClickPrevious
        {
            get { return clickPrevious; }
            private set { clickPrevious = value; }
        }
        protected List<C> Cells
        {
            get { return cells; }
            private set { cells = value; }
        }
        protected I[] Items
        {
            get { return items; }
            private set { items = value; }
        }
        protected int TopItem
        {
            get { return topItem; }
            private set { topItem = value; }
        }
        /// <summary>
        /// Only the first call parses the XML, and later calls are ignored. The parsed data also
        /// becomes CPopup.data if the base has none yet, so the first popup type to load supplies
        /// the base design.
        /// </summary>
        public static new void LoadDesignData(XmlReader xml)
        {
            if (data == null) data = new Data(xml);
            if (CPopup.data == null) CPopup.data = data;
        }

        public override void Run(System.Windows.Controls.Panel display)
        {
            base.Run(display);

            // The key ids 3 and 4 given here are the ones onKeyUp maps to next and previous.
            clickNext = CPopupClickArea.create(this, data.ClickNextData, this, 3);
            clickPrevious = CPopupClickArea.create(this, data.ClickPreviousData, this, 4);

            CreateCells();
        }

        public virtual void Show(string title, I[] items, Action<CPopup.PopupResult> onFinish)
        {
            base.Show(title, onFinish);
            // The items are stored after base.Show and before CheckScrollButtons and View, because
            // both of those read them.
            this.items = items;

            CheckScrollButtons();

            View();
        }
        public void Show(string title, I[] items, Action<CPopup.PopupResult> onFinish, IMarkableCanvas owner)
        {
            // Owner is set before delegating to the main overload, so it is already in place when
            // base.Show runs.
            Owner = owner;
            Show(title, items, onFinish);
        }

        public override void Hide()
        {
            // Clearing items and resetting topItem makes the next Show start on the first page
            // with no items left over.
            items = null;
            topItem = 0;
            base.Hide();
        }
        public override void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                case 1:
                case 2:
                    base.onKeyUp(key, isPrimary);
                    break;
                case 3:
                    if (isPrimary)
                        onNext();
                    break;
                case 4:
                    if (isPrimary)
                        onPrev();
                    break;
                default:
                    OnLineClick(key - 10);
                    break;
            }
        }

        protected virtual C CreateCell(int top)
        {
            C cell = new C();
            cell.Initialize(data.CellData, top);
            cell.Run(top);
            return cell;
        }

        /// <summary>
        /// Stacks Slots cells downward from the template's Top, each one Height below the one
        /// before; for example, Top 40, Height 30 and 3 slots give cells at 40, 70 and 100. Each
        /// cell is added to Children for display and to cells for paging.
        /// </summary>
        private void CreateCells()
        {
            int i = 0;
            int top = data.CellData.Top;
            while (i < data.CellData.Slots)
            {
                C cell = CreateCell(top);
                Children.Add(cell);
                cells.Add(cell);
                i++;
                top += data.CellData.Height;
            }
        }

        /// <summary>
        /// Loads item topItem + i into cell i, and loads null into any cell past the end of the
        /// array or into every cell when there are no items. With 10 items, 4 cells and topItem 8,
        /// the first two cells get items 8 and 9 and the last two get null.
        /// </summary>
        protected virtual void View()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                C cell = cells[i];
                int line = topItem + i;
                if (items != null && line < items.Length)
                {
                    cell.Load(items[line]);
                }
                else
                {
                    cell.Load(null);
                }
            }

            if (items != null)
            {
                // _secState is set to true on the previous area for the first page and on the next
                // area once the last page is reached; with 10 items and 4 cells, next gets true
                // when topItem is 6 or more.
                clickPrevious._secState = (topItem == 0);
                clickNext._secState = (topItem >= items.Length - cells.Count);
                ClickOkay._secState = false;
            }
        }

        protected virtual void OnLineClick(int line)
        {
            // The page is refreshed only when topItem + line points inside items.
            if (topItem + line < items.Length)
            {
                View();
            }
        }

        /// <summary>
        /// Moves forward a full page only while topItem is below items.Length minus the cell count;
        /// with 10 items and 4 cells, topItem goes 0, 4, 8 and stops, so the last page may be
        /// partly empty.
        /// </summary>
        private void onNext()
        {
            if (items != null)
            {
                if (topItem < items.Length - cells.Count)
                {
                    topItem += cells.Count;
                    View();
                }
            }
        }

        /// <summary>
        /// Moves back a full page and clamps at 0; from topItem 8 with 4 cells it goes to 4 and
        /// then to 0, and from topItem 2 it goes straight to 0.
        /// </summary>
        private void onPrev()
        {
            if (topItem > 0)
            {
                topItem -= cells.Count;
                if (topItem < 0)
                    topItem = 0;
                View();
            }
        }

        private void CheckScrollButtons()
        {
            // Both areas are disabled when items is null or fits in the cells, so exactly 4 items
            // with 4 cells give no scrolling.
            if (Items == null || items.Length <= cells.Count)
            {
                clickNext.Disable();
                clickPrevious.Disable();
            }
            else
            {
                clickNext.Enable();
                clickPrevious.Enable();
            }
        }
    }
}
