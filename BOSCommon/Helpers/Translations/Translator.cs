using System.Globalization;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Log.Data;

namespace BOSCommon.Helpers.Translations
{
    /// <summary>A language's texts by name (log messages are stored by name and shown in the user's language).</summary>
    public class TranslationTable
    {
        public string Language { get; set; }
        public List<TranslationItem> Items { get; set; } = new List<TranslationItem>();
    }

    public class TranslationItem
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public static class Translator
    {
        /// <summary>The text of a name in a language (else in English), or the name itself.</summary>
        public static string Translate(string name, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(name)) return name;
            var language = culture?.TwoLetterISOLanguageName ?? "en";
            foreach (var table in NamespaceBrowser.Translations.Where(t => t.Language == language).Concat(NamespaceBrowser.Translations.Where(t => t.Language == "en")))
            {
                var item = table.Items.FirstOrDefault(i => i.Name == name);
                if (item != null) return item.Text;
            }
            return name;
        }

        /// <summary>Replaces each log line's message name (the lines that have a Message) by its text in the culture's language.</summary>
        public static List<LogDataCommon> TranslateLogList(List<LogDataCommon> list, CultureInfo culture)
        {
            foreach (var data in list)
            {
                var message = data.GetType().GetProperty("Message");
                if (message?.GetSetMethod() != null) message.SetValue(data, Translate(message.GetValue(data, null) as string, culture), null);
            }
            return list;
        }
    }
}
