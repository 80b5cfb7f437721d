/*
 * Builds a grid for one product: auto-sized rows and columns, the product icon, and one
 * ProductParameterChannelControl for each channel, each placed by its own row and column. The grid
 * is built on load and rebuilt from scratch whenever the product's Channels collection changes,
 * always in the order layout, icon, channels. SelectChannelCommand is passed down to each channel
 * control.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter
{
    /// <summary>
    /// Interaction logic for ProductParameterControl.xaml 
    /// </summary>
    public partial class ProductParameterControl
    {
        // ReSharper disable once InconsistentNaming
        public static readonly DependencyProperty ProductProperty = DependencyProperty.Register("ProductViewModel",
            typeof(ProductViewModel), typeof(ProductParameterControl));

        /// <summary>
        /// Private copy of the product's icon representation, taken in OnLoaded and read by
        /// UpdateProduct.
        /// </summary>
        public static readonly DependencyProperty IconRepresentationProperty = DependencyProperty.Register(
          "IconRepresentation", typeof(ProductIconRepresentation), typeof(ProductParameterControl));

        public static readonly DependencyProperty SelectChannnelProperty = DependencyProperty.Register(
            "SelectChannelCommand", typeof(ICommand), typeof(ProductParameterControl));       

        /// <summary>
        /// Instanciate new ProductParameterControl
        /// </summary>
        public ProductParameterControl()
        {
            InitializeComponent();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Product Association
        /// </summary>
        public ProductViewModel ProductViewModel
        {
            get { return (ProductViewModel)GetValue(ProductProperty); }
            set { SetValue(ProductProperty, value); }
        }

        private ProductIconRepresentation IconRepresentation
        {
            get { return (ProductIconRepresentation)GetValue(IconRepresentationProperty); }
            set { SetValue(IconRepresentationProperty, value); }
        }

        /// <summary>
        /// <see cref="ICommand"/> to execute when clicking the UI channel element
        /// </summary>
        public ICommand SelectChannelCommand
        {
            get { return (ICommand)GetValue(SelectChannnelProperty); }
            set { SetValue(SelectChannnelProperty, value); }
        }

        /// <summary>
        /// ProductViewModel must be set by the time the control loads. If it is null, nothing is
        /// built and no subscription is made.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ProductViewModel == null)
            {
                return;
            }

            // Loaded and Unloaded can each occur more than once. Every subscription made here is
            // removed in OnUnloaded, so each reload adds exactly one handler again.
            ProductViewModel.Channels.CollectionChanged += OnChannelsCollectionChanged;

            // Must be set before InitGrid runs, because UpdateProduct reads it.
            IconRepresentation = ProductViewModel.IconRepresentation;

            InitGrid();
        }

        private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            ProductViewModel productViewModel = ProductViewModel;
            if (productViewModel != null)
            {
                productViewModel.Channels.CollectionChanged -= OnChannelsCollectionChanged;
                productViewModel = null;
            }
        }

        private void OnChannelsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            InitGrid();
        }

        /// <summary>
        /// UpdateGrid clears the children and definitions first, so the icon and channels are
        /// always added to an empty grid and a rebuild never leaves old channel controls behind.
        /// </summary>
        private void InitGrid()
        {
            UpdateGrid();

            UpdateProduct();

            UpdateChannels();
        }

        private void UpdateGrid()
        {
            if (ProductViewModel == null)
            {
                return;
            }

            GridRoot.Children.Clear();
            GridRoot.ColumnDefinitions.Clear();
            GridRoot.RowDefinitions.Clear();

            if (ProductViewModel.Device != null)
            {
                // Example: NumberColumns 3 and NumberRows 2 give a 3 by 2 grid whose cells size to
                // their content.
                for (int i = 0; i < ProductViewModel.NumberColumns; i++)
                {
                    GridRoot.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                }

                for (int i = 0; i < ProductViewModel.NumberRows; i++)
                {
                    GridRoot.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                }
            }
            else
            {
                // Fallback layout when there is no Device: one column and two rows.
                GridRoot.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                GridRoot.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                GridRoot.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }
        }

        private void UpdateProduct()
        {
            // A span below 1 is replaced by 1, because Grid rejects spans smaller than 1.
            int colSpan = IconRepresentation.ColSpan > 0 ? IconRepresentation.ColSpan : 1;
            int rowSpan = IconRepresentation.RowSpan > 0 ? IconRepresentation.RowSpan : 1;
            var productParameterIconControl = new ProductParameterIconControl
            {
                IconRepresentation = IconRepresentation,
                Margin = new Thickness(6)
            };

            // Row and column are not checked against the definitions. Grid places an index beyond
            // the last definition into the last row or column.
            productParameterIconControl.SetValue(Grid.ColumnProperty, IconRepresentation.Col);
            productParameterIconControl.SetValue(Grid.RowProperty, IconRepresentation.Row);
            productParameterIconControl.SetValue(Grid.ColumnSpanProperty, colSpan);
            productParameterIconControl.SetValue(Grid.RowSpanProperty, rowSpan);

            GridRoot.Children.Add(productParameterIconControl);
        }

        private void UpdateChannels()
        {
            if (ProductViewModel == null)
            {
                return;
            }

            foreach (ChannelViewModel ChannelViewModel in ProductViewModel.Channels)
            {
                int row;

                if (ProductViewModel.Device != null)
                {
                    row = ChannelViewModel.Row;
                }
                else
                {
                    // Without a Device, every channel goes to row 1, the second of the two
                    // fallback rows.
                    row = 1;
                }

                // SelectChannelCommand is copied as it stands at build time, so a later change
                // reaches the channel controls only at the next rebuild.
                var productParameterChannelControl = new ProductParameterChannelControl
                {
                    ChannelViewModel = ChannelViewModel,
                    SelectChannelCommand = SelectChannelCommand,
                    Margin = new Thickness(3)
                };

                productParameterChannelControl.SetValue(Grid.ColumnProperty, ChannelViewModel.Col);
                productParameterChannelControl.SetValue(Grid.RowProperty, row);
                productParameterChannelControl.SetValue(Grid.ColumnSpanProperty, ChannelViewModel.RowSpan); // inverse Col & Row
                productParameterChannelControl.SetValue(Grid.RowSpanProperty, ChannelViewModel.ColSpan); // inverse Col & Row

                GridRoot.Children.Add(productParameterChannelControl);
            }
        }
    }
}
