/*
 * Expands or collapses every node of a WPF TreeView by recursively walking the item containers
 * rather than the data items. Each data item is mapped to its TreeViewItem through the parent's
 * ItemContainerGenerator. When expanding, a missing container forces a layout pass, so newly
 * expanded levels get containers before the walk descends.
 */
using System.Linq;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.TreeView
{
    public static class TreeViewExtensions
    {
        public static void SetExpansion(this System.Windows.Controls.TreeView treeView, bool isExpanded)
        {
            SetExpansion((ItemsControl)treeView, isExpanded);
        }

        private static void SetExpansion(ItemsControl? parent, bool isExpanded)
        {
            // The TreeView itself is only walked; IsExpanded is set only on TreeViewItem nodes.
            if (parent is TreeViewItem tvi) tvi.IsExpanded = isExpanded;
            // A child whose container has not been generated arrives as null and ends its branch
            // here. When collapsing, no layout pass runs, so such branches are left as they are.
            if (parent == null) return;
            if (!parent.HasItems) return;
            foreach (var child in parent.Items.Cast<object>().Select(i => GetTreeViewItem(parent, i, isExpanded)))
            {
                SetExpansion(child, isExpanded);
            }
        }

        private static TreeViewItem GetTreeViewItem(ItemsControl parent, object item, bool isExpanded)
        {
            var container = item as TreeViewItem;

            if (container != null) return container;

            container = ContainerFromItem(parent, item);

            // Try to generate the ItemsPresenter and the ItemsPanel.
            // by calling ApplyTemplate.  Note that in the
            // virtualizing case even if the item is marked
            // expanded we still need to do this step in order to
            // regenerate the visuals because they may have been virtualized away.

            if (container == null & isExpanded)
            {
                parent.UpdateLayout();
                container = ContainerFromItem(parent, item);
            }

            return container;
        }

        private static TreeViewItem ContainerFromItem(ItemsControl parent, object item)
        {
            return (TreeViewItem)parent.ItemContainerGenerator.ContainerFromItem(item);
        }
    }
}
