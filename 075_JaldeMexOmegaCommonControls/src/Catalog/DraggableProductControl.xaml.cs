/*
 * Displays one catalog product and starts a drag of it onto the design surface when the left
 * button is pressed, provided a DragDropAdornerSupport is set. The drag carries the view model
 * under the "Product" format plus a "source" entry of "catalog". An adorner added to the support's
 * element shows a dashed rectangle for solutions or a snapshot of the preview image otherwise.
 * Double click and left button release run bound commands with the DataContext. The solution and
 * third-party buttons open their context menus on a left click.
 */
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Library.Catalog;
using JaldeMex.Omega.Common.Controls.Adorners;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    /// <summary>
    /// Interaction logic for DraggableProductControl.xaml
    /// </summary>
    public partial class DraggableProductControl : UserControl
    {
        public static readonly DependencyProperty ProductProperty =
            DependencyProperty.Register("Product", typeof(CatalogProductViewModel), typeof(DraggableProductControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ProductImageSizeProperty =
            DependencyProperty.Register("ProductImageSize", typeof(ProductImageSize), typeof(DraggableProductControl), new PropertyMetadata(ProductImageSize.IconMedium));

        /// <summary>
        /// Setting this property also toggles AllowDrop and swaps the QueryContinueDrag handler
        /// through the change callback.
        /// </summary>
        public static readonly DependencyProperty DragDropAdornerSupportProperty =
            DependencyProperty.Register("DragDropAdornerSupport", typeof(IDragDropAdornerSupport), typeof(DraggableProductControl), new PropertyMetadata(null, OnDragDropAdornerSupportChanged));

        public static readonly DependencyProperty MouseDoubleClickCommandProperty =
            DependencyProperty.Register("MouseDoubleClickCommand", typeof(ICommand), typeof(DraggableProductControl), new PropertyMetadata(null));

        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(DraggableProductControl), new PropertyMetadata(null));

        public static readonly DependencyProperty MouseLeftClickCommandProperty =
            DependencyProperty.Register("MouseLeftClickCommand", typeof(ICommand), typeof(DraggableProductControl), new PropertyMetadata(null));

        public DraggableProductControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the product to represent.
        /// </summary>
        public CatalogProductViewModel Product
        {
            get { return (CatalogProductViewModel)GetValue(ProductProperty); }
            set { SetValue(ProductProperty, value); }
        }

        /// <summary>
        /// Gets or sets the product icon size
        /// </summary>
        public ProductImageSize ProductImageSize
        {
            get { return (ProductImageSize)GetValue(ProductImageSizeProperty); }
            set { SetValue(ProductImageSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visual element for which drag&amp;drop is made, which supports the display of adorners.
        /// </summary>
        public IDragDropAdornerSupport DragDropAdornerSupport
        {
            get { return (IDragDropAdornerSupport)GetValue(DragDropAdornerSupportProperty); }
            set { SetValue(DragDropAdornerSupportProperty, value); }
        }

        private static void OnDragDropAdornerSupportChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var draggableProduct = sender as DraggableProductControl;
            if (draggableProduct == null) return;

            // Only a control that has a support accepts drops.
            draggableProduct.AllowDrop = (e.NewValue != null);

            var oldValue = e.OldValue as IDragDropAdornerSupport;
            // Detaches the handler obtained for the old support before attaching the one obtained
            // for the new support.
            if (oldValue != null)
                draggableProduct.RemoveHandler(QueryContinueDragEvent, DragHandlerProvider.GetHandlerForSupport(oldValue));

            var newValue = e.NewValue as IDragDropAdornerSupport;
            if (newValue != null)
                draggableProduct.AddHandler(QueryContinueDragEvent, DragHandlerProvider.GetHandlerForSupport(newValue));
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // No drag starts without a support.
            if (DragDropAdornerSupport == null) return;

            var dataObject = new DataObject("Product", Product);
            dataObject.SetData("source", "catalog");

            if (Product.IsSolution)
            {
                // Each drag loads a fresh dashed rectangle from the SolutionRectangle template; if
                // the template does not yield a Rectangle, no drag starts.
                Rectangle adornerVisual = (this.Resources["SolutionRectangle"] as ControlTemplate).LoadContent() as Rectangle;
                if (adornerVisual == null)
                    return;

                bool heightSet = Product.GhostRectHeight > 0;
                bool widthSet = Product.GhostRectWidth > 0;
                var widthMargin = Product.MarginLeft + Product.MarginRight;
                var heightMargin = Product.MarginTop + Product.MarginBottom;

                // Each side is the ghost size plus both margins, the margins alone when no ghost
                // size is set, or 50 when both are zero. For example, GhostRectHeight 100 with
                // margins 10 and 5 gives 115, and GhostRectWidth 0 with zero margins gives 50.
                if (heightSet)
                    adornerVisual.Height = Product.GhostRectHeight + heightMargin;
                else if(heightMargin > 0)
                    adornerVisual.Height = heightMargin;
                else
                    adornerVisual.Height = 50;
                if (widthSet)
                    adornerVisual.Width = Product.GhostRectWidth + widthMargin;
                else if(widthMargin > 0)
                    adornerVisual.Width = widthMargin;
                else
                    adornerVisual.Width = 50;
                
                var adorneur = new DragDropAdorner(DragDropAdornerSupport.GetUIElement(), adornerVisual, false);
                DragDropAdornerSupport.AddAdorner(adorneur);

                // DoDragDrop blocks until the drop completes or is cancelled.
                DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Move);
            }
            else
            {
                // The adorner is a snapshot of the preview image at its rendered size, drawn at
                // 80% opacity.
                FrameworkElement adornerVisual = BitmapHelpers.CaptureVisual(ImagePreview, new Rect(0, 0, ImagePreview.ActualWidth, ImagePreview.ActualHeight));
                adornerVisual.Width = ImagePreview.ActualWidth;
                adornerVisual.Height = ImagePreview.ActualHeight;
                adornerVisual.Opacity = 0.8;

                var adorneur = new DragDropAdorner(DragDropAdornerSupport.GetUIElement(), adornerVisual, true);
                DragDropAdornerSupport.AddAdorner(adorneur);

                DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Move);
            }
        }

        public ICommand MouseDoubleClickCommand
        {
            get { return (ICommand)GetValue(MouseDoubleClickCommandProperty); }
            set { SetValue(MouseDoubleClickCommandProperty, value); }
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            // The command receives the DataContext, not Product. The event is marked handled only
            // when a bound command allows execution and runs.
            if (MouseDoubleClickCommand != null && MouseDoubleClickCommand.CanExecute(DataContext))
            {
                MouseDoubleClickCommand.Execute(DataContext);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gets or sets the command connected to the <see cref="Key.Enter"/> key.
        /// </summary>
        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command connected to a left click with the mouse.
        /// </summary>
        public ICommand MouseLeftClickCommand
        {
            get { return (ICommand)GetValue(MouseLeftClickCommandProperty); }
            set { SetValue(MouseLeftClickCommandProperty, value); }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Same pattern as the double click: it runs with the DataContext only when a command
            // is bound and allows it.
            if (MouseLeftClickCommand != null && MouseLeftClickCommand.CanExecute(DataContext))
            {
                MouseLeftClickCommand.Execute(DataContext);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the button's context menu below the button on a plain left click, so the menu does
        /// not need a right click.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (sender as Button).ContextMenu.IsEnabled = true;
            (sender as Button).ContextMenu.PlacementTarget = (sender as Button);
            (sender as Button).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as Button).ContextMenu.IsOpen = true;
        }
    }
}
