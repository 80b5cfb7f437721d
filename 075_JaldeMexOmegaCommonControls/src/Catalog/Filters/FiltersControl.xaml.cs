/*
 * Hosts the search box and the filter lists for a catalog. Searches reach the view model only
 * through OnSearch, which writes the keyword to the CatalogViewModel found in DataContext; if
 * DataContext is anything else, the search is ignored.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters
{
    /// <summary>
    /// Interaction logic for FiltersControl.xaml
    /// </summary>
    public partial class FiltersControl : UserControl
    {
        /// <summary>
        /// Both visibility properties default to true, so the search box and the filters are shown
        /// unless the host turns them off.
        /// </summary>
        public static readonly DependencyProperty IsSearchBoxVisibleProperty =
            DependencyProperty.Register(nameof(IsSearchBoxVisible), typeof(bool), typeof(FiltersControl), new PropertyMetadata(true));

        public static readonly DependencyProperty AreFiltersVisibleProperty =
            DependencyProperty.Register(nameof(AreFiltersVisible), typeof(bool), typeof(FiltersControl), new PropertyMetadata(true));

        public bool IsSearchBoxVisible
        {
            get { return (bool)GetValue(IsSearchBoxVisibleProperty); }
            set { SetValue(IsSearchBoxVisibleProperty, value); }
        }

        public bool AreFiltersVisible
        {
            get { return (bool)GetValue(AreFiltersVisibleProperty); }
            set { SetValue(AreFiltersVisibleProperty, value); }
        }

        public FiltersControl()
        {
            InitializeComponent();
            // Subscribed once in the constructor and kept for the control's lifetime.
            SearchBox.OnSearch += OnSearch;
        }

        private void OnSearch(object sender, RoutedEventArgs e)
        {
            // Direct cast: OnSearch must be raised with SearchEventArgs, otherwise this throws
            // InvalidCastException.
            var keywords = ((SearchEventArgs)e).Keyword;
            // A null keyword leaves SearchString unchanged, while an empty string is passed on.
            if (DataContext is CatalogViewModel viewModel && keywords != null)
            {
                viewModel.SearchString = keywords;
            }
        }
    }
}
