using System.Windows.Controls;

namespace Cyteza.Ets.Setup
{
    /// <summary>
    /// Interaction logic for InitializingControl.xaml
    /// </summary>
    public partial class InitializingControl : UserControl
    {
        public InitializingControl()
        {
            InitializeComponent();
        }
    }
}
