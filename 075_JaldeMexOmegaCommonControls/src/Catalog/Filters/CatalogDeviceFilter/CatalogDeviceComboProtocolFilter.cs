/*
 * Fixed protocol combo with "All", CYTEZA and ZigBee entries. Their tags are the strings that
 * GetSelectedItemTag produces from a device's BusType, so filtering compares those strings rather
 * than enum values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogDeviceFilter
{
    public class CatalogDeviceComboProtocolFilter : CatalogComboFilter<CatalogProductViewModel>
    {
        public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
        {
            // The catalog and installation are not consulted, so the list is the same on every
            // call.
            return new ObservableCollection<CatalogComboItem>()
            {
                new CatalogComboItem() { Tag = "All", Label = Resources.Resources_Controls.cmbAllProtocols },
                new CatalogComboItem() { Tag = "smode", Label = "CYTEZA" },
                new CatalogComboItem() { Tag = "zigbee", Label = "ZigBee" },
            };
        }

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            if (SelectedItem.Tag != "All")
            {
                // For example, a BusType.Cyteza device maps to "smode" and stays in the result only
                // when CYTEZA is selected.
                catalog = catalog.Where(p => GetSelectedItemTag(p.BusType) == SelectedItem.Tag);

                activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label });
            }

            return catalog;
        }


        /// <summary>
        /// Get the tag that match a communication type (cyteza or zigbee).
        /// </summary>
        /// <param name="busType">The communication type.</param>
        /// <returns>The tag that match the communication type.</returns>
        internal static string GetSelectedItemTag(BusType busType)
        {
            // Any other BusType maps to an empty string, which matches no entry; "All" skips the
            // filtering altogether.
            return busType == BusType.Cyteza ? "smode" : busType == BusType.Zigbee ? "zigbee" : string.Empty;
        }
    }
}
