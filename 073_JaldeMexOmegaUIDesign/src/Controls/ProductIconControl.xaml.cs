/*
 * ProductInteractiveControl turns a left-button press on the element named PART_Product into
 * bubbling ProductMouseDown, Move, Leave and Up routed events. It attaches the move, leave and up
 * handlers only after a press, so those events form a press-scoped sequence. ProductIconControl
 * derives from it to show a ProductIconRepresentation: a preview press selects the icon and
 * deselects the owning device's channels, and changes to the icon's IsSelected redraw its outline.
 * Both read the attached ProductControl IsSelectable and IsLinkable values to decide what reacts.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using System.Linq;

namespace JaldeMex.Omega.UI.Design.Controls
{
    [TemplatePart(Name = "PART_Product", Type = typeof(UIElement))]
    public class ProductInteractiveControl : UserControl
    {
        /// <summary>
        /// The bubbling strategy lets the device control or any ancestor handle the press without
        /// holding a reference to this control.
        /// </summary>
        public static readonly RoutedEvent ProductMouseDownEvent = EventManager.RegisterRoutedEvent("ProductMouseDown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductIconControl));

        // Provide CLR accessors for the event
        public event RoutedEventHandler ProductMouseDown
        {
            add { AddHandler(ProductMouseDownEvent, value); }
            remove { RemoveHandler(ProductMouseDownEvent, value); }
        }

        public static readonly RoutedEvent ProductMouseLeaveEvent = EventManager.RegisterRoutedEvent("ProductMouseLeave", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductIconControl));
        // Provide CLR accessors for the event
        public event RoutedEventHandler ProductMouseLeave
        {
            add { AddHandler(ProductMouseLeaveEvent, value); }
            remove { RemoveHandler(ProductMouseLeaveEvent, value); }
        }

        public static readonly RoutedEvent ProductMouseUpEvent = EventManager.RegisterRoutedEvent("ProductMouseUp", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductIconControl));
        // Provide CLR accessors for the event
        public event RoutedEventHandler ProductMouseUp
        {
            add { AddHandler(ProductMouseUpEvent, value); }
            remove { RemoveHandler(ProductMouseUpEvent, value); }
        }

        public static readonly RoutedEvent ProductMouseMoveEvent = EventManager.RegisterRoutedEvent("ProductMouseMove", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductIconControl));
        // Provide CLR accessors for the event
        public event RoutedEventHandler ProductMouseMove
        {
            add { AddHandler(ProductMouseMoveEvent, value); }
            remove { RemoveHandler(ProductMouseMoveEvent, value); }
        }

        /// <summary>
        /// The PART_Product element found in OnApplyTemplate; every press-sequence handler is
        /// attached to it.
        /// </summary>
        private UIElement product;

        /// <summary>
        /// A press starts a sequence only when IsSelectable is set; otherwise the mouse event stays
        /// unhandled and keeps bubbling.
        /// </summary>
        private void OnProductMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ProductControl.GetIsSelectable(this))
            {
                // A press released outside the element leaves the up handler attached, so it is
                // taken off first to be added once.
                product.MouseUp -= OnProductMouseUp;
                product.MouseLeave += OnProductMouseLeave;
                product.MouseUp += OnProductMouseUp;
                product.MouseMove += OnProductMouseMove;

                RaiseEvent(new RoutedEventArgs(ProductMouseDownEvent, this));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving detaches the move and leave handlers but keeps the up handler, so a later
        /// release over the element still raises ProductMouseUp.
        /// </summary>
        private void OnProductMouseLeave(object sender, MouseEventArgs e)
        {
            if (ProductControl.GetIsSelectable(this))
            {
                product.MouseMove -= OnProductMouseMove;
                product.MouseLeave -= OnProductMouseLeave;

                RaiseEvent(new RoutedEventArgs(ProductMouseLeaveEvent, this));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Release ends the sequence whatever IsSelectable is, detaching the move, leave and up
        /// handlers before raising ProductMouseUp.
        /// </summary>
        private void OnProductMouseUp(object sender, MouseButtonEventArgs e)
        {
            product.MouseMove -= OnProductMouseMove;
            product.MouseLeave -= OnProductMouseLeave;
            product.MouseUp -= OnProductMouseUp;

            RaiseEvent(new RoutedEventArgs(ProductMouseUpEvent, this));
            e.Handled = true;
        }

        private void OnProductMouseMove(object sender, MouseEventArgs e)
        {
            if (ProductControl.GetIsSelectable(this))
            {
                RaiseEvent(new RoutedEventArgs(ProductMouseMoveEvent, this));
                e.Handled = true;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers are taken off the previous element first, so reapplying the template does
            // not subscribe twice.
            if (product != null)
            {
                product.MouseLeftButtonDown -= OnProductMouseDown;
                product.MouseLeave -= OnProductMouseLeave;
                product.MouseUp -= OnProductMouseUp;
                product.MouseMove -= OnProductMouseMove;
            }

            // FindName searches this control's name scope. If PART_Product is absent, product
            // stays null and none of these events are raised.
            product = FindName("PART_Product") as UIElement;

            if (product != null)
            {
                product.MouseLeftButtonDown += OnProductMouseDown;
            }
        }
    }

    /// <summary>
    /// Logique d'interaction pour ProductIconControl.xaml
    /// </summary>
    public partial class ProductIconControl : ProductInteractiveControl
    {
        /// <summary>
        /// May be null; every handler checks for that.
        /// </summary>
        private readonly ProductIconRepresentation _icon;

        /// <summary>
        /// The owning device view model, reached through the icon's Parentdevice link.
        /// </summary>
        private ProductViewModel Product
        {
            get { return _icon.Parentdevice; }
        }

        /// <summary>
        /// Static, so the first brush found is cached and shared by every icon control.
        /// </summary>
        private static Brush _darkGrey;

        private Brush DarkGrey
        {
            get
            {
                if (_darkGrey == null)
                {
                    _darkGrey = FindResource("SEColor_DarkGrey") as Brush;
                }
                return _darkGrey;
            }
        }

        private static Brush _skyBlue;

        private Brush SkyBlue
        {
            get
            {
                if (_skyBlue == null)
                {
                    _skyBlue = FindResource("SEColor_SkyBlue") as Brush;
                }
                return _skyBlue;
            }
        }

        public ProductIconControl(ProductIconRepresentation icon)
        {

            InitializeComponent();

            Unloaded += ProductIconControl_Unloaded;
            Loaded += ProductIconControl_Loaded;

            // The PropertyChanged subscription is removed again in Unloaded and added again in
            // Loaded. A null icon leaves _icon null, so the guards below return early.
            if (icon != null)
            {
                _icon = icon;

                _icon.PropertyChanged += Icon_PropertyChanged;
            }
            else
            {
                _icon = null;
            }

            // The icon also serves as the binding source for the XAML.
            DataContext = icon;
        }

        /// <summary>
        /// The tunneling preview runs before PART_Product's MouseLeftButtonDown, so selection is
        /// already set when ProductMouseDown is raised. It is skipped in linking mode and does not
        /// mark the event handled.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (_icon == null) return;
            if (!ProductControl.GetIsLinkable(this))
            {
                Product.Channels.ToList().ForEach(c => c.IsSelected = false);
                _icon.IsSelected = true;
                UpdateBorder();
            }
        }

        private void ProductIconControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_icon != null)
            {
                _icon.PropertyChanged -= Icon_PropertyChanged;
                _icon.PropertyChanged += Icon_PropertyChanged;
            }
        }

        private void ProductIconControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_icon != null)
            {
                _icon.PropertyChanged -= Icon_PropertyChanged;
            }
        }

        /// <summary>
        /// Only IsSelected matters, so a selection made elsewhere also redraws this outline.
        /// </summary>
        private void Icon_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ProductIconRepresentation.IsSelected))
                UpdateBorder();

        }

        private void PART_ProductBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            if (_icon == null) return;
            // The thin hover outline appears only when the icon is not selected and linking is
            // off, so it never replaces the selection outline.
            if (!_icon.IsSelected && !ProductControl.GetIsLinkable(this))
            {
                PART_ProductBorder.BorderBrush = DarkGrey;
                PART_ProductBorder.BorderThickness = new Thickness(1);
            }
        }

        private void PART_ProductBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            UpdateBorder();
        }

        private void UpdateBorder()
        {
            if (_icon == null) return;
            // Example: a selected icon with IsSelectable false gets a 3px SkyBlue border; with
            // IsSelectable true, or when the icon is not selected, the border is cleared.
            var drawBorder = _icon.IsSelected && !ProductControl.GetIsSelectable(this);
            PART_ProductBorder.BorderBrush = drawBorder ? SkyBlue : null;
            PART_ProductBorder.BorderThickness = drawBorder ? new Thickness(3) : new Thickness(0);
        }
    }
}
