using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaktionslogik für DeviceListView.xaml
    /// </summary>
    public partial class DeviceListView : UserControl
    {
        public DeviceListView()
        {
            InitializeComponent();
        }
    }
}
