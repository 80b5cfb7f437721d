using System.Collections.Generic;
using Welsaria.Omega.Core.Library.Commons;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Library.Products;

namespace Welsaria.Omega.Core.Library.Catalog
{
    /// <summary>
    /// What a bus product does on the bus topology.
    /// </summary>
    public enum DeviceRole
    {
        Device,
        PowerSupply,
        Repeater,
        LineCoupler,
        IpCoupler,
    }

    /// <summary>
    /// An entry of the catalog: a product with its commercial references and categories.
    /// </summary>
    public class CatalogProduct : LibraryItem
    {
        public string ProductId { get; set; }
        public string Model { get; set; }
        public BusType BusType { get; set; }
        public bool IsThirdParty { get; set; }
        public bool IsDeprecated { get; set; }
        public Mounting Mounting { get; set; }
        public DeviceRole Role { get; set; }

        /// <summary>
        /// Current drawn from the bus, in mA (for a power supply: the current it delivers).
        /// </summary>
        public double Consumption { get; set; }
        public Product Product { get; set; }

        /// <summary>
        /// The protocol-specific part of the entry (for example an S-mode entry), or null.
        /// </summary>
        public object Extension { get; set; }
        public Icon Icon { get; set; }
        public List<string> Categories { get; } = new List<string>();
        public List<ProductReference> References { get; } = new List<ProductReference>();

        public bool IsInCategory(ProductCategories.ProductCategory category) => Categories.Contains(category?.Id);
    }
}
