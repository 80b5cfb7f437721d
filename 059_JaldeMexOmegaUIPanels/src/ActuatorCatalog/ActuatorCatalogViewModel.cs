/*
 * Lists actuators, bus devices and service modules from the country's DIN catalog. It is the only
 * screen shown that adds checkbox filters to the device combo filters.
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
    public class ActuatorCatalogViewModel : CatalogViewModel
    {
        #region Constructor
        public ActuatorCatalogViewModel(Installation installation) : base(installation)
        {
        }
        #endregion

        #region Base overrides
        public override void InitializeProducts()
        {
            // A product qualifies if its bus type matches any one of the three. Couplers are then
            // dropped even when their bus type fits, so they appear only on the coupler screens.
            CoreCatalogProducts = CountryCatalog.Instance.CatalogDIN.Where(p => (p.BusType == BusType.Actuator || p.BusType == BusType.Bus || p.BusType == BusType.ServiceModule)
                && !BusDeviceDesigner.IsLineCoupler(p)
                && !BusDeviceDesigner.IsIpCoupler(p));
        }

        protected override void InitializeFilters()
        {
            ComboFilters = CatalogFilterHelper.GetCatalogDeviceComboFilters();
            CheckboxFilters = CatalogFilterHelper.GetCatalogDeviceCheckboxFilters();
        }
        #endregion
    }
}
