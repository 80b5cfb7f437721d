/*
 * Closes the generic list popup over the plain list cell types.
 */
using dalnetix.UI.Cell;

namespace dalnetix.UI.Popup
{
    public sealed class CListPopup : CListPopup<CListCell, CListCell.Data, CListCell.Item>
    {
    }
}
