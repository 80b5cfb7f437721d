/*
 * Picks the hierarchical data template for a ProjectTreeViewItem according to its Type. Each
 * template is supplied through its own property.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.TreeView
{
    public class TreeViewItemDataTemplateSelector : DataTemplateSelector
    {
        public HierarchicalDataTemplate? FloorHierarchicalDataTemplate { get; set; }
        public HierarchicalDataTemplate? ZoneHierarchicalDataTemplate { get; set; }
        public HierarchicalDataTemplate? SubZoneHierarchicalDataTemplate { get; set; }
        public HierarchicalDataTemplate? SwitchboardHierarchicalDataTemplate { get; set; }
        public HierarchicalDataTemplate? DeviceHierarchicalDataTemplate { get; set; }

        public override DataTemplate? SelectTemplate(object? item, DependencyObject container)
        {
            // Items that are not ProjectTreeViewItem, unknown types and unset template properties
            // all return null, leaving WPF to use its default presentation.
            if (item is not ProjectTreeViewItem treeViewItem) return null;
            // Each type maps to its own template, so floors, zones, sub-zones, switchboards and
            // devices can show different content and child bindings.
            return treeViewItem.Type switch
            {
                TreeViewItemType.Floor => FloorHierarchicalDataTemplate,
                TreeViewItemType.Zone => ZoneHierarchicalDataTemplate,
                TreeViewItemType.SubZone => SubZoneHierarchicalDataTemplate,
                TreeViewItemType.Switchboard =>
                SwitchboardHierarchicalDataTemplate,
                TreeViewItemType.Device => DeviceHierarchicalDataTemplate,
                _ => null,
            };
        }
    }
}
