using System.Globalization;

namespace BOSCommon.ValueTypes
{
    /// <summary>A text passed to node functions, with optional translations by two-letter language name.</summary>
    [Serializable]
    public class CMString
    {
        public CMString() : this(string.Empty)
        {
        }

        public CMString(string text)
        {
            Text = text ?? string.Empty;
        }

        public string Text { get; set; }
        public Dictionary<string, string> Translations { get; set; } = new Dictionary<string, string>();

        /// <summary>The translation into a language, or the text itself.</summary>
        public string GetTranslatedString(CultureInfo language) =>
            language != null && Translations.TryGetValue(language.TwoLetterISOLanguageName, out var translated) ? translated : Text;

        public override string ToString() => Text;
    }
}
