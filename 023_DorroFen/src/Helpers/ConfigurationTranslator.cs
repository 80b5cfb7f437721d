/*
 * Looks up UI texts in a translation table whose third column holds the default-language keys and
 * whose other columns are named by two-letter language codes. GetTranslation finds one key's row
 * and reads the column for the given culture, GetTranslations builds a key-to-text map for the
 * current UI culture, and GetDefaultLanguage turns the third column's name into a culture. A
 * lookup that cannot be completed falls back to the key itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace DorroFen.Helpers
{
    public static class ConfigurationTranslator
    {
        /// <summary>
        /// Gets the translation for a specific text, using the supplied culture.
        /// </summary>
        /// <param name="TranslationData">A DataTable that contains the entire translation file.</param>
        /// <param name="key">The translation key, or the English ID.</param>
        /// <param name="currentCulture">The current UI culture.</param>
        /// <returns>The translated value, if a translation is available - or else the Key.</returns>
        /// <remarks>The supplied culture determines which column of the translation data the method reads from.</remarks>
        public static string GetTranslation(DataTable TranslationData, string? key, CultureInfo currentCulture)
        {
            // A null or empty key is returned unchanged, so null can come back despite the string
            // return type.
            if (string.IsNullOrEmpty(key))
            {
                return key!;
            }

            if (TranslationData == null)
            {
                return key;         // Translation file not initialized
            }

            try
            {
                string currentCultureName = currentCulture.TwoLetterISOLanguageName;
                // Makes the Select filter below match keys case-sensitively, so "Save" and "save"
                // are different rows.
                TranslationData.CaseSensitive = true;

                string DefaultLangColumn;

                if (!TranslationData.Columns.Contains(currentCultureName))
                {
                    return key;     // Requested column not contained in the translations file
                }
                else
                {
                    // The third column holds the keys in the default language, which is the same
                    // column GetDefaultLanguage reads.
                    DefaultLangColumn = TranslationData.Columns[2].ColumnName;
                }

                // Single quotes are doubled so the key can sit inside the quoted filter literal: a
                // key O'Neil becomes the filter value 'O''Neil'. Only the first matching row is
                // used.
                DataRow[] results = TranslationData.Select(DefaultLangColumn + "='" + key.Replace("'", "''") + "'");
                if (results.Length == 0)
                {
                    return key;     // No results
                }

                DataRow translation = results[0];

                string retVal = "";

                if (TranslationData.Columns.Contains(currentCultureName))
                {
                    // An explicit translation can be looked up
                    if (translation[currentCulture.TwoLetterISOLanguageName] is string s)
                    {
                        retVal = s;

                        if (retVal == "")
                        {
                            retVal = key;
                        }
                    }
                    else
                    {
                        retVal = key;
                    }
                }
                else
                {
                    retVal = key;
                }

                return retVal;
            }
            catch (Exception)
            {
                return key;
            }
        }

        public static CultureInfo GetDefaultLanguage(DataTable translationData)
        {
            // Needs at least three columns; with fewer, or with a null table, the current UI
            // culture is used. An invalid column name makes the CultureInfo constructor throw.
            if (translationData != null && translationData.Columns.Count > 2)
            {
                return new CultureInfo(translationData.Columns[2].ColumnName);
            }

            return CultureInfo.CurrentUICulture;
        }

        public static Dictionary<string, string> GetTranslations(DataTable TranslationData)
        {
            Dictionary<string, string> d = new();

            try
            {
                if (TranslationData != null && TranslationData.Columns.Count > 2)
                {
                    foreach (DataRow dr in TranslationData.Rows)
                    {
                        // Rows whose key cell is not a string, such as DBNull, are skipped.
                        if (dr[2] is not string currentKey)
                        {
                            continue;
                        }
                        // Defaults to the key itself when the current UI culture has no column or
                        // its cell is empty or not a string.
                        string? currentValue = currentKey;

                        if (TranslationData.Columns.Contains(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName))
                        {
                            object? o = dr[CultureInfo.CurrentUICulture.TwoLetterISOLanguageName];
                            if (o is string s)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    currentValue = s;
                                }
                            }
                        }

                        // On duplicate keys the first row wins.
                        if (!d.ContainsKey(currentKey!))
                        {
                            d.Add(currentKey!, currentValue);
                        }
                    }
                }
            }
            catch (Exception)
            { }

            return d;
        }
    }
}
