/*
 * Category combo filter for loads: it offers the library's power-product categories after an "All"
 * entry, narrows the catalog to loads in the chosen category and adds a matching active-filter
 * entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ProductCategories;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogLoadFilter
{
    public class CatalogLoadComboCategoryFilter : CatalogComboFilter<CatalogProductViewModel>
    {
        /// <summary>
        /// This is read once, when the filter is constructed; the combo items and the lookup in
        /// FilterCatalog both use this same sequence.
        /// </summary>
        private readonly IEnumerable<ProductCategory> categories = LibraryManager.PowerProductCategories;

        public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
        {
            var allCategoriesItem = new List<CatalogComboItem>() { new CatalogComboItem() { Tag = "All", Label = Resources.Resources_Controls.cmbAllCategories } };

            return allCategoriesItem.Concat(categories.Select(c => new CatalogComboItem(c.Id, c.Label())));
        }

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            if (SelectedItem.Tag != "All")
            {
                // Deferred: the category lookup and SelectedItem are evaluated for each product
                // only when the result is enumerated, not here.
                catalog = catalog.Where(p => p.LoadModel.IsInCategory(categories.First(c => c.Id == SelectedItem.Tag)));

                activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label });
            }

            return catalog;
        }
    }
}
