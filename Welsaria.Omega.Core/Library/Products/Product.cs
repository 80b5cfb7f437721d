using System.Collections.Generic;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Commons;
using Welsaria.Omega.Core.Library.ParameterTypes;

namespace Welsaria.Omega.Core.Library.Products
{
    /// <summary>
    /// A product of the library: its channels, parameters and presets.
    /// </summary>
    public class Product : LibraryItem
    {
        public string Model { get; set; }
        public BusType BusType { get; set; }
        public bool IsThirdParty { get; set; }
        public List<Channel> Channels { get; } = new List<Channel>();
        public List<ParameterDefinition> Parameters { get; } = new List<ParameterDefinition>();
        public List<Preset> Presets { get; } = new List<Preset>();
        public List<ProductReference> References { get; } = new List<ProductReference>();
        public List<string> Categories { get; } = new List<string>();

        public bool IsInCategory(ProductCategories.ProductCategory category) => Categories.Contains(category?.Id);
    }
}
