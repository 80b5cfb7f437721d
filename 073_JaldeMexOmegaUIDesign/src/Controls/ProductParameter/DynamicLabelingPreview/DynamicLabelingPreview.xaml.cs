/*
 * Hosts the device preview. The constructor builds the view model with a new helper and sets it as
 * DataContext; Loaded subscribes to the product's ProductChanged event, and Unloaded unsubscribes
 * and disposes the view model. A product change with a different name only updates the view
 * model's name, while a change with the same name rebuilds the device on the UI thread.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    /// <summary>
    /// Interaction logic for DynamicLabelingPreview.xaml
    /// </summary>
    public partial class DynamicLabelingPreview
    {
        private readonly ProductViewModel _selectedProduct;

        private DynamicLabelingPreviewViewModel _dataContext;

        private bool _dataContextDisposed;

        public DynamicLabelingPreview(ProductViewModel selectedProduct)
        {
            // Save and set the DataContext
            _selectedProduct = selectedProduct;
            InitializeComponent();

            DynamicLabelingHelpers dynamicLabelingHelpers = new DynamicLabelingHelpers();

            _dataContext = new DynamicLabelingPreviewViewModel(selectedProduct, dynamicLabelingHelpers);
            DataContext = _dataContext;

            // Load/Unload events
            Loaded += FourInchTouchPreviewPreview_Loaded;
            Unloaded += FourInchTouchPreviewPreview_Unloaded;
        }


        private void FourInchTouchPreviewPreview_Loaded(object sender, RoutedEventArgs e)
        {
            if (_dataContextDisposed)
            {
                _dataContext = new DynamicLabelingPreviewViewModel(_selectedProduct, new DynamicLabelingHelpers());
                DataContext = _dataContext;
                _dataContextDisposed = false;
            }

            _selectedProduct.ProductChanged += SelectedProduct_ProductChanged;
        }

        /// <summary>
        /// Unsubscribing first keeps later product changes from reaching the disposed view model.
        /// </summary>
        private void FourInchTouchPreviewPreview_Unloaded(object sender, RoutedEventArgs e)
        {
            _selectedProduct.ProductChanged -= SelectedProduct_ProductChanged;
            _dataContext.Dispose();
            _dataContextDisposed = true;
        }

        private void SelectedProduct_ProductChanged(object sender, ProductChangedEventArgs e)
        {
            if (e.Product.Name != _dataContext.Name)
            {
                _dataContext.Name = e.Product.Name;
                return;
            }
            
            // Dispatcher.Invoke runs UpdateDevice synchronously on the application's UI thread, so
            // the event may be raised from any thread.
            Application.Current.Dispatcher.Invoke(() =>
                {
                    _dataContext.UpdateDevice(e.Product);
                }
            );
        }
    }
}
