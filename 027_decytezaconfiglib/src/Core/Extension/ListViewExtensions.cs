using System.Windows.Forms;

namespace de.cyteza.config_lib.Core.Extension
{
    /// <summary>
    /// ListView helpers.
    /// </summary>
    public static class ListViewExtensions
    {
        private const string Ascending = " \u25B2";
        private const string Descending = " \u25BC";

        /// <summary>
        /// Marks the sorted column's header with an up or down arrow and clears the mark of all others.
        /// </summary>
        public static void SetSortIcon(this ListView listView, int column, SortOrder order)
        {
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                var header = listView.Columns[i];
                var text = header.Text;
                if (text.EndsWith(Ascending) || text.EndsWith(Descending))
                {
                    text = text.Substring(0, text.Length - Ascending.Length);
                }
                if (i == column && order != SortOrder.None)
                {
                    text += order == SortOrder.Ascending ? Ascending : Descending;
                }
                header.Text = text;
            }
        }
    }
}
