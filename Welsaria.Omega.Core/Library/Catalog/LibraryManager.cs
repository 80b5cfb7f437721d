using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library.ProductCategories;

namespace Welsaria.Omega.Core.Library.Catalog
{
    /// <summary>
    /// The loaded product library: the catalog of bus products, the power products and their
    /// categories.
    /// </summary>
    public static class LibraryManager
    {
        public static List<CatalogProduct> Catalog { get; } = new List<CatalogProduct>();
        public static List<CatalogProduct> PowerProducts { get; } = new List<CatalogProduct>();
        public static List<ProductCategory> Categories { get; } = new List<ProductCategory>();
        public static List<ProductCategory> PowerProductCategories { get; } = new List<ProductCategory>();

        public static CatalogProduct Find(string productId) =>
            Catalog.Concat(PowerProducts).FirstOrDefault(p => p.ProductId == productId);

        public static void Clear()
        {
            Catalog.Clear();
            PowerProducts.Clear();
            Categories.Clear();
            PowerProductCategories.Clear();
        }
    }
}
