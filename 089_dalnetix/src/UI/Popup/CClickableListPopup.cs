/*
 * Builds list popups with clickable cells and gives each cell its own key id, starting at 10, so a
 * click reaches onKeyUp as line id minus 10. Missing scroll design data is copied in before the
 * base builds the areas, and the sealed class fixes the clickable cell types.
 */
using System.Windows.Controls;
using dalnetix.UI.Cell;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CClickableListPopup<C, D, I> : CListPopup<C, D, I> where C : CClickableListCell, new() where D : CClickableListCell.Data, new() where I : CListCell.Item
    {
        protected int key;

        public CClickableListPopup()
        {
            key = 10;
        }

        public override void Run(Panel display)
        {
            CopyDataAdditions(data);
            base.Run(display);
        }

        protected override C CreateCell(int top)
        {
            C cell = new C();
            cell.Initialize(this, data.CellData, top);
            cell.Run(key++, top);
            return cell;
        }
    }

    public sealed class CClickableListPopup : CClickableListPopup<CClickableListCell, CClickableListCell.Data, CListCell.Item>
    {
        public CClickableListPopup()
        {
        }
    }
}
