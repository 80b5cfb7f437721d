/*
 * Code-behind for the main window that adds nothing beyond loading its XAML-defined layout.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;

namespace NCytezaUpdateV4Gui
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
