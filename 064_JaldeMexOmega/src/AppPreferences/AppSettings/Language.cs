/*
 * Lists the interface languages, each pairing an enum value with a native-and-English label and a
 * culture name. The shared static instances are offered sorted by label. A culture string can be
 * turned back into one of them, with English as the fallback for anything unmapped.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    public sealed class Language
    {
        /// <summary>
        /// Also the sort key in GetLanguages and what ToString returns.
        /// </summary>
        private readonly string _label;
        private readonly LanguageLocalization _language;
        private readonly string _culture;

        /// <summary>
        /// Same values as English but a separate object, and neither GetLanguages nor
        /// GetLanguageFromCulture ever returns it, so compare languages with ToEnum rather than by
        /// reference.
        /// </summary>
        public static readonly Language DefaultLanguage = new Language(LanguageLocalization.English, "English (English)", "en-US");
        public static readonly Language English = new Language(LanguageLocalization.English, "English (English)", "en-US");
        public static readonly Language French = new Language(LanguageLocalization.French, "Français (French)", "fr-FR");
        public static readonly Language Italian = new Language(LanguageLocalization.Italian, "Italiano (Italian)", "it-IT");
        public static readonly Language German = new Language(LanguageLocalization.German, "Deutsch (German)", "de-DE");
        public static readonly Language Danish = new Language(LanguageLocalization.Danish, "Dansk (Danish)", "da-DK");
        /// <summary>
        /// Uses the nn-NO culture name. GetLanguageFromCulture maps both nn-NO and nb-NO here, so
        /// "nb-NO" comes back from ToCulture as "nn-NO".
        /// </summary>
        public static readonly Language Norwegian = new Language(LanguageLocalization.Norwegian, "Norsk (Norwegian)", "nn-NO");
        public static readonly Language Finnish = new Language(LanguageLocalization.Finnish, "Suomalainen (Finnish)", "fi-FI");
        public static readonly Language Spanish = new Language(LanguageLocalization.Spanish, "Español (Spanish)", "es-ES");
        public static readonly Language Swedish = new Language(LanguageLocalization.Swedish, "Svenska (Swedish)", "sv-SE");
        public static readonly Language Portuguese = new Language(LanguageLocalization.Portuguese, "Português (Portuguese)", "pt-PT");
        public static readonly Language Dutch = new Language(LanguageLocalization.Dutch, "Nederlands (Dutch)", "nl-NL");
        public static readonly Language Polish = new Language(LanguageLocalization.Polish, "Polski (Polish)", "pl-PL");

        public Language(LanguageLocalization language, string label, string culture)
        {
            _language = language;
            _label = label;
            _culture = culture;
        }

        public override string ToString()
        {
            return _label;
        }

        public LanguageLocalization ToEnum()
        {
            return _language;
        }

        public string ToCulture()
        {
            return _culture;
        }

        /// <summary>
        /// Builds a new list on each call, ordered by label with the default culture-sensitive
        /// string comparison, so Dansk comes before Deutsch and English before Español.
        /// </summary>
        public static List<Language> GetLanguages()
        {
            return new List<Language>()
            {
                English,
                French,
                Italian,
                German,
                Danish,
                Norwegian,
                Finnish,
                Swedish,
                Portuguese,
                Dutch,
                Polish,
                Spanish
            }.OrderBy(l => l._label).ToList();
        }

        /// <summary>
        /// Matches full culture names exactly and case-sensitively, with some regional variants
        /// folded in. fr-CA gives French and es-CL gives Spanish, but de-AT, "FR-FR" or null fall
        /// to the default and give English.
        /// </summary>
        public static Language GetLanguageFromCulture(string culture)
        {
            switch (culture)
            {
                case "fr-FR":
                case "fr-CH":
                case "fr-CA":
                case "fr-BE":
                    return French;
                case "en-GB":
                case "en-US":
                    return English;
                case "de-DE":
                    return German;
                case "da-DK":
                    return Danish;
                case "it-IT":
                case "it-CH":
                    return Italian;
                case "pt-PT":
                    return Portuguese;
                case "es-ES":
                case "es-CL":
                    return Spanish;
                case "fi-FI":
                    return Finnish;
                case "sv-SE":
                    return Swedish;
                case "nn-NO":
                case "nb-NO":
                    return Norwegian;
                case "nl-NL":
                case "nl-BE":
                    return Dutch;
                case "pl-PL":
                    return Polish;
                default:
                    return English;
            }
        }
    }
}
