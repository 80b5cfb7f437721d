/*
 * Wraps domain products in CatalogProductViewModel instances, either one at a time or lazily over
 * a sequence, for both Product and CatalogProduct inputs. The sequence versions yield nothing for
 * a null sequence and skip null elements, so callers only receive non-null view models.
 */
using System.Collections.Generic;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Library.Catalog;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    public static class ProductExtensions
    {
        public static CatalogProductViewModel ToViewModel(this Product product)
        {
            return new CatalogProductViewModel(product);
        }

        /// <summary>
        /// Deferred: nothing is created until the result is enumerated, and each enumeration
        /// creates fresh view models.
        /// </summary>
        public static IEnumerable<CatalogProductViewModel> ToViewModels(this IEnumerable<Product> products)
        {
            if (products == null)
                yield break;

            foreach (var product in products)
            {
                if (product != null)
                    yield return product.ToViewModel();
            }
        }

        public static CatalogProductViewModel ToViewModel(this CatalogProduct product)
        {
            return new CatalogProductViewModel(product);
        }

        public static IEnumerable<CatalogProductViewModel> ToViewModels(this IEnumerable<CatalogProduct> products)
        {
            if (products == null)
                yield break;

            foreach (var product in products)
            {
                if (product != null)
                    yield return product.ToViewModel();
            }
        }

    }
}
