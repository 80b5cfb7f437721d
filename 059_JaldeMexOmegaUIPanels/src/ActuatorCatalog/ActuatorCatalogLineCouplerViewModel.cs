/*
 * Lists the line couplers from the country's DIN catalog and takes its combo filters from the
 * coupler base.
 */
using JaldeMex.Omega.Services.AppSettings;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;
using System.Linq;

namespace JaldeMex.Omega.UI.Panels.ActuatorCatalog
{
    public class ActuatorCatalogLineCouplerViewModel : ActuatorCatalogCouplerViewModel
    {
        #region Constructor
        public ActuatorCatalogLineCouplerViewModel(Installation installation) : base(installation)
        {
        }
        #endregion

        #region Base overrides
        public override void InitializeProducts()
        {
            // Keeps only the products that BusDeviceDesigner classes as line couplers, which is
            // the same test the power supply and actuator screens use to leave them out.
            CoreCatalogProducts = CountryCatalog.Instance.CatalogDIN.Where(p => BusDeviceDesigner.IsLineCoupler(p));
        }
        #endregion
    }
}
