/*
 * Window owned by the application's main window that shows toasts from its own
 * ToasterWindowViewModel. It keeps its bottom-right corner 24 units inside the owner's
 * bottom-right corner. After Loaded it recomputes its position whenever the owner's size or
 * location or its own size changes, and Unloaded detaches those handlers. NewToast, RemoveToast
 * and each toast's button all forward to the view model.
 */
using System;
using System.Windows;

namespace JaldeMex.Omega.Common.Controls.Toaster
{
    /// <summary>
    /// Interaction logic for ToasterWindow.xaml
    /// </summary>
    public partial class ToasterWindow : Window
    {
        private readonly ToasterWindowViewModel toasterViewModel;
        public ToasterWindow()
        {
            InitializeComponent();
            // The owner is read when this constructor runs and must exist, because Loaded and
            // UpdatePosition dereference it.
            Owner = Application.Current.MainWindow;

            toasterViewModel = new ToasterWindowViewModel();
            DataContext = toasterViewModel;

            Loaded += ToasterWindow_Loaded;
            Unloaded += ToasterWindow_Unloaded;
        }

        public void NewToast(Criticity criticity, string description, string title = null)
        {
            toasterViewModel.AddToast( criticity, description, title);
        }

        public void RemoveToast()
        {
            toasterViewModel.RemoveToast();
        }

        private void ToasterWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            Window owner = Owner;
            if (owner != null)
            {
                owner.SizeChanged -= OwnerOnSizeChanged;
                owner.LocationChanged -= OwnerOnLocationChanged;
            }
            SizeChanged -= ToasterWindow_SizeChanged;
        }

        private void ToasterWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Owner!.SizeChanged += OwnerOnSizeChanged;
            Owner.LocationChanged += OwnerOnLocationChanged;
            SizeChanged += ToasterWindow_SizeChanged;
            UpdatePosition();
        }

        private void ToasterWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        private void OwnerOnLocationChanged(object? sender, EventArgs e)
        {
            UpdatePosition();
        }

        private void OwnerOnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        private void Owner_LocationChanged(object? sender, EventArgs e)
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            // PointToScreen returns device pixels, and TransformFromDevice converts them to
            // device-independent units, the same units as Left, Top and ActualWidth.
            System.Windows.Media.Matrix toDevice = PresentationSource.FromVisual(Owner!)!.CompositionTarget!.TransformFromDevice;
            Point location = toDevice.Transform(Owner!.PointToScreen(new Point(0, 0)));

            // Example: an owner at X 100 and 800 wide, with toasts 300 wide, gives Left = 100 +
            // 800 - 24 - 300 = 576.
            Left = location.X + Owner.ActualWidth - 24 - ToastItems.ActualWidth;
            Top = location.Y + Owner.ActualHeight - 24 - ToastItems.ActualHeight;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Removes the toast at index 0, not necessarily the one whose button was clicked.
            toasterViewModel.RemoveToast();
        }
    }
}
