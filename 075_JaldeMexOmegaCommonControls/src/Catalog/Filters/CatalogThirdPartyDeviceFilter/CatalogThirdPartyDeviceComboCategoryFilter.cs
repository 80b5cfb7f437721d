/*
 * Category combo filter for third-party devices. The constructor keeps only the library categories
 * that at least one of the given products uses. The combo lists those categories after an "All"
 * entry. FilterCatalog narrows the catalog to the chosen category and records it as an active
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ProductCategories;
using Welsaria.Omega.Core.Model;
using LibraryManager = Welsaria.Omega.Core.Library.Catalog.LibraryManager;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogThirdPartyDeviceFilter
{
    public class CatalogThirdPartyDeviceComboCategoryFilter : CatalogComboFilter<CatalogProductViewModel>
    {
        private readonly IEnumerable<ProductCategory> categories;

        public CatalogThirdPartyDeviceComboCategoryFilter(IEnumerable<CatalogProduct> products)
        {
            // This is a lazy query, so it runs again against the library categories and the
            // captured products each time it is enumerated, and it reflects later changes to
            // either.
            categories = LibraryManager.Categories.Where(c => products.Any(p => p.Categories.Contains(c.Id)));
        }

        public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
        {
            var allCategoriesItem = new List<CatalogComboItem>() { new CatalogComboItem() { Tag = "All", Label = Resources.Resources_Controls.cmbAllCategories } };

            return allCategoriesItem.Concat(categories.Select(c => new CatalogComboItem(c.Id, c.Label())));
        }

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            if (SelectedItem.Tag != "All")
            {
                // The combo's tags are category Ids taken from this same sequence, so First finds
                // a match for any of them; the Where is deferred and reads SelectedItem only when
                // the result is enumerated.
                catalog = catalog.Where(p => p.DeviceModel.IsInCategory(categories.First(c => c.Id == SelectedItem.Tag)));

                activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label });
            }

            return catalog;
        }
    }
}
