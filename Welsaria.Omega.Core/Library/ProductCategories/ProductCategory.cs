using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Commons;

namespace Welsaria.Omega.Core.Library.ProductCategories
{
    public class ProductCategory : LibraryItem
    {
        public string Label() => LocalizationManager.Label(this);
    }
}
