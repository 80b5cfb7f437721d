/*
 * Manufacturer combo filter: it lists "All" followed by each distinct manufacturer of the
 * catalog's devices, in first-seen order. Selecting one narrows the catalog to that manufacturer's
 * devices and records it as an active filter. Only a device's first reference decides its
 * manufacturer. A null catalog is logged and returns just "All".
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NLog;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogDeviceFilter
{
    public class CatalogComboManufacturerFilter : CatalogComboFilter<CatalogProductViewModel>
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
        {
            ObservableCollection<CatalogComboItem> manufacturers = new ObservableCollection<CatalogComboItem> { new CatalogComboItem() { Tag = "All", Label = Resources.Resources_Controls.cmbAllManufacturers } };

            if (catalog == null)
            {
                Logger.Error("InitFilterPossibleItems : a not-null catalog is necessary to init filter possible items");
                return manufacturers;
            }

            foreach (var p in catalog)
            {
                // First throws InvalidOperationException when a device has no references.
                var brand = p.DeviceModel.References.Select(r => r.Manufacturer).First();

                var newManufact = true;

                // The brand is compared with Equals against every existing tag, "All" included; a
                // brand equal to any existing tag is not added again.
                foreach (var manu in manufacturers)
                {
                    if (brand.Equals(manu.Tag))
                    {
                        newManufact = false;
                    }
                }

                if (newManufact)
                {
                    manufacturers.Add(new CatalogComboItem() { Tag = brand, Label = brand });
                }
            }

            return manufacturers;
        }

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            if (SelectedItem.Tag != "All")
            {
                // Compares the ToString form of the first reference's manufacturer with the
                // selected tag, lazily for each product as the result is enumerated.
                catalog = catalog.Where(p => p.DeviceModel.References.Select(r => r.Manufacturer).First().ToString() == SelectedItem.Tag);

                activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label });
            }

            return catalog;
        }
    }
}
