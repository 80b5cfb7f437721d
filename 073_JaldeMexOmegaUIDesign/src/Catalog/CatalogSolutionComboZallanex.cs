/*
 * Combo filter that splits solution products into Zallanex ones and custom ones by the IsZallanex
 * flag of SolutionCatalogProductViewModel. The three offered items are fixed and do not depend on
 * the catalog or installation. FilterCatalog copies the matching products into a new list, so its
 * result no longer follows the source sequence.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.Scene;
using JaldeMex.Omega.UI.Design.Solution;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ProductCategories;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Catalog
{
	public class CatalogSolutionComboZallanex : CatalogComboFilter<CatalogProductViewModel>
	{
		public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
		{
			var availableSolutions = new List<CatalogComboItem>();
			availableSolutions.Add(new CatalogComboItem("All", Resources_Design.cmbAllSolutions));
			availableSolutions.Add(new CatalogComboItem("Zallanex", "Zallanex"));
			availableSolutions.Add(new CatalogComboItem("Custom", "Custom"));
			return availableSolutions;
		}


		public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
		{
			if (SelectedItem.Tag != "All")
			{
				var newList = new List<CatalogProductViewModel>();
				foreach (CatalogProductViewModel p in catalog)
				{
					// Every entry is cast, so the catalog given here must hold only
					// SolutionCatalogProductViewModel items; any other type throws
					// InvalidCastException.
					var sProduct = (SolutionCatalogProductViewModel)p;
					// Each product falls into exactly one group: IsZallanex true for "Zallanex"
					// and false for "Custom".
					switch (SelectedItem.Tag)
					{
						case "Zallanex":
							if (sProduct.IsZallanex)
								newList.Add(p);
							break;
						case "Custom":
							if (!sProduct.IsZallanex)
								newList.Add(p);
							break;
					}
				}
				catalog = newList;
				// The active filter is recorded only after the list is built, and only for a
				// choice other than "All".
				activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label});
			}
			return catalog;
		}
	}
}
