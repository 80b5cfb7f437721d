using System.Collections.Generic;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library;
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
        public List<ChannelTypePreset> Presets { get; } = new List<ChannelTypePreset>();
        public List<ProductReference> References { get; } = new List<ProductReference>();
        public List<string> Categories { get; } = new List<string>();
        public List<Section> Sections { get; } = new List<Section>();
        public List<WidgetTypes.WidgetGroup> WidgetGroups { get; } = new List<WidgetTypes.WidgetGroup>();
        public Icon Icon { get; set; }

        /// <summary>
        /// The mask (device descriptor type 0) the product's bus devices answer with; the bus
        /// diagnostics compare it with what a device found on the line reports. 0x07B0 is the
        /// common mask of twisted-pair devices.
        /// </summary>
        public ushort MaskVersion { get; set; } = 0x07B0;

        /// <summary>
        /// The place and size of the product's icon in its drawing (in channel cells, from 1).
        /// </summary>
        public int? IconCol { get; set; }
        public int? IconRow { get; set; }
        public int? IconWidth { get; set; }
        public int? IconHeight { get; set; }

        public bool IsInCategory(ProductCategories.ProductCategory category) => Categories.Contains(category?.Id);
    }
}
