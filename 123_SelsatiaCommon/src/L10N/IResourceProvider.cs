using System.Globalization;

namespace Selsatia.Common.L10N
{
    /// <summary>
    /// Source of localized resources used by the <see cref="CultureManager"/>.
    /// </summary>
    public interface IResourceProvider
    {
        CultureInfo DefaultCulture { get; set; }

        void Load(CultureInfo culture);

        T Get<T>(string key);
    }
}
