/*
 * List popup whose items carry a Selected flag that clicking a line toggles, either freely or in
 * radio mode, where at most one item stays selected. Show keeps the item array, View recomputes
 * whether Okay sits in its second state, and Hide drops the array and selection.
 * SelectionMandatory decides whether Okay needs a selection and whether a radio choice can be
 * cleared. A closed subclass offers four lazily created shared instances, two of them in radio
 * mode.
 */
using System;
using System.Windows.Controls;

using dalnetix.UI.Cell;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CSelectableListPopup<C, D, I> : CClickableListPopup<C, D, I>
        where C : CSelectableListCell, new()
        where D : CSelectableListCell.Data, new()
        where I : CSelectableListCell.Item
    {
        private static readonly I[] emptyItems = new I[0];

        /// <summary>
        /// Shared predicate for all selection lookups.
        /// </summary>
        private static readonly Predicate<I> bySelection = item => item.Selected;

        private I[] items;
        private I selectedItem;

        public CSelectableListPopup()
        {
            this.SecondButton = true;
            this.SelectionMandatory = true;
        }

        public bool RadioMode { get; set; }

        public bool SelectionMandatory { get; set; }

        public I SelectedItem
        {
            get
            {
                return selectedItem;
            }
        }

        public int SelectedIndex
        {
            get
            {
                // -1 both with no items and when nothing is selected.
                if (items == null)
                {
                    return -1;
                }
                return Array.FindIndex(items, bySelection);
            }
        }

        public I[] SelectedItems
        {
            get
            {
                // The shared empty array is returned when no items are held.
                if (items == null)
                {
                    return emptyItems;
                }
                return Array.FindAll(items, bySelection);
            }
        }

        #region Public Functions: Overriden CBaseListPopup

        public override void Run(Panel display)
        {
            // Runs before base.Run.
            CopyDataAdditions(data);
            base.Run(display);
        }

        public override void Show(string title, I[] items, Action<PopupResult> onFinish)
        {
            base.Show(title, items, onFinish);

            if (items != null)
            {
                this.items = items;

                // With flags [false, true, true] the first selected item is kept and the third is
                // cleared; Okay stays in its second state when nothing is selected.
                if (RadioMode)
                {
                    selectedItem = Array.Find(Items, bySelection);
                    ClickOkay._secState = selectedItem == null;

                    foreach (I item in Items)
                    {
                        if (item != selectedItem)
                        {
                            item.Selected = false;
                        }
                    }
                }
            }
        }

        public override void Hide()
        {
            items = null;
            selectedItem = null;

            base.Hide();
        }

        #endregion

        /// <summary>
        /// Refreshes the selection state and the view while the popup is visible.
        /// </summary>
        public void Refresh()
        {
            if (this.IsVisible)
            {
                if (RadioMode && items != null)
                {
                    selectedItem = Array.Find(Items, bySelection);
                    ClickOkay._secState = selectedItem == null;
                }
                View();
            }
        }

        protected override void OnLineClick(int line)
        {
            // The clicked row is offset by TopItem; rows past the end of the items are ignored.
            int index = TopItem + line;
            if (index < this.Items.Length)
            {
                I item = Items[index];
                if (item != null)
                {
                    if (RadioMode)
                    {
                        // Trace: with selection mandatory, clicking the selected item clears it
                        // and the toggle sets it again, so it stays selected; without that rule
                        // the toggle clears it and selectedItem becomes null.
                        if (selectedItem != null && (SelectionMandatory || selectedItem != item))
                        {
                            selectedItem.Selected = false;
                        }

                        item.Selected = !item.Selected;
                        selectedItem = item.Selected ? item : null;
                    }
                    else
                    {
                        item.Selected = !item.Selected;
                    }
                }

                View();
            }
        }

        protected override void View()
        {
            base.View();
            // Okay waits for a selection only when one is mandatory.
            ClickOkay._secState = SelectionMandatory && (RadioMode ? selectedItem == null : !Array.Exists(Items, bySelection));
        }

        protected override C CreateCell(int top)
        {
            C cell = new C();
            cell.Initialize(this, data.CellData, top);
            // Each cell gets the next key value.
            cell.Run(key++, top);

            return cell;
        }
    }

    /// <summary>
    /// Four separate shared instances, so each keeps its own items and selection; the radio ones
    /// allow one choice.
    /// </summary>
    public sealed class CSelectableListPopup : CSelectableListPopup<CSelectableListCell, CSelectableListCell.Data, CSelectableListCell.Item>
    {
        private static CSelectableListPopup selectItem;
        private static CSelectableListPopup selectIconItem;
        private static CSelectableListPopup radioItem;
        private static CSelectableListPopup radioIconItem;

        public static CSelectableListPopup SelectItem
        {
            get
            {
                if (selectItem == null)
                {
                    selectItem = new CSelectableListPopup();
                    selectItem.Modality = AncestryModality.GrandParent;
                }

                return selectItem;
            }
        }

        public static CSelectableListPopup SelectIconItem
        {
            get
            {
                if (selectIconItem == null)
                {
                    selectIconItem = new CSelectableListPopup();
                    selectIconItem.Modality = AncestryModality.GrandParent;
                }

                return selectIconItem;
            }
        }

        public static CSelectableListPopup RadioItem
        {
            get
            {
                if (radioItem == null)
                {
                    radioItem = new CSelectableListPopup();
                    radioItem.Modality = AncestryModality.GrandParent;
                    radioItem.RadioMode = true;
                }

                return radioItem;
            }
        }

        public static CSelectableListPopup RadioIconItem
        {
            get
            {
                if (radioIconItem == null)
                {
                    radioIconItem = new CSelectableListPopup();
                    radioIconItem.Modality = AncestryModality.GrandParent;
                    radioIconItem.RadioMode = true;
                }

                return radioIconItem;
            }
        }
    }
}
