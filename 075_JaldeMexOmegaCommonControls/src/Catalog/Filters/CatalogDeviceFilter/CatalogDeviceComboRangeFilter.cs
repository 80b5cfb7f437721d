/*
 * Range combo filter: the options are "All" plus each distinct non-null range found on the first
 * reference of each catalog device. Selecting one keeps devices that have that range on any
 * reference and lists it as an active filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogDeviceFilter
{
    public class CatalogDeviceComboRangeFilter : CatalogComboFilter<CatalogProductViewModel>
    {
        private readonly IEnumerable<CatalogProduct> catalogs = LibraryManager.Catalog;

        public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
        {
            var ranges = new List<CatalogComboItem>() { new CatalogComboItem() { Tag = "All", Label = Resources.Resources_Controls.cmbAllRanges } };

            // The catalog must not be null here, because a null catalog throws at the foreach.
            foreach (var product in catalog)
            {
                // Null ranges are skipped, and duplicates are found by scanning the tags, which
                // keeps first-seen order.
                if (product.DeviceModel.References.First().Range != null && !ranges.Any(c => c.Tag == product.DeviceModel.References.First().Range))
                    ranges.Add(new CatalogComboItem(product.DeviceModel.References.First().Range, product.DeviceModel.References.First().Range));
            }

            return ranges;
        }

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            if (SelectedItem.Tag != "All")
            {
                // ToList evaluates now and captures the current selection, unlike the deferred
                // queries in the other filters.
                catalog = catalog.Where(p => p.DeviceModel.References.Any(r => r.Range == SelectedItem.Tag)).ToList();

                activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label });
            }

            return catalog;
        }
    }
}
