/*
 * Code-behind for the IP tunneling interface info view, which holds no logic beyond loading its
 * XAML markup.
 */
using NCytezaUpdateV4Gui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace NCytezaUpdateV4Gui.Views
{
    /// <summary>
    /// Interaktionslogik für IpTunnelingInterfaceInfoView.xaml
    /// </summary>
    public partial class IpTunnelingInterfaceInfoView : UserControl
    {
        public IpTunnelingInterfaceInfoView()
        {
            // This must run before the view's named elements or bindings are used.
            InitializeComponent();
        }
    }
}
