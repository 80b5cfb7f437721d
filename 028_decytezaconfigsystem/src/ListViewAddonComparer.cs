/*
 * Orders ListView rows by the text of one sub-item column, for use as a list view's item sorter.
 * Assigning Column picks the column: a new column starts ascending, and the same column again
 * flips the direction. The addon ID column is compared numerically as "developer-addon" pairs
 * through the string Compare overload and Split. Every other column uses plain string comparison.
 * A row without that sub-item gives null, which sorts first when ascending.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace de.cyteza.config_system
{
    class ListViewAddonComparer : IComparer
    {
        /// <summary>
        /// Index of the sub-item being compared; the default constructor uses AddonIDColumn.
        /// </summary>
        private int column;

        internal const int AddonIDColumn = 4;

        private bool reverse;

        public ListViewAddonComparer() : this(AddonIDColumn)
        {

        }

        public ListViewAddonComparer(int column)
        {
            this.column = column;
        }

        public int Column
        {
            get { return column; }
            
            // Assigning the current column toggles Reverse, while assigning another column resets
            // it to ascending.
            internal set
            {
                if (value != column)
                {
                    column = value;
                    reverse = false;
                    return;
                }

                reverse = !reverse;
            }
        }

        public bool Reverse
        {
            get { return reverse; }
            
            internal set { reverse = value; }
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            ListViewItem.ListViewSubItemCollection itemXSubItems = ((ListViewItem) x).SubItems;
            ListViewItem.ListViewSubItemCollection itemYSubItems = ((ListViewItem) y).SubItems;

            string valueX = null;
            string valueY = null;

            if (itemXSubItems.Count > Column)
            {
                valueX = itemXSubItems[Column].Text;
            }
            if (itemYSubItems.Count > Column)
            {
                valueY = itemYSubItems[Column].Text;
            }

            switch (Column)
            {
                case AddonIDColumn:
                    // Swapping the operands reverses the order, so null values sort last when
                    // reversed.
                    if (Reverse)
                    {
                        string helper = valueX;
                        valueX = valueY;
                        valueY = helper;
                    }
                    return Compare(valueX, valueY);

                default:
                    // Negating the result flips the order for descending sorts.
                    return String.Compare(valueX, valueY) * (Reverse ? -1 : 1);
            }
        }

        #endregion

        public int Compare(string x, string y)
        {
            if (x == null)
            {
                return (y == null) ? 0 : -1;
            }

            if (y == null)
            {
                return 1;
            }

            int xdevid = -1;
            int xaddonid = -1;
            int ydevid = -1;
            int yaddonid = -1;

            Split(x, out xdevid, out xaddonid);
            Split(y, out ydevid, out yaddonid);

            // Developer IDs decide first. For example, "3-10" against "3-9" gives 10 - 9 = 1, so
            // "3-9" comes first.
            return (xdevid == ydevid) ? xaddonid - yaddonid : xdevid - ydevid;
        }

        private void Split(string identifier, out int developerID, out int addonID)
        {
            developerID = -1;
            addonID = -1;

            string[] temp = identifier.Split('-');

            // Without a hyphen both parts stay -1, and a part that fails to parse becomes 0
            // through TryParse.
            if (temp.Length > 1)
            {
                int.TryParse(temp[0], out developerID);
                int.TryParse(temp[1], out addonID);
            }
        }
    }
}
