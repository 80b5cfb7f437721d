/*
 * Builds the sets of filters offered for each kind of catalog: devices, loads, virtual devices and
 * third-party devices. Every call returns a new collection holding new filter instances, so each
 * caller gets its own selection state. Combo filters and checkbox filters are returned separately,
 * matching the two filter lists in the filters view. The virtual and third-party device sets take
 * the product list because their category filters receive it at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Welsaria.Omega.Core.Library.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogDeviceFilter;
using JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogLoadFilter;
using JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogVirtualDeviceFilter;
using JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogThirdPartyDeviceFilter;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters
{
    public static class CatalogFilterHelper
    {
        /// <summary>
        /// Four combos for devices, in this order: category, range, manufacturer and protocol.
        /// </summary>
        public static ObservableCollection<CatalogComboFilter<CatalogProductViewModel>> GetCatalogDeviceComboFilters()
        {
            return new ObservableCollection<CatalogComboFilter<CatalogProductViewModel>>()
            {
                new CatalogComboCategoryFilter(),
                new CatalogDeviceComboRangeFilter(),
                new CatalogComboManufacturerFilter(),
                new CatalogDeviceComboProtocolFilter(),
            };
        }

        public static ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>> GetCatalogDeviceCheckboxFilters()
        {
            return new ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>>()
            {
                new CatalogDeviceCheckboxObsoleteFilter{IsChecked = false}
            };
        }

        public static ObservableCollection<CatalogComboFilter<CatalogProductViewModel>> GetCatalogLoadComboFilters()
        {
            return new ObservableCollection<CatalogComboFilter<CatalogProductViewModel>>()
            {
                new CatalogLoadComboCategoryFilter()
            };
        }

        public static ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>> GetCatalogLoadCheckboxFilters()
        {
            return new ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>>()
            {
                new CatalogLoadCheckboxObsoleteFilter{IsChecked = false}
            };
        }

        /// <summary>
        /// Takes a List because the virtual device filter's constructor requires one. The filter
        /// keeps this list and reads it lazily when its categories are enumerated, so later changes
        /// to the list are seen.
        /// </summary>
        public static ObservableCollection<CatalogComboFilter<CatalogProductViewModel>> GetCatalogVirtualDeviceComboFilters(List<CatalogProduct> products)
        {
            return new ObservableCollection<CatalogComboFilter<CatalogProductViewModel>>()
            {
                new CatalogVirtualDeviceComboCategoryFilter(products)
            };
        }

        /// <summary>
        /// Virtual devices have no checkbox filters; returning an empty collection lets callers
        /// treat every kind of catalog alike.
        /// </summary>
        public static ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>> GetCatalogVirtualDeviceCheckboxFilters()
        {
            return new ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>>()
            {
            };
        }

        /// <summary>
        /// Accepts any sequence, which is handed to the third-party category filter as is.
        /// </summary>
        public static ObservableCollection<CatalogComboFilter<CatalogProductViewModel>> GetCatalogThirdPartyDeviceComboFilters(IEnumerable<CatalogProduct> products)
        {
            return new ObservableCollection<CatalogComboFilter<CatalogProductViewModel>>()
            {
                new CatalogThirdPartyDeviceComboCategoryFilter(products)
            };
        }

    }
}
