/*
 * Previews the touch panel for the selected product. The constructor builds a
 * FourInchTouchPreviewViewModel from the product and sets it as DataContext, and the XAML shows
 * its Name. While the control is loaded it listens to the product's ProductChanged event. A rename
 * only updates Name; any other change asks the view model to rebuild its screens on the UI thread.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Windows;
    using System.Windows.Controls;
    using OmegaProduct;

    /// <summary>
    /// Interaction logic for FourInchTouchPreview.xaml
    /// </summary>
    public partial class FourInchTouchPreview : UserControl
    {
        /// <summary>
        /// Kept so the handler can be detached on Unloaded from the same product it was attached
        /// to.
        /// </summary>
        private readonly ProductViewModel _selectedProduct;
        private readonly FourInchTouchPreviewViewModel _dataContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="FourInchTouchPreview"/> class.
        /// </summary>
        /// <param name="selectedProduct">The current selected product</param>
        public FourInchTouchPreview(ProductViewModel selectedProduct)
        {
            _selectedProduct = selectedProduct;
            InitializeComponent();

            _dataContext = new FourInchTouchPreviewViewModel(selectedProduct);
            DataContext = _dataContext;

            // Subscribing in Loaded and detaching in Unloaded keeps the product's event from
            // holding a reference to this control after it leaves the visual tree.
            Loaded += FourInchTouchPreviewPreview_Loaded;
            Unloaded += FourInchTouchPreviewPreview_Unloaded;
        }

        /// <summary>
        /// Handles the loaded event of the <see cref="FourInchTouchPreview"/> class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event information.</param>
        private void FourInchTouchPreviewPreview_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedProduct.ProductChanged += SelectedProduct_ProductChanged;
        }

        /// <summary>
        /// Handles the unloaded event of the <see cref="FourInchTouchPreview"/> class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event information.</param>
        private void FourInchTouchPreviewPreview_Unloaded(object sender, RoutedEventArgs e)
        {
            _selectedProduct.ProductChanged -= SelectedProduct_ProductChanged;
        }

        /// <summary>
        /// Handles the event product changed event of the <see cref="ProductViewModel"/> class.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event information.</param>
        private void SelectedProduct_ProductChanged(object sender, ProductChangedEventArgs e)
        {
            // A differing name counts as a rename. Name is updated and the method returns without
            // refreshing the screens for that event.
            if (e.Product.Name != _dataContext.Name)
            {
                _dataContext.Name = e.Product.Name;
                return;
            }

            // Dispatcher.Invoke runs the update on the application's UI thread and blocks the
            // caller until it finishes, so events raised on other threads can still update bound
            // objects.
            Application.Current.Dispatcher.Invoke(() =>
            {
                _dataContext.UpdateScreens(e.Product);
            });
        }
    }
}
