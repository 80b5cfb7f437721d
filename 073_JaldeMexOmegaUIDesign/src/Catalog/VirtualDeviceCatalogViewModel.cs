/*
 * Supplies the virtual device catalog screen with its products and filters. The products are
 * library catalog entries whose bus type is Virtual. The combo filters are then built from that
 * same product set, so the choices they offer match what the screen lists.
 */
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using System.Linq;

namespace JaldeMex.Omega.UI.Design.Catalog
{
    public class VirtualDeviceCatalogViewModel : CatalogViewModel
    {
        #region Constructor

        /// <summary>
        /// Constructeur de la classe VirtualDeviceCatalogViewModel
        /// </summary>
        public VirtualDeviceCatalogViewModel(Installation installation) : base(installation)
        {
        }

        #endregion

        #region Initialization

        public override void InitializeProducts()
        {
            // Deferred LINQ query over the library catalog; it is evaluated again each time it is
            // enumerated.
            CoreCatalogProducts = LibraryManager.Catalog.Where(c => c.BusType == BusType.Virtual);
        }

        protected override void InitializeFilters()
        {
            // Relies on CoreCatalogProducts already being set by InitializeProducts. ToList
            // materializes the filtered products once, so the combo options are built from a
            // single snapshot.
            ComboFilters = CatalogFilterHelper.GetCatalogVirtualDeviceComboFilters(CoreCatalogProducts.ToList());
            CheckboxFilters = CatalogFilterHelper.GetCatalogVirtualDeviceCheckboxFilters();
        }

        #endregion
    }
}
