/*
 * Renders the ProductViewModel held in DataContext as a grid of child controls. UpdateChildren
 * rebuilds one ProductChannelControl per channel, optional description controls and a
 * ProductIconControl whenever the view model's layout properties or its Channels collection
 * change. OnDataContextChanged moves the PropertyChanged and CollectionChanged subscriptions from
 * the old view model to the new one, and Unloaded drops them. UpdateBorder draws the selection
 * outline from IsSelected and the attached ProductControl.IsSelectable value, while hovering draws
 * a thinner outline in linking mode. ProductNameAdapter refits the name text on name and size
 * changes, and Dispose tears all of this down.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls
{
    /// <summary>
    /// Logique d'interaction pour ProductDeviceControl.xaml
    /// </summary>
    public partial class ProductDeviceControl : UserControl
    {
        private ProductNameAdapter productNameAdapter;

        /// <summary>
        /// Static, so the first brush found is cached and shared by every instance of this control.
        /// </summary>
        private static Brush _skyBlue;

        private static Brush _darkGrey;

        /// <summary>
        /// Channel tiles built by the last UpdateChildren call. They are kept apart from
        /// PART_Grid.Children so they can be told of their removal and disposed; description and
        /// icon controls are not tracked here.
        /// </summary>
        private List<ProductChannelControl> channels;

        /// <summary>
        /// Null whenever DataContext is missing or is not a ProductViewModel, which UpdateBorder
        /// and UpdateChildren check before using it.
        /// </summary>
        private ProductViewModel Product
        {
            get { return DataContext as ProductViewModel; }
        }

        private Brush SkyBlue
        {
            get
            {
                // FindResource searches upward from this control and throws if the key is not
                // found, and the cast fails if the resource is not a Brush.
                if (_skyBlue == null)
                {
                    _skyBlue = (Brush)FindResource("SEColor_SkyBlue");
                }
                return _skyBlue;
            }
        }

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

        public ProductDeviceControl()
        {
            channels = new List<ProductChannelControl>();

            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
            // Watches the attached ProductControl.IsSelectable value on this control, so changing
            // it re-evaluates the selection outline without any view model change.
            var propertyChangeNotifier = new PropertyChangeNotifier(this, ProductControl.IsSelectableProperty);
            propertyChangeNotifier.ValueChanged += (s, e) => UpdateBorder();

            Unloaded += ProductDeviceControl_Unloaded;
            Loaded += ProductDeviceControl_Loaded;
            SizeChanged += ProductDeviceControl_SizeChanged;

            // Created after InitializeComponent because TextBlockNameDisplay exists only once the
            // XAML is loaded.
            productNameAdapter = new ProductNameAdapter(TextBlockNameDisplay);

        }

        public void Dispose()
        {
            Unloaded -= ProductDeviceControl_Unloaded;
            Loaded -= ProductDeviceControl_Loaded;
            SizeChanged -= ProductDeviceControl_SizeChanged;
            productNameAdapter = null;
            // DataContext is cleared while OnDataContextChanged is still attached, so that handler
            // unsubscribes from the old view model; only after that is the handler removed.
            DataContext = null;
            DataContextChanged -= OnDataContextChanged;
            Content = null;

            // Tiles are disposed before the grid is emptied. Unlike UpdateChildren, no
            // link-removal event is raised for them here.
            foreach (var channel in channels)
            {
                channel.Dispose();
            }
            channels.Clear();
            PART_Grid.Children.Clear();
            PART_Grid.UpdateLayout();
        }

        /// <summary>
        /// Publishes the laid-out size to the view model, assuming DataContext already holds a
        /// ProductViewModel at load time.
        /// </summary>
        private void ProductDeviceControl_Loaded(object sender, RoutedEventArgs e)
        {
            var context = Product;
            if (context != null)
            {
                context.PropertyChanged -= OnContextPropertyChanged;
                context.PropertyChanged += OnContextPropertyChanged;
                context.Channels.CollectionChanged -= OnRenderedObjectChanged;
                context.Channels.CollectionChanged += OnRenderedObjectChanged;
            }
            Product.DisplayWidth = ActualWidth;
            Product.DisplayHeight = ActualHeight;
        }

        /// <summary>
        /// Only detaches from the view model. Subscriptions are added again on Loaded or through a
        /// DataContext change.
        /// </summary>
        private void ProductDeviceControl_Unloaded(object sender, RoutedEventArgs e)
        {
            var oldContext = Product;

            if (oldContext != null)
            {
                oldContext.PropertyChanged -= OnContextPropertyChanged;

                oldContext.Channels.CollectionChanged -= OnRenderedObjectChanged;
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldContext = e.OldValue as ProductViewModel;
            if (oldContext != null)
            {
                oldContext.PropertyChanged -= OnContextPropertyChanged;

                oldContext.Channels.CollectionChanged -= OnRenderedObjectChanged;
            }

            // Product already returns the new context here, so the outline and grid are rebuilt
            // from it before its events are hooked.
            if (Product != null)
            {
                UpdateBorder();
                UpdateChildren();
            }

            var newContext = e.NewValue as ProductViewModel;
            if (newContext != null)
            {
                newContext.PropertyChanged += OnContextPropertyChanged;

                newContext.Channels.CollectionChanged += OnRenderedObjectChanged;
                // ActualWidth is 0 before the first layout pass; SizeChanged later refits the name
                // with the real width.
                productNameAdapter.UpdateNameDisplay(newContext, ActualWidth);
            }
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ProductViewModel.IsSelected):
                    UpdateBorder();
                    break;
                // Any property that affects the grid's shape or contents triggers a full rebuild
                // rather than an incremental update.
                case nameof(ProductViewModel.NumberRows):
                case nameof(ProductViewModel.Channels):
                case nameof(ProductViewModel.ChannelsDescription):
                case nameof(ProductViewModel.IconRepresentation):
                case nameof(ProductViewModel.NumberColumns):
                    UpdateChildren();
                    break;
                // An empty property name signals that every property changed, so both the outline
                // and the grid are refreshed.
                case "":
                case null:
                    UpdateBorder();
                    UpdateChildren();
                    break;
                case nameof(ProductViewModel.DisplayedName):
                    productNameAdapter.UpdateNameDisplay((ProductViewModel)DataContext, ActualWidth);
                    break;
            }
        }

        private void ProductDeviceControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Refits the displayed name to the new width on every resize.
            productNameAdapter.UpdateNameDisplay((ProductViewModel)DataContext, e.NewSize.Width);
        }

        /// <summary>
        /// Any add, remove, move or reset in Channels rebuilds the whole grid, not just the
        /// affected tile.
        /// </summary>
        private void OnRenderedObjectChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateChildren();
        }

        /// <summary>
        /// Example: IsSelected true with IsSelectable true gives a 3px SkyBlue outline, and the -3
        /// margin pushes it outward so the grid content does not shift. Any other combination
        /// clears it.
        /// </summary>
        private void UpdateBorder()
        {
            if (Product != null && Product.IsSelected && ProductControl.GetIsSelectable(this))
            {
                PART_Border.BorderBrush = SkyBlue;
                PART_Border.BorderThickness = new Thickness(3);
                PART_Border.Margin = new Thickness(-3);
            }
            else
            {
                PART_Border.BorderBrush = null;
                PART_Border.BorderThickness = new Thickness(0);
                PART_Border.Margin = new Thickness(0);
            }
        }

        private void UpdateChildren()
        {
            foreach (var channel in channels)
            {
                // Each old tile raises a Removed link-invalidation event before it leaves the
                // tree, so listeners can drop links attached to it.
                channel.RaiseEvent(new LinkInvalidationSuggestedEventArgs(LinkInvalidationCause.Removed, channel, LinkCanvas.LinkInvalidationSuggestedEvent));
            }
            channels.Clear();
            PART_Grid.Children.Clear();
            PART_Grid.ColumnDefinitions.Clear();
            PART_Grid.RowDefinitions.Clear();
            // Forces a layout pass on the emptied grid before the new children are added.
            PART_Grid.UpdateLayout();

            if (Product == null)
            {
                return;
            }

            // Example: NumberColumns 3 with NumberRows 0 gives three Auto columns and, through the
            // fallback below, one Auto row. Every child therefore lands in an auto-sized cell
            // rather than the grid's implicit star-sized one.
            for (int c = 0; c < Product.NumberColumns; ++c)
            {
                PART_Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }
            for (int r = 0; r < Product.NumberRows; ++r)
            {
                PART_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            if (Product.NumberColumns == 0)
            {
                PART_Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }
            if (Product.NumberRows == 0)
            {
                PART_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            foreach (var renderedObj in Product.Channels)
            {
                var channelControl = new ProductChannelControl
                {
                    DataContext = renderedObj
                };
                // Col, Row, ColSpan and RowSpan come straight from each channel model. ZIndex 1
                // keeps tiles above description controls that share their cells.
                channelControl.SetValue(Grid.ColumnProperty, renderedObj.Col);
                channelControl.SetValue(Grid.RowProperty, renderedObj.Row);
                channelControl.SetValue(Grid.ColumnSpanProperty, renderedObj.ColSpan);
                channelControl.SetValue(Grid.RowSpanProperty, renderedObj.RowSpan);
                channelControl.SetValue(Panel.ZIndexProperty, 1);
                PART_Grid.Children.Add(channelControl);
                channels.Add(channelControl);
                // The AddedOrUpdated notification waits for Loaded, when the tile is in the tree.
                channelControl.Loaded += ChannelControl_Loaded;
            }

            // Description controls are added only when KonamiCode.Instance.ShowDatapoints is set.
            // They sit at ZIndex 0 below the tiles and are not tracked in channels.
            if (KonamiCode.Instance.ShowDatapoints)
            {
                foreach (var renderedObj in Product.ChannelsDescription)
                {
                    var descriptionControl = new ProductChannelDescriptionControl
                    {
                        DataContext = renderedObj
                    };
                    descriptionControl.SetValue(Grid.ColumnProperty, renderedObj.Col);
                    descriptionControl.SetValue(Grid.RowProperty, renderedObj.Row);
                    descriptionControl.SetValue(Grid.ColumnSpanProperty, renderedObj.ColSpan);
                    descriptionControl.SetValue(Grid.RowSpanProperty, renderedObj.RowSpan);
                    descriptionControl.SetValue(Panel.ZIndexProperty, 0);
                    PART_Grid.Children.Add(descriptionControl);
                }
            }

            // The icon takes its cell and span from IconRepresentation. It is added last, so among
            // the ZIndex 0 children it draws on top.
            var productIcon = new ProductIconControl(Product.IconRepresentation);
            productIcon.SetValue(Grid.ColumnProperty, Product.IconRepresentation.Col);
            productIcon.SetValue(Grid.RowProperty, Product.IconRepresentation.Row);
            productIcon.SetValue(Grid.ColumnSpanProperty, Product.IconRepresentation.ColSpan);
            productIcon.SetValue(Grid.RowSpanProperty, Product.IconRepresentation.RowSpan);

            PART_Grid.Children.Add(productIcon);
        }

        private void ChannelControl_Loaded(object sender, RoutedEventArgs e)
        {
            var channelControl = sender as ProductChannelControl;
            if (channelControl != null)
            {
                channelControl.RaiseEvent(new LinkInvalidationSuggestedEventArgs(LinkInvalidationCause.AddedOrUpdated, channelControl, LinkCanvas.LinkInvalidationSuggestedEvent));
                // The handler is removed after the first Loaded, so a later reload of the tile
                // does not raise the event again.
                channelControl.Loaded -= ChannelControl_Loaded;
            }
        }

        private void PART_Border_MouseEnter(object sender, MouseEventArgs e)
        {
            // In linking mode, hovering shows a 1px DarkGrey outline with a matching negative
            // margin, replacing any selection outline while the pointer is inside.
            if (ProductControl.GetIsLinkable(this))
            {
                PART_Border.BorderBrush = DarkGrey;
                PART_Border.BorderThickness = new Thickness(1);
                PART_Border.Margin = new Thickness(-1);
            }
        }

        private void PART_Border_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the selection outline from the view model instead of simply clearing the
            // hover outline.
            UpdateBorder();
        }
    }

}
