/*
 * Code-behind that loads a panel showing a channel's product, location, reference and channel
 * labels from its data context.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Controls.Group_Address
{
    /// <summary>
    /// Логика взаимодействия для ChannelItemControl.xaml
    /// </summary>
    public partial class ChannelItemControl : UserControl
    {
        public ChannelItemControl()
        {
            InitializeComponent();
        }
    }
}
