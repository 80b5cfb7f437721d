/*
 * Supplies the load catalog screen with its product source and filters. Products come from the
 * country catalog's power list, and the combo and checkbox filters are the load sets from
 * CatalogFilterHelper.
 */
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using JaldeMex.Omega.Services.AppSettings;

namespace JaldeMex.Omega.UI.Design.Catalog
{
    public class LoadCatalogViewModel : CatalogViewModel
    {
        #region Constructor

        public LoadCatalogViewModel(Installation installation) : base(installation)
        {
        }

        #endregion

        #region Initialization

        public override void InitializeProducts()
        {
            // This catalog draws on CoreProducts, not CoreCatalogProducts as the virtual device
            // catalog does.
            CoreProducts = CountryCatalog.Instance.CatalogPower;
        }

        protected override void InitializeFilters()
        {
            // Each call builds fresh filter collections, so this screen does not share filter
            // state with other catalogs.
            ComboFilters = CatalogFilterHelper.GetCatalogLoadComboFilters();
            CheckboxFilters = CatalogFilterHelper.GetCatalogLoadCheckboxFilters();
        }

        #endregion
    }
}
