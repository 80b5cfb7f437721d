/*
 * Asks the user to wake a battery-powered device (press one of its buttons) before it is read.
 * The window closes by itself with "go on" as soon as a message from the device arrives; the user
 * may also go on or cancel.
 */
using System.ComponentModel;
using System.Windows;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;

namespace JaldeMex.Omega.Zigbee.UI.Dialogs
{
    public partial class WaitForDeviceInteractionWindow : Window
    {
        private readonly BatteryPoweredDeviceViewModel _device;

        public WaitForDeviceInteractionWindow(BatteryPoweredDeviceViewModel device)
        {
            _device = device;
            InitializeComponent();
            DataContext = device;
            _device.PropertyChanged += Device_PropertyChanged;
            Closed += (sender, e) => _device.PropertyChanged -= Device_PropertyChanged;
        }

        /// <summary>
        /// True when the device woke up or the user chose to go on; false when the user cancelled.
        /// </summary>
        public static bool ShowModalDialog(Window owner, BatteryPoweredDeviceViewModel device)
        {
            var window = new WaitForDeviceInteractionWindow(device) { Owner = owner };
            return window.ShowDialog() == true;
        }

        private void Device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The device list sets UpdateTime on every message the device sends.
            if (e.PropertyName == nameof(CommonDeviceViewModel.UpdateTime))
                Dispatcher.BeginInvoke(new System.Action(() => { if (IsVisible) DialogResult = true; }));
        }

        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
