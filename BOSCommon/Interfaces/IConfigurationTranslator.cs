using System.Globalization;

namespace BOSCommon.Interfaces
{
    /// <summary>The node that holds the translations of configuration texts (one per tree).</summary>
    public interface IConfigurationTranslator
    {
        void RegisterTranslationString(string path, string text);
        string GetTranslation(string key, CultureInfo currentCulture);
    }
}
