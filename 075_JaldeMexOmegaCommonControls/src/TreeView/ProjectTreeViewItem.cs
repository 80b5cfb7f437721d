/*
 * Data node for the project tree: each item has a Type, identifying strings, an image, children in
 * an ObservableCollection, and a Parent pointing back up. The parameterless constructor makes a
 * root. The other constructor and AddChild link a node under a parent, optionally through AddOnUi
 * for collections bound to the UI. FindDeviceItem searches the subtree depth first for a device
 * matching all four identifying strings.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;

namespace JaldeMex.Omega.Common.Controls.TreeView
{
    public sealed class ProjectTreeViewItem : NotifyPropertyChangedBase
    {
        public bool IsRoot { get; set; }
        public TreeViewItemType Type { get; set; }

        public ObservableCollection<ProjectTreeViewItem> Children { get; set; }

        public string Name { get; set; }

        public string Domain { get; set; }
        public string Label { get; set; }
        public string Model { get; set; }
        public string Address { get; set; }

        public ImageSource Image { get; set; }

        public ProjectTreeViewItem Parent { get; set; }

        public ProjectTreeViewItem()
        {
            IsRoot = true;
            Children = new ObservableCollection<ProjectTreeViewItem>();
        }

        /// <summary>
        /// The node attaches itself to the parent during construction, so parent must not be null.
        /// IsRoot stays false.
        /// </summary>
        public ProjectTreeViewItem(ProjectTreeViewItem parent, TreeViewItemType type, string name, bool onUi = false)
        {
            Parent = parent;
            Children = new ObservableCollection<ProjectTreeViewItem>();
            Type = type;
            Name = name;
            if (onUi) parent.Children.AddOnUi(this);
            else
            {
                parent.Children.Add(this);
            }
        }
        
        /// <summary>
        /// Parent is set, but the child is not removed from the Children of any previous parent.
        /// </summary>
        public void AddChild(ProjectTreeViewItem child, bool onUi = false)
        {
            child.Parent = this;
            if (onUi) Children.AddOnUi(child);
            else
            {
                Children.Add(child);
            }
        }

        /// <summary>
        /// Checks this node first, then the children in collection order, and returns the first
        /// match. Comparison is exact ordinal string equality, so a null Address matches only a
        /// null argument.
        /// </summary>
        public ProjectTreeViewItem? FindDeviceItem(string name, string domain, string model, string address)
        {
            if (Type == TreeViewItemType.Device &&
                Name == name &&
                Domain == domain &&
                Address == address &&
                Model == model)
                return this;

            foreach (ProjectTreeViewItem child in Children)
            {
                ProjectTreeViewItem? found = child.FindDeviceItem(name, domain, model, address);
                if (found != null) return found;
            }

            return null;
        }
    }
}
