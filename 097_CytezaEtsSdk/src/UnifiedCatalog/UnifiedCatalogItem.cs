using Cyteza.Ets.Sdk.Product;

namespace Cyteza.Ets.Sdk.UnifiedCatalog
{
    /// <summary>
    /// A product of the catalog as callers find it by its hardware-to-program id, whether or not it
    /// is imported into the local catalog (the catalog items of the program's product data are).
    /// </summary>
    public sealed class UnifiedCatalogItem
    {
        internal UnifiedCatalogItem(CatalogItem catalogItem)
        {
            CatalogItem = catalogItem;
        }

        /// <summary>The local catalog item.</summary>
        public CatalogItem CatalogItem { get; }

        /// <summary>The hardware-to-program id, e.g. M-00FA_H-1_HP-0A01-10-0000.</summary>
        public string Id => CatalogItem.Hardware2Program.Id;

        public string OrderNumber => CatalogItem.Product.OrderNumber;

        public string Name => CatalogItem.Name;

        public bool IsAvailableLocally => CatalogItem != null;
    }
}
