using System.Windows;
using lanleLor.SBus.ViewModels;

namespace lanleLor.SBus.Views
{
    /// <summary>The S-bus editor's templates; their buttons call the methods of the view model they show.</summary>
    public partial class SBusViews
    {
        public SBusViews()
        {
            InitializeComponent();
        }

        private static T ViewModel<T>(object sender) => (T)((FrameworkElement)sender).DataContext;

        private void Add(object sender, RoutedEventArgs e) => ViewModel<SBusAdditionalButtonsViewModel>(sender).Add();

        private void Edit(object sender, RoutedEventArgs e) => ViewModel<SBusStrandRowViewModel>(sender).EditSelf();

        private void AddChild(object sender, RoutedEventArgs e) => ViewModel<SBusStrandRowViewModel>(sender).AddChildToSelf();

        private void Confirm(object sender, RoutedEventArgs e) => ViewModel<SBusNewComponentViewModel>(sender).Confirm();

        private void Close(object sender, RoutedEventArgs e) => ViewModel<SBusNewComponentViewModel>(sender).Close();
    }
}
