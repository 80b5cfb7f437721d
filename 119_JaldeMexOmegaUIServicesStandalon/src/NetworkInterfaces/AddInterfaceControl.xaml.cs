/*
 * Code-behind for the add/edit interface form that only loads the XAML layout. Its bindings expect
 * a data context exposing Name, Server, Port, UseNat and the test, OK and Cancel commands.
 */
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces
{
    /// <summary>
    /// Interaction logic for AddInterfaceControl.xaml
    /// </summary>
    public partial class AddInterfaceControl : UserControl
    {
        public AddInterfaceControl()
        {
            InitializeComponent();
        }
    }
}
