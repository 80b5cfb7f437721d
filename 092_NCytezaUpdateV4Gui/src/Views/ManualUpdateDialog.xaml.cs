/*
 * Code-behind for a modal dialog that closes with a positive result when its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaction logic for ManualUpdateDialog.xaml
    /// </summary>
    public partial class ManualUpdateDialog : Window
    {
        public ManualUpdateDialog()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true closes the window and makes the caller's ShowDialog
            // return true.
            DialogResult = true;
        }
    }
}
