/*
 * Hosts the list of devices seen on the bus. It starts a scan as soon as it loads and stops it
 * through LeaveView whenever it becomes hidden. The view model is read from DataContext at load
 * time, so the DataContext must already be a BusMessagesIdentificationViewModel by then. Two
 * buttons swap which grid is visible, the kept devices or the ignored ones, and each grid shows
 * its own filtered view of the same devices.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice;

public partial class BusMessagesIdentificationView : UserControl
{
    private BusMessagesIdentificationViewModel viewModel;

    public BusMessagesIdentificationView()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        IsVisibleChanged += OnIsVisibleChanged;
    }

    /// <summary>
    /// Stops the scan when the view gets hidden
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="dependencyPropertyChangedEventArgs"></param>
    private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
        if (!(bool) dependencyPropertyChangedEventArgs.NewValue)
        {
            viewModel.LeaveView();
        }
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        viewModel = (BusMessagesIdentificationViewModel)DataContext;

        // StartScanExecute ignores the call while a scan is already running, so a repeated Loaded
        // does not start a second scan.
        viewModel.StartScanExecute();
    }

    private void ShowIgnoredDevicesOnClick(object sender, RoutedEventArgs e)
    {
        // Only one grid and one of the two toggle buttons are visible at a time; the other click
        // handler reverses all four settings.
        DataGrid1.Visibility = Visibility.Hidden;
        DataGrid2.Visibility = Visibility.Visible;
        ButtonShowIgnored.Visibility = Visibility.Hidden;
        ButtonShowDetected.Visibility = Visibility.Visible;
    }

    private void ShowdetectedDevicesOnClick(object sender, RoutedEventArgs e)
    {
        DataGrid1.Visibility = Visibility.Visible;
        DataGrid2.Visibility = Visibility.Hidden;
        ButtonShowIgnored.Visibility = Visibility.Visible;
        ButtonShowDetected.Visibility = Visibility.Hidden;
    }
}
