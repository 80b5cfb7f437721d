/*
 * Code-behind that only loads its XAML: one datapoint row of the group address manager.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Design.Controls.Group_Address
{
    /// <summary>
    /// Логика взаимодействия для GroupAddressControl.xaml
    /// </summary>
    public partial class GroupAddressControl : UserControl
    {
        public GroupAddressControl()
        {
            InitializeComponent();
        }
    }
}
