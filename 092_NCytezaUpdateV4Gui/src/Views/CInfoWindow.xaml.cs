using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaction logic for CInfoWindow.xaml
    /// </summary>
    public partial class CInfoWindow : Window
    {
        public CInfoWindow()
        {
            InitializeComponent();
        }
    }
}
