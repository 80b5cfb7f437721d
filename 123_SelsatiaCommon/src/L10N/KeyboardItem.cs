/*
 * Wraps a CultureProxy as a keyboard choice. Create resolves a language string to a proxy from the
 * loaded cultures. GetAvailableKeyboardItems builds one item per distinct language from
 * CultureProxy.AvailableLanguages and sorts them by the proxy's LanguageKey. ToString formats a
 * display label that ends with the language code.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Selsatia.Common.L10N
{
    public sealed class KeyboardItem : CultureItem, IComparable<KeyboardItem>
    {
        public KeyboardItem(CultureProxy culture) : base(culture)
        {
        }

        public static Predicate<KeyboardItem> ByCode(string code)
        {
            return item => item.Lang.Equals(code);
        }

        public static Predicate<KeyboardItem> ByLanguage(string language)
        {
            return item => item.Language.Equals(language);
        }

        /// <summary>
        /// A null or empty input returns Default without consulting the list. Otherwise lookup has
        /// three steps: a proxy whose Language equals the input, then one whose Lang equals the
        /// input's first two characters, then one whose Lang equals "en" from Default. Input
        /// "de-CH" fails the first step and is found by the second as de. If even "en" is absent,
        /// First throws out of the method, and a one-character input makes ByLang throw an
        /// exception that is not caught.
        /// </summary>
        public static KeyboardItem Create(string language)
        {
            CultureProxy proxy = CultureProxy.Default;
            if (!string.IsNullOrEmpty(language))
            {
                try
                {
                    try
                    {
                        proxy = CultureProxy.AvailableCultures.First(CultureProxy.ByLanguage(language));
                    }
                    catch (InvalidOperationException)
                    {
                        proxy = CultureProxy.AvailableCultures.First(CultureProxy.ByLang(language));
                    }
                }
                catch (InvalidOperationException)
                {
                    proxy = CultureProxy.AvailableCultures.First(CultureProxy.ByLang(proxy.Language));
                }
            }
            return new KeyboardItem(proxy);
        }

        public static KeyboardItem[] GetAvailableKeyboardItems()
        {
            var languages = CultureProxy.AvailableLanguages;
            KeyboardItem[] arr = null;
            if (languages != null)
            {
                int i = 0;
                arr = new KeyboardItem[languages.Count];
                foreach (var language in languages)
                {
                    arr[i++] = new KeyboardItem(language);
                }
                // Array.Sort goes through CompareTo, so items are ordered by LanguageKey text; for
                // example, "#iso.language.de" comes before "#iso.language.en".
                Array.Sort(arr);
            }
            else
            {
                // With no loaded cultures, an empty array is returned rather than null.
                arr = new KeyboardItem[0];
            }
            return arr;
        }

        public override string ToString()
        {
            // Removes a trailing parenthesised part, together with its leading space, from the
            // native name; for example, "Deutsch (Deutschland)" becomes "Deutsch".
            var nativeName = Regex.Replace(CultureInfo.NativeName, @"([ ]\(|\().*\)$", string.Empty, RegexOptions.Compiled);
            return $"{LocalizedLanguageName} – {nativeName} [{CultureProxy.Language}]";
        }

        public int CompareTo(KeyboardItem other)
        {
            var thisLang = this.CultureProxy.LanguageKey;
            var otherLang = other.CultureProxy.LanguageKey;
            // string.CompareTo compares by the current culture, and a null other throws.
            return thisLang.CompareTo(otherLang);
        }
    }
}
