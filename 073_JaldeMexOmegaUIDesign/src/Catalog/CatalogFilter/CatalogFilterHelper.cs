/*
 * Builds the filter sets for the solution and scene catalog screens. Every call returns a new
 * collection with new filter instances. Solutions get a category filter and a
 * CatalogSolutionComboZallanex filter and no checkbox filters. Scenes get only the category
 * filter.
 */
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using System.Collections.ObjectModel;
using JaldeMex.Omega.UI.Design.Resources;

namespace JaldeMex.Omega.UI.Design.Catalog.CatalogFilter
{
    public static class CatalogFilterHelper
    {
        public static ObservableCollection<CatalogComboFilter<CatalogProductViewModel>> GetCatalogSolutionComboFilters()
        {
            // The order here is the order in which the combo filters appear in the collection.
            return new ObservableCollection<CatalogComboFilter<CatalogProductViewModel>>
            {
                new CatalogSolutionOrSceneComboCategoryFilter(),
                new CatalogSolutionComboZallanex(),
            };
        }

        public static ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>> GetCatalogSolutionCheckboxFilters()
        {
            // Solutions have no checkbox filters, but callers still get a non-null collection they
            // can bind to.
            return new ObservableCollection<CatalogCheckboxFilter<CatalogProductViewModel>>();
        }

        public static ObservableCollection<CatalogComboFilter<CatalogProductViewModel>> GetCatalogSceneComboFilters()
        {
            // Scenes share the category filter type with solutions but get their own instance.
            return new ObservableCollection<CatalogComboFilter<CatalogProductViewModel>>
            {
                new CatalogSolutionOrSceneComboCategoryFilter()
            };
        }
    }
}
