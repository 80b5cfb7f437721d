/*
 * Loads the XAML that lays out the five scene help steps.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Scene
{
    public partial class SceneHelp : UserControl
    {
        public SceneHelp()
        {
            InitializeComponent();
        }
    }
}
