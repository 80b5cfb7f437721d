using Welsaria.Omega.Core.Library.Products;

namespace Welsaria.Omega.Core.Model
{
    public partial class PowerDevice
    {
        /// <summary>
        /// The library entry of the load (its power product), by which the DALI screen recognises
        /// the gateway's group loads ("power.dali-group", "power.dali-rgb-group").
        /// </summary>
        public Product CatalogEntry => Product;
    }
}
