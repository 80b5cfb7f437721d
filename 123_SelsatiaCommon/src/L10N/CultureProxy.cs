/*
 * Represents one culture entry read from a "culture" XML element: numeric id, optional extended
 * lcid, language, compatibility code, country and keyboard code. It also keeps one process-wide
 * list of these entries. LoadAvailableCultures fills that list from a file, or with Default alone
 * if the file is missing. AvailableCultures and AvailableLanguages wrap the list lazily, and the
 * Find and Get methods search it, so LoadAvailableCultures must have run first; before that
 * AvailableCultures is null. GetCurrentCulture reads a file on its own, independent of the list,
 * and stops at the first matching element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace Selsatia.Common.L10N
{
    public sealed class CultureProxy
    {
        #region Constructors
        /// <summary>
        /// Used for proxies built in code: id, language and country are set directly, while lcid,
        /// lang and keyboard keep their defaults.
        /// </summary>
        internal CultureProxy(int id, string language, string country)
        {
            this.id = id;
            this.language = language;
            this.country = country;

            CreateLocalizationKeys();
        }

        /// <summary>
        /// LoadData must run before CreateLocalizationKeys, because the keys are built from the
        /// language and country that LoadData reads.
        /// </summary>
        private CultureProxy(XmlReader xml)
        {
            LoadData(xml);
            CreateLocalizationKeys();
        }
        #endregion

        #region Static Properties

        public static ReadOnlyCollection<CultureProxy> AvailableCultures
        {
            get
            {
                // The wrapper is cached on first read and cleared by LoadAvailableCultures. Before
                // any load it stays null and is tried again on the next read.
                if (availableCultures == null)
                {
                    availableCultures = cultures?.AsReadOnly();
                }
                return availableCultures;
            }
        }

        public static ReadOnlyCollection<CultureProxy> AvailableLanguages
        {
            get
            {
                if (availableLanguages == null)
                {
                    // Keeps the first proxy for each Language in list order; for example, en-GB
                    // followed by en-US yields only en-GB.
                    availableLanguages = cultures?.GroupBy(c => c.Language).Select(c => c.First()).ToList().AsReadOnly();
                }
                return availableLanguages;
            }
        }

        public static CultureProxy Default
        {
            // Each call builds a new instance, so reference comparison between two Default values
            // never matches.
            get { return new CultureProxy(8, "en", "GB"); }
        }

        /// <summary>
        /// This is an empty <see cref="CultureProxy"/> instance where ID = 127 and no language or country facet is defined.
        /// </summary>
        public static CultureProxy Invariant
        {
            get
            {
                // Created on first read and reused afterwards.
                if (invariant == null)
                {
                    invariant = new CultureProxy(127, null, null);
                }
                return invariant;
            }
        }
        #endregion

        #region Instance Properties

        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// Extended culture id. Only available for locales with ID >= 255
        /// </summary>
        public int LCID
        {
            get { return lcid; }
        }

        public string Country
        {
            get { return country; }
        }

        public string Language
        {
            get { return language; }
        }

        public string Lang
        {
            get
            {
                // Falls back to language when the XML gave no compatibilityCode, so Lang is null
                // only when both are missing.
                if (!string.IsNullOrEmpty(lang))
                {
                    return lang;
                }
                return language;
            }
        }

        public string Keyboard
        {
            get { return keyboard; }
        }

        public string CountryKey
        {
            get { return countryKey; }
        }

        public string LanguageKey
        {
            get { return languageKey; }
        }

        /// <summary>
        /// Combined country and language facets of this instance
        /// </summary>
        public string Name
        {
            // A null facet shows up as empty text; for example, Invariant yields "-".
            get { return language + "-" + country; }
        }
        #endregion

        #region Static Methods

        /// <summary>
        /// Returns the default <see cref="CultureInfo"/> class of a given language.
        /// </summary>
        /// <param name="language">A language</param>
        public static CultureInfo GetDefaultCulture(string language)
        {
            string country;
            // fr maps to BE and en maps to US. Other languages first try the upper-cased language
            // code as the country, so de gives de-DE. If no specific culture has that name, the
            // region of CultureInfo.CreateSpecificCulture for the language is used instead. A null
            // language reaches the default branch and throws on ToUpper.
            switch (language)
            {
                case "fr":
                    country = "BE";
                    break;
                case "en":
                    country = "US";
                    break;
                default:
                    country = language.ToUpper();
                    if (!CultureInfo.GetCultures(CultureTypes.SpecificCultures).Any(c => string.Equals(c.Name, language + "-" + country, StringComparison.OrdinalIgnoreCase)))
                    {
                        country = new RegionInfo(CultureInfo.CreateSpecificCulture(language).Name).TwoLetterISORegionName;
                    }
                    break;
            }

            // With useUserOverride set to false, the returned culture ignores the user's regional
            // settings.
            return new CultureInfo(language + "-" + country, false);
        }

        /// <summary>
        /// Attempts to find a proxy for the requested culture. If the culture contains a country facet,
        /// the first exact match will be returned, otherwise any culture proxy with matching language will be returned.
        /// </summary>
        /// <param name="cultureCode">A culture code in the form of language-country (similiar to the format of the requested
        /// <see cref="CultureInfo"/>)</param>
        /// <returns>A matching <see cref="CultureProxy"/> or <c>null</c> if no match could be found
        /// or no currently available culture is found.</returns>
        public static CultureProxy FindCulture(string cultureCode)
        {
            // A code without a dash is matched on Language alone. Otherwise Name must equal the
            // code exactly, case included, so "en-gb" does not find en-GB. A null code throws.
            if (!cultureCode.Contains("-"))
            {
                return AvailableCultures.FirstOrDefault(cp => cp.Language == cultureCode);
            }
            return AvailableCultures.FirstOrDefault(ByCode(cultureCode));
        }

        /// <summary>
        /// Returns an actual CultureInfo instance based on a culture code.
        /// </summary>
        /// <param name="cultureCode">A culture code in the form of language-country (similiar to the format of the requested
        /// <see cref="CultureInfo"/>)</param>
        /// <returns>A matching <see cref="CultureInfo"/></returns>
        public static CultureInfo GetCulture(string cultureCode)
        {
            CultureInfo culture = null;
            var proxy = FindCulture(cultureCode);
            if (proxy != null)
            {
                // GetCultureInfo throws if the proxy's Name is not a culture known to .NET.
                culture = CultureInfo.GetCultureInfo(proxy.Name);
            }
            return culture;
        }

        public static CultureProxy FindCulture(int id)
        {
            // Ids of 255 and above are matched against LCID and lower ones against ID; for
            // example, 8 finds the proxy whose id attribute is 8.
            if (id >= 255)
            {
                return AvailableCultures.FirstOrDefault(cp => cp.LCID == id);
            }
            return AvailableCultures.FirstOrDefault(cp => cp.ID == id);
        }

        public static  CultureInfo GetCulture(int id)
        {
            CultureInfo culture = null;
            var proxy = FindCulture(id);
            if (proxy != null)
            {
                culture = CultureInfo.GetCultureInfo(proxy.Name);
            }
            return culture;
        }

        public static CultureProxy GetCurrentCulture(string file, string language, string country)
        {
            CultureProxy current = null;
            if (File.Exists(file))
            {
                using (XmlReader xml = XmlReader.Create(file))
                {
                    current = FindCulture(xml, language, country);
                }
            }
            // A missing file, a null language or no matching element all fall back to a new
            // Default instance (en-GB).
            return current ?? Default;
        }

        public static string GetKeyboard(CultureInfo culture)
        {
            var language = "en";
            var cp = FindCulture(culture.Name);
            if (cp != null)
            {
                // Returns the proxy's keyboard code, which is null when its XML had no keyboard
                // element. "en" is returned only when no proxy matches culture.Name.
                language = cp.keyboard;
            }
            return language;
        }

        public static void LoadAvailableCultures(string file)
        {
            // Both caches are cleared, so their next reads rebuild them from the new list.
            if (availableCultures != null)
            {
                availableCultures = null;
            }
            availableLanguages = null;
            if (File.Exists(file))
            {
                // Each load replaces the list, so repeated calls do not accumulate entries.
                cultures = new List<CultureProxy>(24);
                using (XmlReader xml = XmlReader.Create(file))
                {
                    LoadCultures(xml);
                }
            }
            else
            {
                // Without the file the list holds Default alone, so lookups for "en" and "en-GB"
                // still succeed.
                cultures = new List<CultureProxy>();
                cultures.Add(Default);
            }
        }

        public static IList<CultureInfo> ConvertAvailableCultures()
        {
            // Requires a loaded list, since AvailableCultures is null before LoadAvailableCultures
            // runs.
            var list = new List<CultureInfo>(AvailableCultures.Count);
            foreach (CultureProxy culture in AvailableCultures)
            {
                list.Add(CultureInfo.GetCultureInfo(culture.Name));
            }
            return list;
        }
        #endregion

        #region Method overrides

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Static Helpers

        /// <summary>
        /// Scans culture elements in document order and returns the first one that matches. Each
        /// element is parsed fully into a proxy before it is tested.
        /// </summary>
        private static CultureProxy FindCulture(XmlReader xml, string language, string country)
        {
            if (language == null)
            {
                return null;
            }

            xml.MoveToContent();
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "culture":
                                // ReadSubtree limits parsing to this element, and disposing it
                                // leaves the outer reader on the element's end tag, so the scan
                                // continues with the next sibling.
                                using (XmlReader node = xml.ReadSubtree())
                                {
                                    var culture = new CultureProxy(node);
                                    // Without a country, either the language or the compatibility
                                    // code must equal the requested language. With a country,
                                    // either language and country both match, or the compatibility
                                    // code alone matches whatever the country.
                                    if (string.IsNullOrEmpty(country))
                                    {
                                        if (culture.language == language || culture.lang == language)
                                        {
                                            return culture;
                                        }
                                    }
                                    else if ((culture.language == language && culture.country == country)
                                             || (culture.lang == language))
                                    {
                                        return culture;
                                    }
                                }
                                break;
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends every culture element found to the static list, which the caller has just
        /// replaced.
        /// </summary>
        private static void LoadCultures(XmlReader xml)
        {
            xml.MoveToContent();

            //// Parse the file and display each of the nodes.
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "culture":
                                using (var node = xml.ReadSubtree())
                                {
                                    var culture = new CultureProxy(node);
                                    cultures.Add(culture);
                                }
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against Name in language-country form.
        /// </summary>
        public static Func<CultureProxy, bool> ByCode(string code)
        {
            return item => item.Name.Equals(code);
        }

        public static Func<CultureProxy, bool> ByLanguage(string language)
        {
            return item => item.Language.Equals(language);
        }

        public static Func<CultureProxy, bool> ByLang(string lang)
        {
            // Compares Lang with the first two characters of the argument, so de-CH is matched as
            // de. A one-character argument makes Substring throw.
            return item => item.Lang.Equals(lang.Length == 2 ? lang : lang.Substring(0, 2));
        }
        #endregion

        #region Instance helpers
        
        /// <summary>
        /// id and lcid come from the culture element's own attributes. A missing or non-numeric
        /// value leaves 0, because TryParse writes 0 when it fails.
        /// </summary>
        private void LoadData(XmlReader xml)
        {
            xml.MoveToContent();
            if (xml.HasAttributes)
            {
                int.TryParse(xml.GetAttribute("id"), out id);
                int.TryParse(xml.GetAttribute("lcid"), out lcid);
            }
            // Absent attributes give null, and a later language, country or keyboard element
            // overwrites values read from an earlier one.
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    //// Start tag
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "language":
                                language = xml.GetAttribute("code");
                                lang = xml.GetAttribute("compatibilityCode");
                                break;

                            case "country":
                                country = xml.GetAttribute("code");
                                break;

                            case "keyboard":
                                keyboard = xml.GetAttribute("code");
                                break;
                        }
                        break;
                }
            }
        }


        private void CreateLocalizationKeys()
        {
            // Each key is a prefix plus the code; for example, language de gives
            // "#iso.language.de". A null code leaves only the prefix.
            languageKey = LanguageKeyPrefix + language;
            countryKey = CountryKeyPrefix + country;
        }
        #endregion

        #region Private Constants and Fields
        private const string CountryKeyPrefix = "#iso.country.";

        private const string LanguageKeyPrefix = "#iso.language.";
        /// <summary>
        /// Shared across the process and assigned only by LoadAvailableCultures.
        /// </summary>
        private static List<CultureProxy> cultures;
        private static ReadOnlyCollection<CultureProxy> availableCultures;
        private static ReadOnlyCollection<CultureProxy> availableLanguages;
        private static CultureProxy invariant;

        private string country;
        private string countryKey;
        private string language;
        private string languageKey;
        private string lang;
        private string keyboard;

        private int id;
        private int lcid;
        #endregion

    }
    
}
