/*
 * Checkbox filter for discontinued loads: when checked, the catalog passes through and a
 * discontinued active filter is listed; when unchecked, products flagged IsDeprecated are dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Resources;

namespace JaldeMex.Omega.Common.Controls.Catalog.Filters.CatalogLoadFilter
{
    public class CatalogLoadCheckboxObsoleteFilter : CatalogCheckboxFilter<CatalogProductViewModel>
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
                    // Uses the product's own IsDeprecated flag rather than its references, as the
                    // device variant does.
                    catalog = catalog.Where(p => !p.IsDeprecated);
                }

                return catalog;
            }
            catch (Exception)
            {
                // A null catalog comes back as null, and any exception raised here also returns
                // null.
                return null;
            }
        }
    }
}
