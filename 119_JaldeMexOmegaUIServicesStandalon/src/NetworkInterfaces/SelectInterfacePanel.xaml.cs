/*
 * Shows the selected connection interface and its test result. A new SelectInterfaceViewModel is
 * built and started on every Loaded and stopped on Unloaded, so the subscriptions to the interface
 * helper exist only while the panel is in the visual tree.
 */
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Standalone;
using System.Windows;

namespace JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces
{
    /// <summary>
    /// Interaction logic for SelectInterfacePanel.xaml
    /// </summary>
    public partial class SelectInterfacePanel
    {
        private SelectInterfaceViewModel _selectInterfaceViewModel;

        public SelectInterfacePanel()
        {
            InitializeComponent();

            Loaded += SelectInterfacePanel_Loaded;
            Unloaded += SelectInterfacePanel_Unloaded;
        }

        private void SelectInterfacePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _selectInterfaceViewModel = new SelectInterfaceViewModel();
            DataContext = _selectInterfaceViewModel;
            _selectInterfaceViewModel.Start();
        }

        private void SelectInterfacePanel_Unloaded(object sender, RoutedEventArgs e)
        {
            _selectInterfaceViewModel.Stop();
        }
    }
}
