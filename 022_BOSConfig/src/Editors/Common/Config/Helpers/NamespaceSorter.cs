/*
 * Orders tree nodes for sorting: level-1 pairs keep their index order, other pairs sort by text
 * ordinally.
 */
using System.Collections;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Helpers
{
    public class NamespaceSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            if (x is not TreeNode nodex || y is not TreeNode nodey) return 0; //not the correct type so there is nothing to sort
            // Nodes without a Tag compare equal to everything.
            if (nodex.Tag == null || nodey.Tag == null) return 0;
            if (nodex.Level == 1 && nodey.Level == 1) return nodex.Index - nodey.Index;
            return string.CompareOrdinal(nodex.Text, nodey.Text);
        }
    }
}
