#region Using Directives

using System;
using System.Globalization;
using System.Linq;

#endregion

namespace Selsatia.Common.L10N
{
    /// <summary>
    /// Containing culture information and extensibility for use in string cluture supporting display
    /// </summary>
    public class CultureItem : IComparable<CultureItem>
    {
        #region Fields

        private static CultureItem invariant = null;

        private readonly int id;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CultureItem" /> class.
        /// </summary>
        /// <param name="culture">The culture.</param>
        public CultureItem(CultureProxy culture)
        {
            this.CultureProxy = culture;
            this.id = culture.ID;

            try
            {
                this.CultureInfo = CultureInfo.GetCultureInfo(culture.Name);
            }
            catch (ArgumentException)
            {
                this.CultureInfo = CultureInfo.CurrentCulture;
            }

            this.RegionInfo = new RegionInfo(this.CultureInfo.LCID);
        }

        #region Properties

        /// <summary>
        /// The invariant culture item.
        /// </summary>
        public static CultureItem Invariant {
            get
            {
                if(CultureItem.invariant == null)
                    CultureItem.invariant = new CultureItem(CultureProxy.Invariant)
                                     {
                                       CultureInfo = CultureInfo.InvariantCulture,
                                     };

                return CultureItem.invariant;
            }
        }

        /// <summary>
        /// The culture.
        /// </summary>
        public CultureProxy CultureProxy {
            get;
            private set;
        }

        /// <summary>
        /// The culuture of the entity.
        /// </summary>
        public CultureInfo CultureInfo {
            get;
            protected set;
        }

        /// <summary>
        /// The region of the entity.
        /// </summary>
        public RegionInfo RegionInfo {
            get;
            protected set;
        }

        /// <summary>
        /// The country of the entity.
        /// </summary>
        public string Country {
            get { return this.CultureProxy.Country; }
        }

        /// <summary>
        /// The language of the entity.
        /// </summary>
        public string Language {
            get { return this.CultureProxy.Language; }
        }

        /// <summary>
        /// The language code of the entity.
        /// </summary>
        public string Lang {
            get { return this.CultureProxy.Lang; }
        }

        /// <summary>
        /// Layout type.
        /// </summary>
        public string Keyboard
        {
            get
            {
                return this.CultureProxy.Keyboard;
            }
        }

        /// <summary>
        /// Culture name. The language culture string i.e.: en-us, de-de, ....
        /// </summary>
        public string Name
        {
            get
            {
                return this.CultureInfo.Name;
            }
        }

        /// <summary>
        /// Localized language name.
        /// </summary>
        protected string LocalizedLanguageName
        {
            get
            {
                return CultureItem.Translate == null ? this.CultureProxy.LanguageKey : CultureItem.Translate(this.CultureProxy.LanguageKey);
            }
        }

        /// <summary>
        /// Localized country name.
        /// </summary>
        protected string LocalizedCountryName
        {
            get
            {
                return CultureItem.Translate == null ? this.CultureProxy.CountryKey : CultureItem.Translate(this.CultureProxy.CountryKey);
            }
        }

        /// <summary>
        /// Gets or sets the translate delegate.
        /// </summary>
        /// <value>The translate.</value>
        public static Func<string, string> Translate
        {
            get;
            set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Create a culture item which contains culture information of an available culture.
        /// </summary>
        /// <param name="language">The language e.g. en, de, jp,...</param>
        /// <param name="country">The country e.g. US, DE, JP,...</param>
        /// <param name="compatibilityCode">The language code used when no language is given.</param>
        /// <returns>The new instance of culture item with culture information.</returns>
        public static CultureItem Create(string language, string country, string compatibilityCode)
        {
            CultureProxy culture = CultureProxy.Default;

            // determine default (if is culture query) or existing culture proxy
            if (!string.IsNullOrEmpty(language))
            {
                try
                {
                    culture = CultureProxy.AvailableCultures.First(CultureProxy.ByCode(language + "-" + country));
                }
                catch (InvalidOperationException)
                {
                    // fall back to the default culture
                    culture = CultureProxy.AvailableCultures.First(CultureProxy.ByCode(culture.Language + "-" + culture.Country));
                }
            }
            else if (string.IsNullOrEmpty(compatibilityCode))
            {
                culture = CultureProxy.AvailableCultures.First(CultureProxy.ByCode(culture.Language + "-" + culture.Country));
            }
            else 
            {
                culture = CultureProxy.AvailableCultures.FirstOrDefault(CultureProxy.ByLang(compatibilityCode));


                if ( culture == null )
                {
                    var localeInfo = new RegionInfo(CultureInfo.CurrentCulture.LCID);
                    var code = compatibilityCode + "-" + localeInfo.Name;
                    culture = CultureProxy.AvailableCultures.FirstOrDefault(CultureProxy.ByCode(code));

                    if ( culture == null )
                    {
                        culture = CultureProxy.Default;

                        // fall back to the default culture
                        culture = CultureProxy.AvailableCultures.First(CultureProxy.ByCode(culture.Language + "-" + culture.Country));
                    }
                }
            }


            // return item
            return new CultureItem(culture);
        }


        public static CultureItem[] GetAvailableCultureItems(bool includeInvariantCulture = false)
        {
            var availableCultures = CultureProxy.AvailableCultures;
            CultureItem[] cultures = null;

            if(availableCultures != null)
            {
                int offset = includeInvariantCulture ? 1 : 0;
                cultures = new CultureItem[availableCultures.Count + offset];
                if (includeInvariantCulture)
                    cultures[0] = Invariant;

                foreach (var c in availableCultures)
                    cultures[offset++] = new CultureItem(c);

                Array.Sort(cultures);
            }
            else
            {
                cultures = new CultureItem[] { };
            }

            return cultures;
        }

        /// <summary>
        /// Converts the item to a display string which contains culture informations.
        /// </summary>
        /// <returns>The display string.</returns>
        public override string ToString()
        {
            return CultureInfo != CultureInfo.InvariantCulture ?
                string.Format("{0} ({1}) – {2} [{3}]", this.LocalizedLanguageName, this.LocalizedCountryName, this.CultureInfo.NativeName, this.CultureInfo.Name) :
                this.LocalizedLanguageName;
        }

        public override bool Equals(object obj)
        {
            var item = obj as CultureItem;
            return item != null && this.id == item.id;
        }
        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }

        public int CompareTo(CultureItem other)
        {
            var name = this.LocalizedLanguageName + " " + this.LocalizedCountryName;
            var otherName = other.LocalizedLanguageName + " " + other.LocalizedCountryName;
            return string.Compare(name, otherName);
        }
        #endregion
    }
}
