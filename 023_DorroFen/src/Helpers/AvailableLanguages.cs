using System.Data;
using System.Linq;
using static BOSCommon.Helpers.Instance;

namespace DorroFen.Helpers
{
    /// <summary>The languages the clients may show: English (the texts' own) and those of the tree's translations.</summary>
    public static class AvailableLanguages
    {
        public static string GetAvailableLanguagesString()
        {
            var table = (BOSServerInstance.Translator as Translations)?.TranslationData;
            var translated = table == null ? Enumerable.Empty<string>() : table.Columns.Cast<DataColumn>().Skip(3).Select(c => c.ColumnName);
            return string.Join(",", new[] { "en" }.Concat(translated).Distinct());
        }
    }
}
