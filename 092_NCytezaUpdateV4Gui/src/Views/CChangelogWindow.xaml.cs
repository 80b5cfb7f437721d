/*
 * Code-behind for the changelog dialog; its content comes entirely from XAML bindings to the
 * DataContext a caller assigns.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaction logic for CChangelogWindow.xaml
    /// </summary>
    public partial class CChangelogWindow : Window
    {
        public CChangelogWindow()
        {
            InitializeComponent();
        }
    }
}
