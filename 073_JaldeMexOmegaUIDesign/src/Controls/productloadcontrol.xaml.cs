/*
 * Builds the visual for one product on the design canvas from its ProductViewModel data context.
 * On each context change it fills PART_Grid with a channel control for the first channel, an
 * optional datapoint description control and an icon control, then subscribes to the view model's
 * property changes. Those notifications, the IsSelectable attached value, mouse hover and size
 * changes drive two outputs: the border drawn by BorderDevice and the name label's placement
 * through a ProductNameAdapter. Unloading only unsubscribes from the view model, so Dispose must
 * be called explicitly to detach the remaining handlers and dispose the channel controls.
 */
using NLog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public partial class ProductLoadControl : UserControl
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The counter is shared by all instances, and each constructor takes the next value so
        /// that log lines from different controls can be told apart.
        /// </summary>
        private static int _instanceId = 0;
        public int InstanceId { get; set; }

        private ProductNameAdapter _productNameAdapter;
        /// <summary>
        /// InitializeComponent must run before the name adapter is built, because the adapter
        /// copies font settings from TextBlockNameDisplay, which exists only after it.
        /// </summary>
        public ProductLoadControl()
        {
            InstanceId = _instanceId++;
            _logger.Debug($"[{InstanceId}] constructor ProductLoadControl()");
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            // The border is re-evaluated whenever the ProductControl.IsSelectable attached value
            // on this control changes, because the selection border needs both a selected product
            // and a selectable control.
            new PropertyChangeNotifier(
                this,
                ProductControl.IsSelectableProperty)
                .ValueChanged += (s, e) => UpdateBorder();
            this.Unloaded += ProductLoadControl_Unloaded;
            this.Loaded += ProductLoadControl_Loaded;
            this.SizeChanged += ProductLoadControl_SizeChanged;
            _productNameAdapter = new ProductNameAdapter(TextBlockNameDisplay);
        }
        /// <summary>
        /// DataContext is set to null while OnDataContextChanged is still attached, so that handler
        /// unsubscribes the old view model; with a null new value it adds no controls and never
        /// touches the already cleared adapter.
        /// </summary>
        public void Dispose()
        {
            _logger.Debug($"[{InstanceId}] ProductLoadControl.Dispose()");
            Unloaded -= ProductLoadControl_Unloaded;
            Loaded -= ProductLoadControl_Loaded;
            SizeChanged -= ProductLoadControl_SizeChanged;
            _productNameAdapter = null;
            DataContext = null;
            DataContextChanged -= OnDataContextChanged;
            Content = null;
            // Channel controls get explicit disposal before the grid is cleared, while the icon
            // and description controls are only removed.
            foreach (var child in PART_Grid.Children)
            {
                if (child is ProductChannelControl productChannelControl)
                {
                    productChannelControl.Dispose();
                }
            }
            PART_Grid.Children.Clear();
            PART_Grid.UpdateLayout();
        }

        /// <summary>
        /// Reports the rendered size back to the view model once the control is laid out, so a
        /// ProductViewModel must already be the data context.
        /// </summary>
        private void ProductLoadControl_Loaded(object sender, RoutedEventArgs e)
        {
            Product.DisplayWidth = ActualWidth;
            Product.DisplayHeight = ActualHeight;
            Product.PropertyChanged -= OnContextPropertyChanged;
            Product.PropertyChanged += OnContextPropertyChanged;
            UpdateBorder();
            _productNameAdapter.UpdateNameDisplay(Product, ActualWidth);
        }

        private void ProductLoadControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Product != null)
            {
                Product.PropertyChanged -= OnContextPropertyChanged;
            }
        }

        /// <summary>
        /// This is null when there is no data context or when it is of another type.
        /// </summary>
        private JaldeMex.Omega.UI.Design.OmegaProduct.ProductViewModel Product
        {
            get { return DataContext as ProductViewModel; }
        }

        /// <summary>
        /// Unsubscribes the old view model first, so it stops driving this control's border and
        /// name.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is JaldeMex.Omega.UI.Design.OmegaProduct.ProductViewModel oldProduct)
            {
                oldProduct.PropertyChanged -= OnContextPropertyChanged;
                for (int i = PART_Grid.Children.Count - 1; i >= 0; i--)
                {
                    var child = PART_Grid.Children[i];
                    if (child is ProductChannelControl oldChannelControl)
                    {
                        oldChannelControl.Dispose();
                        PART_Grid.Children.RemoveAt(i);
                    }
                    else if (child is ProductChannelDescriptionControl || child is ProductIconControl)
                    {
                        PART_Grid.Children.RemoveAt(i);
                    }
                }
            }

            if (Product != null)
            {
                UpdateBorder();
                // Only the first channel, and the first description when datapoints are shown, are
                // displayed, so the product needs at least one entry in each list used.
                ChannelViewModel channel0 = Product.Channels[0];
                ProductChannelControl productChannelControl = new ProductChannelControl
                {
                    DataContext = channel0
                };
                // ZIndex 1 draws the channel control above siblings at the default ZIndex 0, such
                // as the icon, wherever they overlap.
                productChannelControl.SetValue(Panel.ZIndexProperty, 1);
                productChannelControl.SetValue(Grid.RowProperty, 1);
                PART_Grid.Children.Add(productChannelControl);
                // Added for konamic code
                if (AppPreferences.AppSettings.KonamiCode.Instance.ShowDatapoints == true)
                {
                    ChannelDescriptionViewModel channelDescriptionViewModel = Product.ChannelsDescription[0];
                    ProductChannelDescriptionControl productChannelControl1 = new ProductChannelDescriptionControl
                    {
                        DataContext = channelDescriptionViewModel
                    };
                    // Column 1 of row 1 places the description beside the channel control.
                    productChannelControl1.SetValue(Grid.ColumnProperty, 1);
                    productChannelControl1.SetValue(Grid.RowProperty, 1);
                    PART_Grid.Children.Add(productChannelControl1);
                }

                // new icon
                ProductIconControl productIconControl = new ProductIconControl(Product.IconRepresentation);
                // With no row or column set, the icon sits in row 0, column 0, above the channel
                // control.
                PART_Grid.Children.Add(productIconControl);
            }
            if (e.NewValue is ProductViewModel newProduct)
            {
                // Before the first layout ActualWidth is 0, and a later SizeChanged refits the
                // name with the real width.
                newProduct.PropertyChanged += OnContextPropertyChanged;
                _productNameAdapter.UpdateNameDisplay(newProduct,ActualWidth);
            }
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // An empty property name means, by the INotifyPropertyChanged convention, that all
                // properties may have changed, so the border is refreshed as for IsSelected.
                case "":
                case null:
                case "IsSelected":
                    UpdateBorder();
                    break;
                case "DisplayedName":
                    _productNameAdapter.UpdateNameDisplay((ProductViewModel)DataContext, ActualWidth);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The name is refitted on every size change, because the label's right margin is derived
        /// from the control's width.
        /// </summary>
        private void ProductLoadControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _productNameAdapter.UpdateNameDisplay((ProductViewModel)DataContext, e.NewSize.Width);
        }
        /// <summary>
        /// This is a static cache: the brush is resolved by FindResource for the first instance
        /// that needs it, and every instance reuses it afterwards.
        /// </summary>
        private static Brush _skyBlue;

        private Brush SkyBlue
        {
            get
            {
                if (_skyBlue == null)
                {
                    _skyBlue = (Brush)FindResource("SEColor_SkyBlue");
                }
                return _skyBlue;
            }
        }

        private static Brush _darkGrey;

        private Brush DarkGrey
        {
            get
            {
                if (_darkGrey == null)
                {
                    _darkGrey = (Brush)FindResource("SEColor_DarkGrey");
                }
                return _darkGrey;
            }
        }

        /// <summary>
        /// A selected and selectable product gets a 3-pixel sky-blue border with a matching
        /// negative margin, so the border is drawn outside the content and the content does not
        /// shift. Otherwise the border is removed.
        /// </summary>
        private void UpdateBorder()
        {
            var isMatchesConditions = Product != null && Product.IsSelected && ProductControl.GetIsSelectable(this);
            if (isMatchesConditions)
            {
                BorderDevice.BorderBrush = SkyBlue;
                BorderDevice.BorderThickness = new Thickness(3);
                BorderDevice.Margin = new Thickness(-3);
            }
            else
            {
                BorderDevice.BorderBrush = null;
                BorderDevice.BorderThickness = new Thickness(0);
                BorderDevice.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Hovering shows a 1-pixel dark-grey border, also offset by a negative margin. It replaces
        /// any selection border while the mouse is over, and MouseLeave restores whatever
        /// UpdateBorder computes.
        /// </summary>
        private void BorderDevice_MouseEnter(object sender, MouseEventArgs e)
        {
            BorderDevice.BorderBrush = DarkGrey;
            BorderDevice.BorderThickness = new Thickness(1);
            BorderDevice.Margin = new Thickness(-1);
        }

        private void BorderDevice_MouseLeave(object sender, MouseEventArgs e)
        {
            UpdateBorder();
        }
    }
}
