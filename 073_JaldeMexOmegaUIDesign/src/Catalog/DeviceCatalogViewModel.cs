/*
 * Device catalog for an installation: its products come from the country catalog's ambient list,
 * and its combo and checkbox filters come from the device sets of CatalogFilterHelper.
 */
using System.Linq;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using JaldeMex.Omega.Services;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;
using Welsaria.Omega.Core.Library.Products;

namespace JaldeMex.Omega.UI.Design.Catalog
{
    public class DeviceCatalogViewModel : CatalogViewModel
	{
		public DeviceCatalogViewModel(Installation installation)
            : base(installation)
		{
		}

		public override void InitializeProducts()
		{
			// Keeps products that are neither on the IoT bus nor third-party. Where is lazy, so
			// the ambient list is read again each time the products are enumerated.
			CoreCatalogProducts = JaldeMex.Omega.Services.AppSettings.CountryCatalog.Instance.CatalogAmbient.Where(c => c.BusType != BusType.IoT && !c.IsThirdParty);
		}

		protected override void InitializeFilters()
		{
			ComboFilters = CatalogFilterHelper.GetCatalogDeviceComboFilters();
			CheckboxFilters = CatalogFilterHelper.GetCatalogDeviceCheckboxFilters();
		}
	}
}
