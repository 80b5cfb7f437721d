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
        public static LocaleSetting Locale { get; } = new LocaleSetting();

        public static string Label(object item)
        {
            if (item is LibraryItem entry)
                return string.IsNullOrEmpty(entry.Text) ? entry.Id : entry.Text;
            return item?.ToString();
        }

        public static string BasicLabel(object item) => (item as LibraryItem)?.BasicText;

        /// <summary>
        /// The short text of an entry (its basic text, else its label).
        /// </summary>
        public static string ShortLabel(object item) => string.IsNullOrEmpty(BasicLabel(item)) ? Label(item) : BasicLabel(item);

        public static string Description(object item) => (item as LibraryItem)?.DescriptionText;

        public static string Unit(ParameterType type) => type?.Unit;

        public static string PresetsLabel(this ChannelType type) => type?.PresetsText;

        /// <summary>
        /// The colour of the reference in the current locale, else as the library names it.
        /// </summary>
        public static string Color(this ProductReference reference) =>
            reference != null && reference.Localizations.TryGetValue(Locale.Current, out var texts) && texts.TryGetValue("color", out var color)
                ? color : reference?.ColorName;
    }

    /// <summary>
    /// The locale the texts are given in.
    /// </summary>
    public class LocaleSetting
    {
        public string Current { get; set; } = "en-US";
    }
}
