/*
 * Sets up a grid of group addresses that starts sorted by datapoint name and sorts the address
 * column numerically when its header is clicked. The constructor creates the view model, adds the
 * initial sort, and hooks grid sorting and unloading. Clicks on other columns keep the grid's
 * default sorting.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace JaldeMex.Omega.UI.Design.Controls.GroupAddressesEditor
{
    public partial class GroupAddressesEditorView
    {
        public GroupAddressesEditorView()
        {
            InitializeComponent();
            DataContext = new GroupAddressesEditorViewModel();
            CollectionViewSource.GetDefaultView(
                    ((GroupAddressesEditorViewModel)DataContext).GroupAddresses)
                .SortDescriptions.Add(new SortDescription("DatapointName", ListSortDirection.Ascending));
            dgGroupAddresses.Sorting += OnGroupAddressesSorting;
            // Avoid memory leaks 
            Unloaded += GroupAddressesEditorView_Unloaded;
        }

        private void GroupAddressesEditorView_Unloaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
        }

        private void OnGroupAddressesSorting(object sender, DataGridSortingEventArgs e)
        {
            var col = e.Column;
            if (ReferenceEquals(col, colAddress))
            {
                var view = CollectionViewSource.GetDefaultView(dgGroupAddresses.ItemsSource);
                if (null != view && view.CanSort)
                {
                    // Handled stops the grid's built-in text sort. The direction switches to
                    // Descending only from Ascending, so the first click, when no direction is set
                    // yet, sorts ascending.
                    e.Handled = true;
                    var order = col.SortDirection == ListSortDirection.Ascending
                        ? ListSortDirection.Descending
                        : ListSortDirection.Ascending;
                    // Assigning CustomSort on the ListCollectionView clears its SortDescriptions,
                    // so the comparer replaces the initial datapoint-name order.
                    col.SortDirection = order;
                    ((ListCollectionView)view).CustomSort = new GroupAddressComparer(order);
                }
            }
        }
    }
}
