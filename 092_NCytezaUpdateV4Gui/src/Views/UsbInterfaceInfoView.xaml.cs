/*
 * Code-behind for the USB interface info view, which only loads its XAML-defined content and
 * bindings.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaktionslogik für UsbInterfaceInfoView.xaml
    /// </summary>
    public partial class UsbInterfaceInfoView : UserControl
    {
        public UsbInterfaceInfoView()
        {
            InitializeComponent();
        }
    }
}
