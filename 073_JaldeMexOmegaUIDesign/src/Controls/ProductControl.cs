/*
 * Hosts one product on the canvas and swaps its content between a device view and a load view as
 * the DataContext changes. It also defines three inherited attached properties, IsLinkable,
 * IsSelectable and SelectChannelCommand. A value set on the product control therefore reaches the
 * channel controls inside it, which read the values through the static getters. Dispose detaches
 * the DataContext handler and disposes whichever view is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public class ProductControl : ContentControl
    {
        #region Is Linkable

        /// <summary>
        /// Registered with Inherits and a default of false, so a channel is linkable only when it
        /// or an ancestor sets true, such as a ProductControl created by ProductCanvas.
        /// </summary>
        public static readonly DependencyProperty IsLinkableProperty =
            DependencyProperty.RegisterAttached("IsLinkable", typeof(bool),
            typeof(ProductControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public bool IsLinkable
        {
            get { return GetIsLinkable(this); }
            set { SetIsLinkable(this, value); }
        }

        [AttachedPropertyBrowsableForType(typeof(ProductControl))]
        public static Boolean GetIsLinkable(Control obj) => (Boolean)obj.GetValue(IsLinkableProperty);

        public static void SetIsLinkable(Control obj, bool value) => obj.SetValue(IsLinkableProperty, value);

        #endregion Is Linkable

        #region Select Channel Command

        /// <summary>
        /// Also inherited. A null value, which is the default, makes the channel controls skip
        /// selection on press.
        /// </summary>
        public static readonly DependencyProperty SelectChannelCommandProperty =
            DependencyProperty.RegisterAttached("SelectChannelCommand", typeof(ICommand),
            typeof(ProductControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public ICommand SelectChannelCommand
        {
            get { return GetSelectChannelCommand(this); }
            set { SetSelectChannelCommand(this, value); }
        }

        [AttachedPropertyBrowsableForType(typeof(ProductControl))]
        public static ICommand GetSelectChannelCommand(Control obj) => (ICommand)obj.GetValue(SelectChannelCommandProperty);

        public static void SetSelectChannelCommand(Control obj, ICommand value) => obj.SetValue(SelectChannelCommandProperty, value);

        #endregion Select Channel Command

        public static readonly DependencyProperty IsSelectableProperty =
            DependencyProperty.RegisterAttached("IsSelectable", typeof(bool),
            typeof(ProductControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public bool IsSelectable
        {
            get { return GetIsSelectable(this); }
            set { SetIsSelectable(this, value); }
        }

        [AttachedPropertyBrowsableForType(typeof(ProductControl))]
        public static bool GetIsSelectable(Control obj) => (bool)obj.GetValue(IsSelectableProperty);

        public static void SetIsSelectable(Control obj, bool value) => obj.SetValue(IsSelectableProperty, value);

        private enum RenderedState { None, Device, Load }
        /// <summary>
        /// Starts as None, so the first DataContext always creates a view.
        /// </summary>
        private RenderedState renderedState;

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RenderedState NewRenderedState;

            // When the old context was a product, the current device or load view has its own
            // DataContext cleared before anything is replaced.
            if (e.OldValue is ProductViewModel productViewModel && Content != null)
            {
                ProductDeviceControl productDeviceControl = Content as ProductDeviceControl;
                if(productDeviceControl != null)
                {
                    productDeviceControl.DataContext = null;
                }

                ProductLoadControl productLoadControl = Content as ProductLoadControl;
                if (productLoadControl != null)
                {
                    productLoadControl.DataContext = null;
                }
            }

            // A product whose Device is set gets the device view; anything else, including a null
            // context or a non-product, counts as Load. For example, switching from a product with
            // a Device to one without gives Load, which differs from Device, so Content becomes a
            // new ProductLoadControl.
            NewRenderedState = (e.NewValue as ProductViewModel)?.Device != null ? RenderedState.Device : RenderedState.Load;
            // Content is only replaced when the kind changes, so two device products in a row keep
            // the same ProductDeviceControl instance.
            if (NewRenderedState != renderedState)
            {
                if (NewRenderedState == RenderedState.Device)
                {
                    Content = new ProductDeviceControl();
                }
                else if (NewRenderedState == RenderedState.Load)
                {
                    Content = new ProductLoadControl();
                }
                else
                {
                    Content = null;
                }

                renderedState = NewRenderedState;
            }
            else if (Content is FrameworkElement keptView)
            {
                keptView.ClearValue(FrameworkElement.DataContextProperty);
            }
        }

        public ProductControl()
        {
            this.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Only one of the two views can be the Content, so at most one Dispose call runs before
        /// Content is cleared.
        /// </summary>
        public void Dispose()
        {
            this.DataContextChanged -= OnDataContextChanged;
            ProductDeviceControl productDeviceControl = Content as ProductDeviceControl;
            if (productDeviceControl != null)
            {
                productDeviceControl.Dispose();
            }
            else
            {
                ProductLoadControl productLoadControl = Content as ProductLoadControl;
                if (productLoadControl != null)
                {
                    productLoadControl.Dispose();
                }
            }
            Content = null;
        }
    }
}
