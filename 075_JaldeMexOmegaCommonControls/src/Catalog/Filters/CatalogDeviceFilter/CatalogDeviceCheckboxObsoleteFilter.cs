/*
 * Checkbox filter for discontinued devices: when checked it leaves the catalog untouched and lists
 * a discontinued-devices active filter, and when unchecked it hides devices whose references are
 * all deprecated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Resources;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;


namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogDeviceFilter
{
    /// <summary>
    /// Filter used to hide / show discontinued devices.
    /// </summary>
    public class CatalogDeviceCheckboxObsoleteFilter : CatalogCheckboxFilter<CatalogProductViewModel>
    {
        private readonly string filterLabel = Resources_Controls.txtShowDiscontinuedDevices;

        public override string getFilterLabel() => filterLabel;

        public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
        {
            try
            {
                if (catalog != null && IsChecked)
                {
                    activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = Resources.Resources_Controls.txtDiscontinuedDevices });
                }
                else if (catalog != null)
                {
                    // All is true for an empty sequence, so a device with no references is hidden
                    // as well; references of [deprecated, active] keep the device.
                    catalog = catalog.Where(p => !p.DeviceModel.References.All(r => r.IsDeprecated));
                }

                return catalog;
            }
            catch (Exception)
            {
                // Any exception raised here yields null instead of a catalog; errors in the
                // predicate surface later, when the caller enumerates the result outside this try.
                return null;
            }
        }
    }
}
