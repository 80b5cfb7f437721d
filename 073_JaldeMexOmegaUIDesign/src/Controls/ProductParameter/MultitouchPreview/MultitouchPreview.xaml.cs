/*
 * Shows a product's screens in TabScreens and changes screen on a sideways mouse drag. The
 * constructor sets a MultitouchPreviewViewModel as DataContext. While loaded, the control follows
 * ProductChanged to rename that view model or rebuild its screens on the UI thread. A press
 * attaches move and release handlers, and the first move past SwipeLength changes screen once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview
{
    public partial class MultitouchPreview : UserControl
    {
        private const int SwipeLength = 100;
        private Point mouseStartPoint;
        /// <summary>
        /// Set after one screen change, so a single drag moves by one screen however far it goes;
        /// it is cleared on press and on release.
        /// </summary>
        private bool currentlySwipping = false;

        private ProductViewModel _selectedProduct;
        private MultitouchPreviewViewModel _dataContext;

        public MultitouchPreview(ProductViewModel selectedProduct)
        {
            _selectedProduct = selectedProduct;
            this.InitializeComponent();
            _dataContext = new MultitouchPreviewViewModel(selectedProduct);
            DataContext = _dataContext;

            // Subscribing on Loaded and removing on Unloaded keeps the product's event from
            // holding this control after it leaves the visual tree.
            Loaded += MultitouchPreview_Loaded;
            Unloaded += MultitouchPreview_Unloaded;
        }

        private void MultitouchPreview_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedProduct.ProductChanged += SelectedProduct_ProductChanged;
        }

        private void MultitouchPreview_Unloaded(object sender, RoutedEventArgs e)
        {
            _selectedProduct.ProductChanged -= SelectedProduct_ProductChanged;
        }

        private void SelectedProduct_ProductChanged(object sender, ProductChangedEventArgs e)
        {
            // A name change only renames the view model and returns, so the same event does not
            // also rebuild the screens.
            if (e.Product.Name != _dataContext.Name)
            {
                _dataContext.Name = e.Product.Name;
                return;
            }

            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(delegate // Need to run this as main thread
            {
                _dataContext.UpdateScreens(e.Product);
            }));
        }

        private void SelectPreviousScreen()
        {
            if (!TabScreens.HasItems)
            {
                return;
            }

            // Wraps around: index 0 of 3 screens becomes 2, and SelectNextScreen likewise turns 2
            // back into 0.
            if (TabScreens.SelectedIndex == 0)
            {
                TabScreens.SelectedIndex = TabScreens.Items.Count - 1;
            }
            else
            {
                TabScreens.SelectedIndex--;
            }
        }

        private void SelectNextScreen()
        {
            if (!TabScreens.HasItems)
            {
                return;
            }

            if (TabScreens.Items.Count - 1 == TabScreens.SelectedIndex)
            {
                TabScreens.SelectedIndex = 0;
            }
            else
            {
                TabScreens.SelectedIndex++;
            }
        }

        private void OnScreen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            currentlySwipping = false;

            mouseStartPoint = e.GetPosition(this);

            MouseMove -= ProductPreview_MouseMove;
            MouseUp -= ProductPreview_MouseUp;
            MouseMove += ProductPreview_MouseMove;
            MouseUp += ProductPreview_MouseUp;
        }

        private void ProductPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released && e.RightButton == MouseButtonState.Released && e.MiddleButton == MouseButtonState.Released)
            {
                currentlySwipping = false;
                MouseMove -= ProductPreview_MouseMove;
                MouseUp -= ProductPreview_MouseUp;
                return;
            }

            if (!currentlySwipping)
            {
                Point mouseCurrentPoint = e.GetPosition(this);

                // Dragging right past start X + 100 shows the previous screen, and dragging left
                // below start X - 100 shows the next one; for example, a start of 200 and a
                // current X of 320 gives the previous screen.
                if (mouseCurrentPoint.X > mouseStartPoint.X + SwipeLength)
                {
                    SelectPreviousScreen();
                    currentlySwipping = true;
                }

                if (mouseCurrentPoint.X < mouseStartPoint.X - SwipeLength)
                {
                    SelectNextScreen();
                    currentlySwipping = true;
                }
            }

            e.Handled = true;
        }

        private void ProductPreview_MouseUp(object sender, MouseButtonEventArgs e)
        {
            currentlySwipping = false;

            // Detaching here pairs with the attach in OnScreen_MouseDown, so later moves are
            // ignored until the next press.
            MouseMove -= ProductPreview_MouseMove;
            MouseUp -= ProductPreview_MouseUp;
        }
    }
}
