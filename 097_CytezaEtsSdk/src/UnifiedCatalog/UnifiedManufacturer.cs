using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.Sdk.Product;

namespace Cyteza.Ets.Sdk.UnifiedCatalog
{
    /// <summary>
    /// A manufacturer of the catalog with all its catalog items.
    /// </summary>
    public sealed class UnifiedManufacturer
    {
        private readonly Manufacturer _manufacturer;

        internal UnifiedManufacturer(Manufacturer manufacturer)
        {
            _manufacturer = manufacturer;
        }

        public ushort CytezaManufacturerId => _manufacturer.CytezaManufacturerId;

        public string Name => _manufacturer.Name;

        public IEnumerable<UnifiedCatalogItem> AllCatalogItems => _manufacturer.AllCatalogItems.Select(item => new UnifiedCatalogItem(item));
    }
}
