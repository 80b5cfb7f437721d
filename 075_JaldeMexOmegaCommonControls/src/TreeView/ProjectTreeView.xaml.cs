/*
 * Shows ItemsSource in a WPF TreeView under two buttons that collapse or expand every level. The
 * recursive walk is handed to the TreeView SetExpansion extension.
 */
using System.Collections.Generic;
using System.Windows;

namespace JaldeMex.Omega.Common.Controls.TreeView
{
    /// <summary>
    /// Interaction logic for ProjectTreeView.xaml
    /// </summary>
    public partial class ProjectTreeView
    {
        /// <summary>
        /// The property is typed as List&lt;object&gt;, so a binding must supply that list type. A
        /// List raises no change notifications, so only assigning a new list refreshes the tree.
        /// </summary>
        public List<object> ItemsSource
        {
            get => (List<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(List<object>), typeof(ProjectTreeView));

        public ProjectTreeView()
        {
            InitializeComponent();
        }

        private void CollapseAllOnClick(object sender, RoutedEventArgs e)
        {
            TreeView.SetExpansion(false);
        }

        private void ExpandAllOnClick(object sender, RoutedEventArgs e)
        {
            TreeView.SetExpansion(true);
        }
    }
}
