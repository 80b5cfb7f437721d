/*
 * Code-behind for the device-detail dialog; it shows whatever DataContext the opener assigns
 * before calling ShowDialog.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaction logic for DeviceInfoWindow.xaml
    /// </summary>
    public partial class DeviceInfoWindow : Window
    {
        public DeviceInfoWindow()
        {
            InitializeComponent();
        }
    }
}
