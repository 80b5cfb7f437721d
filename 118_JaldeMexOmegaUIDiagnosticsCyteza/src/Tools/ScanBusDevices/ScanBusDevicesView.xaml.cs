/*
 * Code-behind for the bus-scan results screen, which shows found, missing and unknown devices in
 * three columns of GridScanLineResults, separated by splitters in columns 1 and 3. Two toggle
 * buttons switch every column between its DataGrid and its ProjectTreeView, which share the same
 * cell. IsVisibleChanged handlers on the column containers resize columns 0, 2 and 4 so the shown
 * lists fill the width. When the whole view is hidden, the view model held from Loaded is told to
 * leave the view.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusDevices
{
    public partial class ScanBusDevicesView
    {
        /// <summary>
        /// Taken from DataContext in OnLoaded and used only when the view is hidden.
        /// </summary>
        private ScanBusDevicesViewModel viewModel;

        public ScanBusDevicesView()
        {
            // Must run first, because the named elements used below are null until the XAML is
            // loaded.
            InitializeComponent();

            // Raises Checked, so RawViewToggleButtonOnChecked runs during construction and the
            // screen starts in table view.
            RawViewToggleButton.IsChecked = true;

            Loaded += OnLoaded;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Throws InvalidCastException if DataContext holds another type, and leaves the field
            // null if DataContext is null.
            viewModel = (ScanBusDevicesViewModel)DataContext;
        }

        /// <summary>
        /// Handles the <see cref="E:IsVisibleChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="dependencyPropertyChangedEventArgs">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Only a change to hidden acts, and it needs Loaded to have run first so that
            // viewModel is set.
            if (false == (bool)dependencyPropertyChangedEventArgs.NewValue)
            {
                viewModel.LeaveView();
            }
        }

        /// <summary>
        /// Wired to the container of column 0. With found devices shown, the widths are 1*, 1* and
        /// 0.5*, so 1000 px of free width gives 400, 400 and 200. Hidden, the widths are 0, 1* and
        /// 1*, giving 0, 500 and 500.
        /// </summary>
        private void FoundDevicesGrid_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            if ((bool)e.NewValue == false)
            {
                GridScanLineResults.ColumnDefinitions[0].Width = new GridLength(0);
                GridScanLineResults.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                GridScanLineResults.ColumnDefinitions[4].Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                GridScanLineResults.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                GridScanLineResults.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                GridScanLineResults.ColumnDefinitions[4].Width = new GridLength(.5, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Hiding collapses column 2 to zero width, leaving its splitter in column 3.
        /// </summary>
        private void MissingDevicesGrig_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            if ((bool)e.NewValue == false)
            {
                GridScanLineResults.ColumnDefinitions[2].Width = new GridLength(0);
            }
            else
            {
                GridScanLineResults.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Column 4 takes a half share only while the found-devices column 0 has a width, which
        /// matches the 0.5* set by FoundDevicesGrid_OnIsVisibleChanged. Otherwise it takes a full
        /// share.
        /// </summary>
        private void UnknownDevicesGrid_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                return;
            }

            bool status = (bool)e.NewValue;
            if (status == false)
            {
                GridScanLineResults.ColumnDefinitions[4].Width = new GridLength(0);
            }
            else if (status && GridScanLineResults.ColumnDefinitions[0].Width.Value != 0)
            {
                GridScanLineResults.ColumnDefinitions[4].Width = new GridLength(.5, GridUnitType.Star);
            }
            else
            {
                GridScanLineResults.ColumnDefinitions[4].Width = new GridLength(1, GridUnitType.Star);
            }
        }
        private void RawViewToggleButtonOnChecked(object sender, RoutedEventArgs e)
        {
            // Setting false raises Unchecked rather than Checked, so the two handlers keep the
            // buttons exclusive without calling each other in a loop.
            TreeViewToogleButton.IsChecked = false;

            FoundDevicesGrid.Visibility = Visibility.Visible;
            MissingDevicesGrid.Visibility = Visibility.Visible;
            UnknownDevicesGrid.Visibility = Visibility.Visible;

            FoundDevicesTreeView.Visibility = Visibility.Collapsed;
            MissingDevicesTreeView.Visibility = Visibility.Collapsed;
            UnknownDevicesTreeView.Visibility = Visibility.Collapsed;
        }

        private void TreeViewToogleButtonOnChecked(object sender, RoutedEventArgs e)
        {
            // Clears the table button so that only one view mode stays checked.
            RawViewToggleButton.IsChecked = false;

            FoundDevicesGrid.Visibility = Visibility.Collapsed;
            MissingDevicesGrid.Visibility = Visibility.Collapsed;
            UnknownDevicesGrid.Visibility = Visibility.Collapsed;

            FoundDevicesTreeView.Visibility = Visibility.Visible;
            MissingDevicesTreeView.Visibility = Visibility.Visible;
            UnknownDevicesTreeView.Visibility = Visibility.Visible;

        }
    }
}
