/*
 * Records one applied filter together with the text shown for it in the active filters list.
 */
namespace JaldeMex.Omega.Common.Controls.Catalog.Filters
{
    public class FilterActivated<T>
    {
        public CatalogFilter<T> Filter { get; set; }
        public string Label { get; set; }
    }
}
