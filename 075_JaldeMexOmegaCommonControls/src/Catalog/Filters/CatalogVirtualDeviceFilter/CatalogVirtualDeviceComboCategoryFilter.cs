/*
 * Offers a category combo for virtual devices that lists an "All" entry followed by only those
 * categories used by at least one of the products given at construction. When a category other
 * than "All" is selected, FilterCatalog keeps the products whose LoadModel is in that category and
 * adds the selection's label to the active filters list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Resources;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ProductCategories;
using Welsaria.Omega.Core.Model;
using Label = Welsaria.Omega.Core.Library.Catalog.LocalizationManager;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogVirtualDeviceFilter
{
    /// <summary>
    /// A combo filter for the virtual device categories
    /// </summary>
    internal class CatalogVirtualDeviceComboCategoryFilter : CatalogComboFilter<CatalogProductViewModel>
    {
        readonly IEnumerable<ProductCategory> categories;
        private readonly List<CatalogProduct> products;
        public CatalogVirtualDeviceComboCategoryFilter(List<CatalogProduct> products)
        {
            this.products = products;
            // Deferred LINQ: the query runs again against LibraryManager.Categories and the
            // products list each time it is enumerated, so later changes to either are reflected.
            categories = LibraryManager.Categories.Where(c => products.Any(p => p.Categories.Contains(c.Id)));
        }

        public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation = null)
        {
            // "All" comes first because InitFilter and ResetFilter select the first item, which
            // makes "no filtering" the default.
            return new List<CatalogComboItem>()
            {
                new CatalogComboItem() { Tag = "All", Label = Resources_Controls.cmbAllCategories }
            }.Concat(categories.Select(c => new CatalogComboItem(c.Id, Label.Label(c)))
            );
        }

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            // Strings are compared by value here, so any item whose Tag is "All" disables the
            // filter.
            if (SelectedItem.Tag != "All")
            {
                // The lambda reads SelectedItem when the result is enumerated, not when this line
                // runs, so a selection changed in between applies the new tag; First throws if
                // that tag matches no category in the query.
                catalog = catalog.Where(p => p.LoadModel.IsInCategory(categories.First(c => c.Id == SelectedItem.Tag)));
                activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>()
                {
                    Filter = this,
                    Label = SelectedItem.Label
                });
            }
            return catalog;
        }
    }
}
