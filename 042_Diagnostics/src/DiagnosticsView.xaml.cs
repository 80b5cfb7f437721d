/*
 * Hosts the CYTEZA and Zigbee diagnostics tabs and ties the Zigbee view models to this control's
 * lifetime. The constructor registers those view models as singletons and points the Zigbee
 * controls' resolver at DIHelper, then builds the XAML. Unloaded removes the same registrations.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls.Themes;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.UI.Diagnostics.Zigbee;
using JaldeMex.Omega.Zigbee.UI.Controls;
using JaldeMex.Omega.Zigbee.UI.Devices;

namespace JaldeMex.Omega.UI.Diagnostics
{
    /// <summary>
    /// Interaction logic for DiagnosticsView.xaml
    /// </summary>
    public partial class DiagnosticsView : UserControl
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        public DiagnosticsView()
        {
            ThemesHelper.InitializeResourcesBrandIdentity();
            // Registration runs before InitializeComponent so the services are in place when the
            // XAML creates the child views.
            InitializeServices();
            InitializeComponent();
            Unloaded += DiagnosticsView_Unloaded;
        }

        private void InitializeServices()
        {
            DIHelper.AddSingleton<DiagnosticsZigbeeViewModel>();
            DIHelper.AddSingleton<ZigbeeDevicesControlViewModel>();
            DIHelper.AddSingleton<ZigbeeLogsControlViewModel>();
            DIHelper.AddSingleton<ZigbeeMonitorControlViewModel>();
            DIHelper.AddSingleton<ZigbeeNetworkControlViewModel>();
            // Zigbee controls look up every type through DIHelper's required-service lookup.
            JaldeMex.Omega.Zigbee.UI.Controls.DISource.Resolver = (type) => DIHelper.GetRequiredService(type);
        }

        private void DisposeServices()
        {
            // Mirrors the five registrations in InitializeServices, so a view model added there
            // must be removed here too.
            DIHelper.Remove<DiagnosticsZigbeeViewModel>();
            DIHelper.Remove<ZigbeeDevicesControlViewModel>();
            DIHelper.Remove<ZigbeeLogsControlViewModel>();
            DIHelper.Remove<ZigbeeMonitorControlViewModel>();
            DIHelper.Remove<ZigbeeNetworkControlViewModel>();
        }

        private void DiagnosticsView_Unloaded(object sender, RoutedEventArgs e)
        {
            _logger.Trace("DiagnosticsView_Unloaded()");
            DisposeServices();
            _logger.Trace("DiagnosticsView_Unloaded() done");
        }
    }
}
