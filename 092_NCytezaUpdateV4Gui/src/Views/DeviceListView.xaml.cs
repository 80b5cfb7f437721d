/*
 * Code-behind for a list view that opens modal dialogs: double-clicking a grid row shows that
 * device's details, and a changelog button opens the changelog dialog for its own data context.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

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

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click with no selected row, or on an item that is not a DeviceViewModel,
            // opens nothing.
            if (((DataGrid)sender).SelectedItem is DeviceViewModel device)
            {
                // Owner ties the dialog to the hosting window, so ShowDialog blocks that window
                // until the dialog closes.
                new DeviceInfoWindow { DataContext = device, Owner = Window.GetWindow(this) }.ShowDialog();
            }
        }

        private void Changelog_Click(object sender, RoutedEventArgs e)
        {
            // The clicked element's DataContext is passed to the dialog unchanged, so the dialog
            // binds to whatever that button is bound to.
            new CChangelogWindow { DataContext = ((FrameworkElement)sender).DataContext, Owner = Window.GetWindow(this) }.ShowDialog();
        }
    }
}
