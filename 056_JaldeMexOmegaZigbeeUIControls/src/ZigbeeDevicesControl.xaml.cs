/*
 * Hosts the device grid, taking its view model from the DataContext that markup sets. The view
 * model is loaded when the control loads, and unloaded on unload or when the host window starts
 * closing. A double-click on any cell runs the configure command for the grid's selected device,
 * which the SelectedItem binding keeps in sync.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NLog;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
  /// <summary>
  /// Interaction logic for ZigbeeDevicesControl.xaml
  /// </summary>
  public partial class ZigbeeDevicesControl : UserControl
  {
    private readonly ZigbeeDevicesControlViewModel _viewModel;
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private Window _parent;

    public ZigbeeDevicesControl()
    {
      Loaded += ZigbeeDevicesControl_Loaded;
      Unloaded += ZigbeeDevicesControl_Unloaded;

      InitializeComponent();

      // DataContext is set from markup by InitializeComponent, so this must follow it; it stays
      // null if the resolver returns another type.
      _viewModel = DataContext as ZigbeeDevicesControlViewModel;
    }

    private void ZigbeeDevicesControl_Loaded(object sender, RoutedEventArgs e)
    {
      _logger.Trace(@"ZigbeeDevicesControl_Loaded()");
      _viewModel?.Load();

      _parent = Window.GetWindow(this); 
      if (_parent != null) _parent.Closing += Parent_Closing;

      _logger.Trace(@"ZigbeeDevicesControl_Loaded() done");
    }

    private void ZigbeeDevicesControl_Unloaded(object sender, RoutedEventArgs e)
    {
      _logger.Trace(@"ZigbeeDevicesControl_Unloaded()");
      _viewModel?.Unload();

      if (_parent != null) _parent.Closing -= Parent_Closing;

      _logger.Trace(@"ZigbeeDevicesControl_Unloaded() done");
    }
    private void DataGridCell_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      var device = _viewModel.SelectedDevice;
      if (_viewModel.ConfigureCommand.CanExecute(device))
      {
        _viewModel.ConfigureCommand.Execute(device);
      }
    }

    private void Parent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Unload may run twice: here and again from Unloaded.
      _viewModel?.Unload();
    }

  }
}
