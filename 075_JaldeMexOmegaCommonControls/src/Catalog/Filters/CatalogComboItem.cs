/*
 * A combo entry that pairs a Tag, which filters compare against, with the Label that is displayed
 * and reported as an active filter.
 */
namespace JaldeMex.Omega.Common.Controls.Catalog.Filters
{
    public class CatalogComboItem
    {
        public string Tag { get; set; }

        public string Label { get; set; }

        public CatalogComboItem()
        {
        }

        public CatalogComboItem(string tag, string label)
        {
            Tag = tag;
            Label = label;
        }
    }
}
