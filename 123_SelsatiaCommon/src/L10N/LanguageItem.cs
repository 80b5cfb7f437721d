/*
 * Wraps a CultureProxy as a language choice. GetAvailableLanguageItems builds one item per
 * distinct language from CultureProxy.AvailableLanguages and sorts them by LocalizedLanguageName.
 * Invariant supplies one shared item bound to the invariant culture.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Selsatia.Common.L10N
{
    public sealed class LanguageItem : CultureItem, IComparable<LanguageItem>
    {
        private static LanguageItem invariant;

        public LanguageItem(CultureProxy culture) : base(culture)
        {
        }

        public static LanguageItem Invariant
        {
            get
            {
                if (invariant == null)
                {
                    // Built once around CultureProxy.Invariant, with its CultureInfo replaced by
                    // InvariantCulture through the object initializer, and reused afterwards.
                    invariant = new LanguageItem(CultureProxy.Invariant)
                    {
                        CultureInfo = CultureInfo.InvariantCulture
                    };
                }
                return invariant;
            }
        }


        public static LanguageItem[] GetAvailableLanguageItems()
        {
            var languages = CultureProxy.AvailableLanguages;
            LanguageItem[] arr = null;
            if (languages != null)
            {
                int i = 0;
                arr = new LanguageItem[languages.Count];
                foreach (var language in languages)
                {
                    arr[i++] = new LanguageItem(language);
                }
                // Sorting goes through CompareTo, which orders by LocalizedLanguageName rather
                // than by key as KeyboardItem does.
                Array.Sort(arr);
            }
            else
            {
                arr = new LanguageItem[0];
            }
            return arr;
        }

        public override string ToString()
        {
            // Same label format as KeyboardItem: the trailing parenthesised part is removed from
            // the native name, and the language code follows in brackets.
            var nativeName = Regex.Replace(CultureInfo.NativeName, @"([ ]\(|\().*\)$", string.Empty, RegexOptions.Compiled);
            return $"{LocalizedLanguageName} – {nativeName} [{CultureProxy.Language}]";
        }

        public int CompareTo(LanguageItem other)
        {
            var thisLang = this.LocalizedLanguageName;
            var otherLang = other.LocalizedLanguageName;
            // string.CompareTo compares by the current culture, and a null other throws.
            return thisLang.CompareTo(otherLang);
        }
    }
}
