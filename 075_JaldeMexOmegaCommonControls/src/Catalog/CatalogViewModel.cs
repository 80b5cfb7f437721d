/*
 * Holds every product of a catalog or project as view models and decides which of them are
 * visible. A derived class fills CoreProducts or CoreCatalogProducts in InitializeProducts, which
 * rebuilds AllProducts and the bound Products collection. InitializeFilters then creates the combo
 * and checkbox filters; the constructor initializes each one on Products and hooks it so that any
 * change re-runs ApplyFilters. ApplyFilters chains every filter and then the search text over
 * AllProducts, rebuilds ActivatedFilters and toggles IsVisible on the items of Products. Items are
 * never removed from Products, so the bound list keeps them and only their visibility changes.
 */
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    /// <summary>
    /// Represents a view model providing the catalog of products.
    /// </summary>
    /// <remarks>
    /// Accepts either a list of products provided by the native catalog or a list of products from a project (which
    /// might include more user-specific items).
    /// </remarks>
    public abstract class CatalogViewModel : NotifyPropertyChangedBase
    {
        #region Members

        private IEnumerable<Product> coreProducts;

        /// <summary>
        /// Gets or sets the products of the catalog.
        /// </summary>
        public IEnumerable<Product> CoreProducts
        {
            get
            {
                return coreProducts;
            }
            protected set
            {
                coreProducts = value;
                // Each assignment converts the whole sequence into new view models, so earlier
                // view models and their IsVisible flags are dropped. The filters are then reset
                // and reapplied to the new list.
                AllProducts = new List<CatalogProductViewModel>(value.ToViewModels());
                ResetFilters();
            }
        }

        private IEnumerable<CatalogProduct> coreCatalogProducts;

        /// <summary>
        /// Gets or sets the catalog of products.
        /// </summary>
        public IEnumerable<CatalogProduct> CoreCatalogProducts
        {
            get
            {
                return coreCatalogProducts;
            }
            protected set
            {
                coreCatalogProducts = value;
                // Same rebuild as CoreProducts but from catalog entries; whichever of the two was
                // assigned last decides AllProducts.
                AllProducts = new List<CatalogProductViewModel>(value.ToViewModels());
                ResetFilters();
            }
        }

        /// <summary>
        /// List of all products and their associated view models.
        /// </summary>
        private IList<CatalogProductViewModel> allProducts;

        /// <summary>
        /// List of all filters
        /// </summary>
        public IEnumerable<CatalogFilter<CatalogProductViewModel>> AllFilters
        {
            // Evaluated anew on every enumeration. Combo filters always come before checkbox
            // filters, which is the order ApplyFilters chains them in, and a null collection
            // simply contributes nothing.
            get
            {
                if (ComboFilters != null)
                {
                    foreach (var filter in ComboFilters)
                        yield return filter;
                }

                if (CheckboxFilters != null)
                {
                    foreach (var filter in CheckboxFilters)
                        yield return filter;
                }
            }
        }

        /// <summary>
        /// List of filters
        /// </summary>
        public ObservableCollection<CatalogComboFilter<CatalogProductViewModel>> ComboFilters { get; protected set; }
        public ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>> CheckboxFilters { get; protected set; }
        /// <summary>
        /// Filled by the filters themselves during ApplyFilters and cleared at the start of each
        /// pass, so it reflects only the last pass.
        /// </summary>
        public ObservableCollection<FilterActivated<CatalogProductViewModel>> ActivatedFilters { get; private set; } = new ObservableCollection<FilterActivated<CatalogProductViewModel>>();

        /// <summary>
        /// List of the products view models shown in the catalog.
        /// </summary>
        private ObservableCollection<CatalogProductViewModel> products;

        /// <summary>
        /// List of the products for UI to be bound against.
        /// </summary>
        public ObservableCollection<CatalogProductViewModel> Products
        {
            get => products;
            set
            {
                if (products != value)
                {
                    products = value;
                    OnPropertyChanged(nameof(Products));
                }
            }
        }

        /// <summary>
        /// Currently selected product in the catalog.
        /// </summary>
        private CatalogProductViewModel selectedCatalogItem;

        /// <summary>
        /// The product that is selected in the catalog.
        /// </summary>
        public CatalogProductViewModel SelectedCatalogItem
        {
            get => selectedCatalogItem;
            set
            {
                selectedCatalogItem = value;
                OnPropertyChanged(nameof(SelectedCatalogItem));
            }
        }

        /// <summary>
        /// Whether the catalog should keep the current item selected when applying filters.
        /// </summary>
        public bool KeepSelection { get; set; }

        /// <summary>
        /// The command to reset all the filters on the page (from the description list on the whole page).
        /// </summary>
        public ICommand ResetFiltersCommand { get; private set; }

        /// <summary>
        /// The command to reset a single filter on the page (next to the dropdownlist).
        /// </summary>
        public ICommand ResetFilterCommand { get; private set; }

        /// <summary>
        /// The search string to filter the catalog with.
        /// </summary>
        private string searchString;

        #endregion Members

        #region Constructor(s)

        /// <summary>
        /// The order matters: InitializeProducts must fill Products before the filters receive it
        /// in InitFilter, and the filters must exist before the subscriptions and the final reset.
        /// Both abstract methods run before the derived class's constructor body, so they cannot
        /// rely on state that body sets.
        /// </summary>
        protected CatalogViewModel(Installation installation)
        {
            Products = new ObservableCollection<CatalogProductViewModel>();
            ResetFiltersCommand = new DelegateCommand(ResetFilters);
            ResetFilterCommand = new DelegateCommand<FilterActivated<CatalogProductViewModel>>(ResetFilter);

            InitializeProducts();
            InitializeFilters();

            if (AllFilters != null)
                foreach (var filter in AllFilters)
                {
                    filter.InitFilter(Products, installation);
                    // Any property change on a filter, such as a new selection, re-runs the whole
                    // filter chain.
                    filter.PropertyChanged += (s, e) =>
                    {
                        ApplyFilters();
                    };
                }

            // Runs once the filters exist; the resets triggered earlier by the product setters ran
            // with no filters to reset.
            ResetFilters();
        }

        #endregion Constructor(s)

        public abstract void InitializeProducts();
        protected abstract void InitializeFilters();
        #region Helpers

        /// <summary>
        /// Resets all filters.
        /// </summary>
        private void ResetFilters()
        {
            if (AllFilters != null)
            {
                foreach (var filter in AllFilters)
                    filter.ResetFilter();
            }

            // ApplyFilters clears this too, but clearing here also covers a null AllProducts,
            // where ApplyFilters does nothing.
            ActivatedFilters.Clear();
            ApplyFilters();
        }

        /// <summary>
        /// Reset the filter that launched the command.
        /// </summary>
        /// <param name="filter"></param>
        private void ResetFilter(FilterActivated<CatalogProductViewModel> filter)
        {
            // Resets only the filter behind the given entry. ApplyFilters then rebuilds
            // ActivatedFilters from whatever filters are still active.
            filter.Filter.ResetFilter();
            ActivatedFilters.Remove(filter);

            ApplyFilters();
        }

        /// <summary>
        /// Applies all filters on catalog's products.
        /// </summary>
        public void ApplyFilters()
        {
            // With no products loaded, visibility and ActivatedFilters are left as they are.
            if (AllProducts != null)
            {
                var filteredProducts = AllProducts as IEnumerable<CatalogProductViewModel>;

                ActivatedFilters.Clear();

                if (AllFilters != null)
                {
                    // Each filter narrows the output of the previous one and may add its own entry
                    // to ActivatedFilters.
                    foreach (var filter in AllFilters)
                        filteredProducts = filter.FilterCatalog(filteredProducts, ActivatedFilters);
                }

                // The choice between solution search and product search is made once for the whole
                // list, from its first item.
                if (AllProducts != null && AllProducts.Any() && AllProducts.First().IsSolution)
                    filteredProducts = FilterWithSearchStringForSolution(filteredProducts);
                else
                    filteredProducts = FilterWithSearchString(filteredProducts);

                // Every item of Products is hidden first and the survivors are shown again; since
                // Products is built from AllProducts, this reaches every item.
                this.Products.ToList().ForEach(x => x.IsVisible = false);
                filteredProducts.ToList().ForEach(x => x.IsVisible = true);
            }
        }

        /// <summary>
        /// Searches within products with the search string
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private IEnumerable<CatalogProductViewModel> FilterWithSearchString(IEnumerable<CatalogProductViewModel> source)
        {
            // Works on a copy so removals never disturb the enumeration of source; an empty or
            // blank search returns the copy unchanged.
            var filteredProducts = source != null ? source.ToList() : new List<CatalogProductViewModel>();
            if (!string.IsNullOrWhiteSpace(SearchString))
            {
                foreach (CatalogProductViewModel current in source.Reverse())
                {
                    if (!SearchProduct(current))
                    {
                        Predicate<CatalogProductViewModel> condition = _ => false;

                        // A failing product that has a DeviceModel removes every product with that
                        // same DeviceModel. For example, if A and B share a DeviceModel and only B
                        // fails, B's pass removes A as well.
                        if (current.DeviceModel != null)
                        {
                            condition = (CatalogProductViewModel product) => product.DeviceModel == current.DeviceModel;
                        }
                        else if (current.LoadModel != null)
                        {
                            // Without a DeviceModel, every product that fails the search is
                            // removed, so the first such miss already leaves only matches.
                            condition = (CatalogProductViewModel product) => !SearchProduct(product);
                        }
                        else
                        {
                            condition = (CatalogProductViewModel product) => !SearchProduct(product);
                        }

                        filteredProducts.RemoveAll(condition);
                    }
                }
            }
            return filteredProducts;
        }


        //Test search for all devices, subDevices and loads references and displayed values.

        private bool SearchProduct(CatalogProductViewModel product)
        {
            // Case-insensitive substring match. Any reference Model of the device or load is tried
            // first, then Model, Label and Range in turn; for example, the search "ab" matches the
            // Label "LAB-3" because both sides are lower-cased.
            bool canBeReturned = false;

            // DeviceModel takes precedence over LoadModel; with neither, only the product's own
            // texts are searched.
            IEnumerable<ProductReference> references = null;
            if (product.DeviceModel != null)
                references = product.DeviceModel.References;
            else if (product.LoadModel != null)
                references = product.LoadModel.References;

            //Search in references.Model
            if (references != null)
            {
                foreach (ProductReference reference in references)
                {
                    if (reference.Model.ToLower().Contains(SearchString.ToLower()))
                    {
                        canBeReturned = true;
                    }
                }
            }

            //If no reference matched
            if (!canBeReturned)
            {
                //Search in Model
                if (product.Model != null &&
                    product.Model.ToLower().Contains(SearchString.ToLower()))
                {
                    return true;
                }
                //Search in Label
                else if (product.Label != null &&
                    product.Label.ToLower().Contains(SearchString.ToLower()))
                {
                    return true;
                }
                //Search in Range
                else if (product.Range != null &&
                    product.Range.ToLower().Contains(SearchString.ToLower()))
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches within groups with the search string
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private IEnumerable<CatalogProductViewModel> FilterWithSearchStringForSolution(IEnumerable<CatalogProductViewModel> source)
        {
            // Solutions match on Model or Description only, case-insensitively. Removals go to the
            // copy while the reversed source is enumerated.
            var filteredProducts = source != null ? source.ToList() : new List<CatalogProductViewModel>();
            if (!string.IsNullOrWhiteSpace(SearchString))
            {
                var catalogProductViewModelList = source.Reverse();
                foreach (CatalogProductViewModel product in catalogProductViewModelList)
                {
                    if (!(product.Model.ToLower().Contains(SearchString.ToLower()) ||
                          product.Description.ToLower().Contains(SearchString.ToLower())))
                    {
                        filteredProducts.Remove(product);
                    }
                }
            }
            return filteredProducts;
        }

        /// <summary>
        /// Gets or sets the string to filter the catalog with.
        /// </summary>
        public string SearchString
        {
            get => searchString;
            set
            {
                // Leading and trailing spaces are trimmed before comparing, so "  abc " and "abc"
                // are the same search and setting the second causes no refilter.
                string str = value.Trim();
                if (searchString != str)
                {
                    searchString = str;
                    OnPropertyChanged(nameof(SearchString));
                    ApplyFilters();
                }
            }
        }

        public IList<CatalogProductViewModel> AllProducts
        {
            get => allProducts;
            set
            {
                if (allProducts != value)
                {
                    allProducts = value;
                    // The collection is replaced rather than refilled, so the UI sees a single
                    // Products change.
                    this.Products = new ObservableCollection<CatalogProductViewModel>(value);
                    OnPropertyChanged(nameof(AllProducts));
                }
            }
        }

        #endregion Helpers
    }
}
