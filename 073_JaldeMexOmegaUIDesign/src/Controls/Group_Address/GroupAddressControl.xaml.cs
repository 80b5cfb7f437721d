/*
 * Code-behind that only loads its XAML, which declares an empty user control.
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
