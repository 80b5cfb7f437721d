/*
 * Combo filter over solution and scene products that keeps only those of one function category.
 * The offered tags are fixed category names shown with localized labels. A solution matches
 * through the boolean of its Solution for the chosen category, such as IsHeating for "Heating". A
 * scene matches when its Categories contain the tag text itself, so these tag strings must equal
 * the category names that scenes carry. Products of any other type are dropped whenever a category
 * is chosen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.Scene;
using JaldeMex.Omega.UI.Design.Solution;
using Welsaria.Omega.Core.Library.ProductCategories;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Catalog
{
	public class CatalogSolutionOrSceneComboCategoryFilter : CatalogComboFilter<CatalogProductViewModel>
	{
		private readonly IEnumerable<ProductCategory> categories = Welsaria.Omega.Core.Library.Catalog.LibraryManager.Categories;

		public override IEnumerable<CatalogComboItem> InitFilterPossibleItems(IEnumerable<CatalogProductViewModel> catalog, Installation installation)
		{
			var items = new List<CatalogComboItem>();
			// Adding a category means adding an item here and a matching case in FilterCatalog; a
			// tag with no case leaves an empty result.
			items.Add(new CatalogComboItem("All", Resources_Design.cmbAllCategories));
			items.Add(new CatalogComboItem("Heating",    Resources_Design.txtHeating));
			items.Add(new CatalogComboItem("Blinds",     Resources_Design.txtBlinds));
			items.Add(new CatalogComboItem("Cooling",    Resources_Design.txtCooling));
			items.Add(new CatalogComboItem("Shutters",   Resources_Design.txtShutters));
			items.Add(new CatalogComboItem("Ventilation",Resources_Design.txtVentilation));
			items.Add(new CatalogComboItem("Lighting",   Resources_Design.txtLighting));
			return items;
		}


		public override IEnumerable<CatalogProductViewModel> FilterCatalog(IEnumerable<CatalogProductViewModel> catalog, ObservableCollection<FilterActivated<CatalogProductViewModel>> activatedFiltersList)
		{
			// With "All" the catalog is returned as given and no active filter is recorded.
			if (SelectedItem.Tag != "All")
			{
				var newList = new List<CatalogProductViewModel>();
				foreach (CatalogProductViewModel p in catalog)
				{
					// Each case keeps a product if it is a solution with the matching flag or a
					// scene that lists the tag. For "Blinds", a solution with IsBlinds true stays,
					// as does a scene whose Categories hold "Blinds", while a scene listing only
					// "Heating" is dropped.
					switch (SelectedItem.Tag)
					{
						case "Heating":
							if ((p is SolutionCatalogProductViewModel && ((SolutionCatalogProductViewModel)p).Solution.IsHeating) ||
										(p is SceneViewModel && ((SceneViewModel)p).Categories.Contains(SelectedItem.Tag)))
								newList.Add(p);
							break;
						case "Blinds":
							if ((p is SolutionCatalogProductViewModel && ((SolutionCatalogProductViewModel)p).Solution.IsBlinds) ||
										(p is SceneViewModel && ((SceneViewModel)p).Categories.Contains(SelectedItem.Tag)))
								newList.Add(p);
							break;
						case "Cooling":
							if ((p is SolutionCatalogProductViewModel && ((SolutionCatalogProductViewModel)p).Solution.IsCooling) ||
										(p is SceneViewModel && ((SceneViewModel)p).Categories.Contains(SelectedItem.Tag)))
								newList.Add(p);
							break;
						case "Shutters":
							if ((p is SolutionCatalogProductViewModel && ((SolutionCatalogProductViewModel)p).Solution.IsShutters) ||
										(p is SceneViewModel && ((SceneViewModel)p).Categories.Contains(SelectedItem.Tag)))
								newList.Add(p);
							break;
						case "Ventilation":
							if ((p is SolutionCatalogProductViewModel && ((SolutionCatalogProductViewModel)p).Solution.IsVentilation) ||
										(p is SceneViewModel && ((SceneViewModel)p).Categories.Contains(SelectedItem.Tag)))
								newList.Add(p);
							break;
						case "Lighting":
							if ((p is SolutionCatalogProductViewModel && ((SolutionCatalogProductViewModel)p).Solution.IsLighting) ||
										(p is SceneViewModel && ((SceneViewModel)p).Categories.Contains(SelectedItem.Tag)))
								newList.Add(p);
							break;
					}
				}
				// The result is a list built here and now, so later changes to the source sequence
				// do not appear in it.
				catalog = newList;
				activatedFiltersList.Add(new FilterActivated<CatalogProductViewModel>() { Filter = this, Label = SelectedItem.Label});
			}
			return catalog;
		}
	}
}
