/*
 * Combo filter that narrows device products to one bus type. The offered items are fixed and
 * ignore the catalog and installation passed in. Their tags are BusType names, which FilterCatalog
 * compares with the text of each product's DeviceModel.BusType, while "All" leaves the catalog
 * untouched and records no active filter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using Welsaria.Omega.Core.Library.Products;
using JaldeMex.Omega.UI.Design.Resources;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Catalog
{
	public class CatalogComboBusFilter : CatalogComboFilter<CatalogProductViewModel>
	{
		public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
		{
			yield return new CatalogComboItem { Tag = "All", Label = Resources_Design.cmbAllBuses };
			yield return new CatalogComboItem { Tag = BusType.ZigBee.ToString(), Label = BusType.ZigBee.ToString() };
			// The CYTEZA label is fixed text while the other buses show their enum name, but the tag
			// is still the enum name so the comparison in FilterCatalog matches.
			yield return new CatalogComboItem { Tag = BusType.CYTEZA.ToString(), Label = "CYTEZA" };
			yield return new CatalogComboItem { Tag = BusType.KNXip.ToString(), Label = BusType.KNXip.ToString() };
			yield return new CatalogComboItem { Tag = BusType.IoT.ToString(), Label = BusType.IoT.ToString() };
		}

		public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
		{
			if (SelectedItem.Tag != "All")
			{
				// Where is lazy, so SelectedItem.Tag is read when the result is enumerated, not
				// when this method runs.
				catalog = catalog.Where(p => p.DeviceModel.BusType.ToString() == SelectedItem.Tag);
				// Only a narrowing choice adds an entry to activatedFiltersList, carrying the
				// selected label.
				activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label});
			}
			return catalog;
		}
	}
}
