using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    using Toolkit;

    public class CatalogProductViewModel : NotifyPropertyChangedBase
    {
        public CatalogProductViewModel(Product product)
        {
            Product = product;
        }

        public CatalogProductViewModel(CatalogProduct product)
        {
            Model = product;
        }

        public Product Product { get; }
        public CatalogProduct Model { get; }
    }
}
