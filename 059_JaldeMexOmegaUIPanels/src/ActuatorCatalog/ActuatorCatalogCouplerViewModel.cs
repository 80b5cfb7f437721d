/*
 * Shared base for the coupler catalog screens: it sets the device combo filters, and each subclass
 * supplies only its own product selection by overriding InitializeProducts.
 */
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.ActuatorCatalog
{
    /// <summary>
    /// Base view-model for the actuator coupler catalog 
    /// </summary>
    public abstract class ActuatorCatalogCouplerViewModel : CatalogViewModel
    {
        #region Constructor

        public ActuatorCatalogCouplerViewModel(Installation installation) : base(installation)
        {
        }

        #endregion

        #region CatalogViewModel

        protected override void InitializeFilters()
        {
            // No checkbox filters are set here, so the coupler screens offer combo filters only.
            ComboFilters = CatalogFilterHelper.GetCatalogDeviceComboFilters();
        }

        #endregion
    }
}
