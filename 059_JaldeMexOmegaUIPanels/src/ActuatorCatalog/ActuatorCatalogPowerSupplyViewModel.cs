/*
 * Lists the power supply products from the country's DIN catalog. It derives directly from
 * CatalogViewModel rather than from the coupler base, so it sets the same device combo filters
 * itself and offers no checkbox filters.
 */
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using JaldeMex.Omega.Services.AppSettings;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System.Linq;

namespace JaldeMex.Omega.UI.Panels.ActuatorCatalog
{
    public class ActuatorCatalogPowerSupplyViewModel : CatalogViewModel
    {
        #region Constructor

        public ActuatorCatalogPowerSupplyViewModel(Installation installation) : base(installation)
        {
        }

        #endregion

        public override void InitializeProducts()
        {
            // Any ActuatorPower product that is classed as a line or IP coupler is left out here,
            // so it appears only on its coupler screen.
            CoreCatalogProducts = CountryCatalog.Instance.CatalogDIN.Where(p => p.BusType == BusType.ActuatorPower
                && !BusDeviceDesigner.IsLineCoupler(p)
                && !BusDeviceDesigner.IsIpCoupler(p));
        }

        protected override void InitializeFilters()
        {

            ComboFilters = CatalogFilterHelper.GetCatalogDeviceComboFilters();
        }
    }
}
