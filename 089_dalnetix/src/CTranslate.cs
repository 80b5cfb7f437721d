/*
 * Keeps one in-memory table from localization keys to texts for the current language, filled from
 * XML files and read through translate. Every Load entry point funnels into the XmlReader
 * overload, which hands each text element to AddTranslation. Later files overwrite earlier entries
 * with the same key. Changing LanguageCode empties the table, so the language must be set before
 * loading, as the culture overload does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace dalnetix
{
    /// <summary>
    /// The CTranslate class is a tool to localize all texts
    /// </summary>
    public static class CTranslate
    {
        private const int InitialCapacity = 500;
        public const string EmptyStringKey = "#EmptyString";
        /// <summary>
        /// Fallback language used when an element has no entry for the current language.
        /// </summary>
        private static string defaultLanguageCode = "de";
        private static string languageCode = defaultLanguageCode;
        private static IDictionary<string, string> resources = new Dictionary<string, string>(InitialCapacity);

        /// <summary>
        /// Gets or sets the language code for localization.
        /// </summary>
        public static string LanguageCode
        {
            get { return languageCode; }
            set
            {
                languageCode = value;
                // Drops the texts of the old language; translate returns keys unchanged until
                // files are loaded again.
                resources.Clear();
            }
        }
        /// <summary>
        /// Gets or sets the default langauge code for localization.
        /// </summary>
        public static string DefaultLanguageCode
        {
            get
            {
                return defaultLanguageCode;
            }
            set
            {
                // Changing the default neither clears nor rebuilds the table; it only affects
                // files loaded afterwards.
                if (!defaultLanguageCode.Equals(value))
                {
                    defaultLanguageCode = value;
                }
            }
        }

        /// <summary>
        /// Translates the text of the given string depending on the selected language (language-dependent)
        /// </summary>
        /// <param name="key">the string that should be translated</param>
        /// <returns>the translated text representing the key</returns>
        public static string translate(string key)
        {
            // Only strings starting with "#" are looked up. Any other string, null, or a key with
            // no entry is returned unchanged, so an untranslated key shows as the key itself.
            if (key != null && key.StartsWith("#"))
            {
                string value = null;
                if (resources.TryGetValue(key, out value))
                    return value;
            }
            return key;
        }

        /// <summary>
        /// Loads the localization after choosing the language
        /// </summary>
        /// <param name="culture">localization</param>
        /// <param name="publicL10NFile">Path and name of public L10N xml</param>
        /// <param name="clientL10NFile">Path and name of client L10N xml</param>
        public static void Load(CultureInfo culture, string publicL10NFile, string clientL10NFile, string projectL10NFile, string pluginsL10NFiles)
        {
            // Sets the language first, which also empties the table.
            LanguageCode = culture.TwoLetterISOLanguageName;

            // The public and client files are loaded without an existence check; a missing one is
            // logged by Load and the others still load. Load order decides which file wins for a
            // shared key: plugins over project over client over public.
            Load(publicL10NFile);
            Load(clientL10NFile);
            if (File.Exists(projectL10NFile))
            {
                Load(projectL10NFile);
            }
            if (System.IO.Directory.Exists(pluginsL10NFiles))
            {
                // Every file in the plugins directory is read, whatever its extension. For a file
                // that is not valid XML, reading stops at the error and is logged, and entries
                // read before it remain.
                foreach (string file in System.IO.Directory.GetFiles(pluginsL10NFiles))
                {
                    Load(file);
                }
            }
        }

        /// <summary>
        /// Loads the translation from a xml-file
        /// </summary>
        /// <param name="xmlFile">the path and name of the xml file to read</param>
        public static void Load(string xmlFile)
        {
            try
            {
                using (XmlReader xml = XmlReader.Create(xmlFile))
                {
                    Load(xml);
                }
            }
            catch (Exception ex)
            {
                CLog.logError(typeof(CTranslate).FullName, ex);
            }
        }

        /// <summary>
        /// Loads the translation from a WPF Resource data stream.
        /// </summary>
        /// <param name="xmlStream"></param>
        public static void Load(Stream xmlStream)
        {
            try
            {
                using (XmlReader xml = XmlReader.Create(xmlStream))
                {
                    Load(xml);
                }
            }
            catch (Exception ex)
            {
                CLog.logError(typeof(CTranslate).FullName, ex);
            }
        }

        /// <summary>
        /// Loads the translation from a xml reader instance.
        /// </summary>
        /// <param name="xml"></param>
        private static void Load(XmlReader xml)
        {
            try
            {
                if (xml != null)
                {
                    xml.MoveToContent();
                    // An empty root element holds no entries.
                    if (!xml.IsEmptyElement)
                    {
                        while (xml.Read())
                        {
                            XmlNodeType nType = xml.NodeType;
                            if (nType == XmlNodeType.Element)
                            {
                                string pElement = xml.Name;
                                // Text elements are matched at any depth below the root.
                                if (pElement == "text")
                                {
                                    string key = xml.GetAttribute("key");
                                    string text = xml.GetAttribute("default");
                                    // The subtree reader confines AddTranslation to this element.
                                    // Disposing it leaves the outer reader on the element's end,
                                    // so the loop resumes after it.
                                    using (XmlReader subXml = xml.ReadSubtree())
                                        AddTranslation(key, text, subXml);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(typeof(CTranslate).FullName, ex);
            }
        }

        /// <summary>
        /// Chooses the text for key by priority: a lang child whose id matches the current
        /// language, else one matching the default language, else the element's default attribute.
        /// For example, with current "da" and default "de", a child id="dk" value="X" is corrected
        /// to "da" and X is stored.
        /// </summary>
        private static void AddTranslation(string key, string text, XmlReader xml)
        {
            string value = null;
            bool isLanguageKeySet = false;
            if (!xml.IsEmptyElement)
            {
                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        string element = xml.Name;
                        if (element == "lang")
                        {
                            string id = xml.GetAttribute("id");
                            string text_value = xml.GetAttribute("value");
                            // Lang entries with an empty or missing value are ignored, so they
                            // fall through to the next choice.
                            if (!string.IsNullOrEmpty(text_value))
                            {
                                CorrectLanguageCode(ref id);
                                if (id == languageCode)
                                {
                                    isLanguageKeySet = true;
                                    // Stored at once; if several children match the current
                                    // language, the last one wins.
                                    resources[key] = text_value;
                                }
                                else if (id == defaultLanguageCode)
                                {
                                    value = text_value;
                                }
                            }
                        }
                    }
                }
            }
            if (!isLanguageKeySet)
            {
                // When neither language matches and the default attribute is missing, null is
                // stored, and translate then returns null for that key.
                resources[key] = value != null ? value : text;
            }
        }

        /// <summary>
        /// Maps codes that differ from the two-letter ISO codes CultureInfo reports onto those
        /// codes, so ids such as "dk" or "cz" still match; other ids pass through unchanged.
        /// </summary>
        private static void CorrectLanguageCode(ref string key)
        {
            switch (key)
            {
                case "dk":
                    key = "da";
                    break;
                case "gr":
                    key = "el";
                    break;
                case "no":
                    key = "nb";
                    break;
                case "se":
                    key = "sv";
                    break;
                case "si":
                    key = "sl";
                    break;
                case "cz": 
                    key = "cs";
                    break;
            }
        }
    }
}
