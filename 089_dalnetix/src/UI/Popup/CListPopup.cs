/*
 * Lets a list popup fill missing next and previous click-area design data from the data loaded for
 * the CListCell combination, so other cell types can reuse those scroll areas; nothing changes
 * when either data object is null.
 */
using dalnetix.UI.Cell;

namespace dalnetix.UI.Popup
{
    public class CListPopup<C, D, I> : CBaseListPopup<C, D, I> where C : CListCell, new() where D : CListCell.Data, new() where I : CListCell.Item
    {
        public CListPopup()
        {
        }

        protected void CopyDataAdditions(CBaseListPopup<C, D, I>.Data data)
        {
            if (data != null && CBaseListPopup<CListCell, CListCell.Data, CListCell.Item>.data != null)
            {
                if (data.ClickNextData == null)
                {
                    data.ClickNextData = CBaseListPopup<CListCell, CListCell.Data, CListCell.Item>.data.ClickNextData;
                }
                if (data.ClickPreviousData == null)
                {
                    data.ClickPreviousData = CBaseListPopup<CListCell, CListCell.Data, CListCell.Item>.data.ClickPreviousData;
                }
            }
        }
    }
}
