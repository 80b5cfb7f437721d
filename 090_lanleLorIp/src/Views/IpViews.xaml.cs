using System.Windows;
using lanleLor.Ip.ViewModels.Unicast;

namespace lanleLor.Ip.Views
{
    /// <summary>The IP module's templates; the unicast name dialog's buttons call its buttons view model's methods.</summary>
    public partial class IpViews
    {
        public IpViews()
        {
            InitializeComponent();
        }

        private static SelectUnicatGroupNameAdditionalButtonsViewModel Buttons(object sender) =>
            (SelectUnicatGroupNameAdditionalButtonsViewModel)((FrameworkElement)sender).DataContext;

        private void Accept(object sender, RoutedEventArgs e) => Buttons(sender).AcceptUnicastGroupName();

        private void Done(object sender, RoutedEventArgs e) => Buttons(sender).Done();

        private void Cancel(object sender, RoutedEventArgs e) => Buttons(sender).Cancel();
    }
}
