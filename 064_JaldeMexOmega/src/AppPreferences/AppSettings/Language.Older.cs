/*
 * Defines the supported UI languages as shared instances, each pairing a LanguageLocalization
 * value with a display label and a culture name. The languages can be listed sorted by label, and
 * one can be picked from a machine culture name. Unknown cultures resolve to English. The culture
 * given back by ToCulture belongs to the instance, not to the name that was looked up.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Defines the supported languages in the undelrying XSD scheme.
    /// </summary>
    public sealed class Language
    {
        /// <summary>
        /// The english language.
        /// </summary>
        public static readonly Language DefaultLanguage = new Language(LanguageLocalization.English, "English (English)", "en-US");

        /// <summary>
        /// The english language.
        /// </summary>
        public static readonly Language English = new Language(LanguageLocalization.English, "English (English)", "en-US");

        /// <summary>
        /// The french language.
        /// </summary>
        public static readonly Language French = new Language(LanguageLocalization.French, "Français (French)", "fr-FR");

        /// <summary>
        /// The italian language.
        /// </summary>
        public static readonly Language Italian = new Language(LanguageLocalization.Italian, "Italiano (Italian)", "it-IT");

        /// <summary>
        /// The german language.
        /// </summary>
        public static readonly Language German = new Language(LanguageLocalization.German, "Deutsch (German)", "de-DE");

        /// <summary>
        /// The danish language.
        /// </summary>
        public static readonly Language Danish = new Language(LanguageLocalization.Danish, "Dansk (Danish)", "da-DK");

        /// <summary>
        /// The norwegian language.
        /// </summary>
        public static readonly Language Norwegian = new Language(LanguageLocalization.Norwegian, "Norsk (Norwegian)", "nn-NO");

        /// <summary>
        /// The finnish language.
        /// </summary>
        public static readonly Language Finnish = new Language(LanguageLocalization.Finnish, "Suomalainen (Finnish)", "fi-FI");

        /// <summary>
        /// The spanish language.
        /// </summary>
        public static readonly Language Spanish = new Language(LanguageLocalization.Spanish, "Español (Spanish)", "es-ES");

        /// <summary>
        /// The swedish language.
        /// </summary>
        public static readonly Language Swedish = new Language(LanguageLocalization.Swedish, "Svenska (Swedish)", "sv-SE");

        /// <summary>
        /// The portuguese language.
        /// </summary>
        public static readonly Language Portuguese = new Language(LanguageLocalization.Portuguese, "Português (Portuguese)", "pt-PT");

        /// <summary>
        /// The dutch language.
        /// </summary>
        public static readonly Language Dutch = new Language(LanguageLocalization.Dutch, "Nederlands (Dutch)", "nl-NL");

        /// <summary>
        /// The polish language.
        /// </summary>
        public static readonly Language Polish = new Language(LanguageLocalization.Polish, "Polski (Polish)", "pl-PL");

        /// <summary>
        /// These are fixed at construction; _culture is a full culture name such as "fr-FR", which
        /// callers read back through ToCulture.
        /// </summary>
        private readonly string _label;
        private readonly LanguageLocalization _language;
        private readonly string _culture;

        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="label">The language string.</param>
        /// <param name="culture">The culture string.</param>
        public Language(LanguageLocalization language, string label, string culture)
        {
            // DefaultLanguage and English are separate instances built from the same values. The
            // list and the lookup only ever return English, so a reference comparison between
            // DefaultLanguage and their results fails.
            _language = language;
            _label = label;
            _culture = culture;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the language.
        /// </summary>
        /// <returns>The langugage description.</returns>
        public override string ToString()
        {
            // ToString returns the label, so code that displays the object directly shows texts
            // like "Français (French)".
            return _label;
        }

        /// <summary>
        /// Returns the related language enum value.
        /// </summary>
        /// <returns>The language enum value.</returns>
        public LanguageLocalization ToEnum()
        {
            return _language;
        }

        /// <summary>
        /// Returns the culture string used for the localization.
        /// </summary>
        /// <returns>The culture string value.</returns>
        public string ToCulture()
        {
            // For example, GetLanguageFromCulture("fr-CA") returns French, whose culture is
            // "fr-FR", so the region of the input is not kept.
            return _culture;
        }

        /// <summary>
        /// Gets the different supported languages.
        /// </summary>
        /// <returns>The list of languages.</returns>
        public static List<Language> GetLanguages()
        {
            // OrderBy sorts by label with the default string comparer, which uses the current
            // culture, and the result is copied into a new list. Under an English culture the
            // order is Dansk, Deutsch, English, Español, Français, Italiano, Nederlands, Norsk,
            // Polski, Português, Suomalainen, Svenska. The order of the initializer therefore does
            // not matter.
            var ordered = new List<Language>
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
            }.OrderBy(l => l._label);

            return ordered.ToList();
        }

        /// <summary>
        /// Returns the correct language given a PC culture.
        /// </summary>
        /// <param name="culture">The PC culture.</param>
        /// <returns>The language.</returns>
        public static Language GetLanguageFromCulture(string culture)
        {
            // The full culture name must match exactly and case-sensitively. Several names map to
            // one language: "fr-CH", "fr-CA" and "fr-BE" all give French, and both "nn-NO" and
            // "nb-NO" give Norwegian. Anything else, including a neutral name such as "fr",
            // returns English, not DefaultLanguage.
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
