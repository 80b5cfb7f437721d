/*
 * Code-behind for the manual interface configuration view; the XAML holds its layout and bindings,
 * with no code logic.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaktionslogik für ManualInterfaceConfigView.xaml
    /// </summary>
    public partial class ManualInterfaceConfigView : UserControl
    {
        public ManualInterfaceConfigView()
        {
            InitializeComponent();
        }
    }
}
