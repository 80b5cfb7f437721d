/*
 * A channel description view with no behaviour of its own; the constructor only loads its empty
 * markup.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Controls
{
    /// <summary>
    /// Interaction logic for ProductChannelDescriptionControl.xaml
    /// </summary>
    public partial class ProductChannelDescriptionControl : UserControl
    {
        public ProductChannelDescriptionControl()
        {
            InitializeComponent();
        }

    }
}
