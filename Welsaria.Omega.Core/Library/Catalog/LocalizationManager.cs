using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Commons;
using Welsaria.Omega.Core.Library.ParameterTypes;
using Welsaria.Omega.Core.Library.Products;

namespace Welsaria.Omega.Core.Library.Catalog
{
    /// <summary>
    /// Gives the texts of library entries. An entry without a label shows its identifier.
    /// </summary>
    public static class LocalizationManager
    {
        public static string Locale { get; set; } = "en-US";

        public static string Label(object item)
        {
            if (item is LibraryItem entry)
                return string.IsNullOrEmpty(entry.Text) ? entry.Id : entry.Text;
            return item?.ToString();
        }

        public static string BasicLabel(object item) => (item as LibraryItem)?.BasicText;

        public static string Description(object item) => (item as LibraryItem)?.DescriptionText;

        public static string Unit(ParameterType type) => type?.Unit;

        public static string PresetsLabel(ChannelType type) => type?.PresetsText;

        public static string Color(ProductReference reference) => reference?.Color;
    }
}
