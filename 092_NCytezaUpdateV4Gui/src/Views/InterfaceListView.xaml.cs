/*
 * Code-behind for the interface list view; it only loads its XAML, and the list content comes from
 * bindings.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaktionslogik für InterfaceListView.xaml
    /// </summary>
    public partial class InterfaceListView : UserControl
    {
        public InterfaceListView()
        {
            InitializeComponent();
        }
    }
}
