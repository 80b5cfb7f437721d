/*
 * Code-behind for the current-interface view; the XAML and its data bindings define all its
 * content and behaviour.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaktionslogik für CurrentInterfaceView.xaml
    /// </summary>
    public partial class CurrentInterfaceView : UserControl
    {
        public CurrentInterfaceView()
        {
            // InitializeComponent loads the compiled XAML, so named elements exist only after it
            // runs.
            InitializeComponent();
        }
    }
}
