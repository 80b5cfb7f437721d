/*
 * Ties the logs grid's lifetime to its view model: loading the control starts the view model's
 * reload cycle and unloading stops it. The reload button awaits one reload and then forces the
 * grid back to a descending sort on its first column. That replaces any sort the user picked by
 * clicking a header.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Zigbee.UI.ViewModels;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    /// <summary>
    /// Logique d'interaction pour ZigbeeLogsControl.xaml
    /// </summary>
    public partial class ZigbeeLogsControl : UserControl
    {
        private readonly ZigbeeLogsControlViewModel _viewModel;
        public ZigbeeLogsControl()
        {
            Loaded += ZigbeeLogsControl_Loaded;
            Unloaded += ZigbeeLogsControl_Unloaded;

            InitializeComponent();

            // Read once, after InitializeComponent has run. If DataContext is not this view model
            // type at that point, the field stays null and the Loaded and Unloaded handlers do
            // nothing.
            _viewModel = DataContext as ZigbeeLogsControlViewModel;
        }

        private void ZigbeeLogsControl_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel?.Load();
        }

        private void ZigbeeLogsControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _viewModel?.Unload();
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            // Reload contents
            await ((ZigbeeLogsControlViewModel)DataContext).ReloadCommandExecute();

            // Sort by Date After Reload
            SortDataGrid(dataGrid, 0, System.ComponentModel.ListSortDirection.Descending);
        }

        static void SortDataGrid(DataGrid dataGrid, int columnIndex = 0, System.ComponentModel.ListSortDirection sortDirection = System.ComponentModel.ListSortDirection.Ascending)
        {
            var column = dataGrid.Columns[columnIndex];

            // Clear current sort descriptions
            dataGrid.Items.SortDescriptions.Clear();

            // Add the new sort description
            dataGrid.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription(column.SortMemberPath, sortDirection));

            // Apply sort
            foreach (var col in dataGrid.Columns)
            {
                // Every column's arrow is cleared first so only the sorted column shows one.
                // SortDirection only sets the header glyph; the SortDescription added above does
                // the actual ordering.
                col.SortDirection = null;
            }
            column.SortDirection = sortDirection;

            // Refresh items to display sort
            dataGrid.Items.Refresh();
        }
    }
}
