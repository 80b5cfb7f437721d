/*
 * Defines the customer countries offered for selection, each with an enum value, a two-letter code
 * and a label in the native language followed by English. Lookups search one fixed static list
 * that starts with the "not selected" entry, and unmatched values fall back to All. A separate
 * switch maps bare integer indices, in an order of its own, to the same shared instances.
 */
using JaldeMex.Omega.AppPreferences.Resources;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    public sealed class Country
    {
        /// <summary>
        /// ToString returns this label, so list controls show it directly.
        /// </summary>
        private readonly string label;
        private readonly CountryCode code;
        private readonly CountryEnum country;

        #region Country definitions

        /// <summary>
        /// All and Selection carry identical values but are distinct objects, so compare countries
        /// by AsCountryEnum rather than by reference. Their label is read from resources once, in
        /// the UI culture current when the type is first used.
        /// </summary>
        private static readonly Country All = new Country(CountryEnum.All, CountryCode.ALL, Resources_Preferences.txtCustomerCountrySelection);
        private static readonly Country Selection = new Country(CountryEnum.All, CountryCode.ALL, Resources_Preferences.txtCustomerCountrySelection);
        private static readonly Country Germany = new Country(CountryEnum.Germany, CountryCode.DE, "Deutschland (Germany)");
        private static readonly Country Austria = new Country(CountryEnum.Austria, CountryCode.AT, "Österreich (Austria)");
        private static readonly Country Switzerland = new Country(CountryEnum.Switzerland, CountryCode.CH, "Suisse (Switzerland)");
        private static readonly Country France = new Country(CountryEnum.France, CountryCode.FR, "France (France)");
        private static readonly Country Italy = new Country(CountryEnum.Italy, CountryCode.IT, "Italia (Italy)");
        private static readonly Country Denmark = new Country(CountryEnum.Denmark, CountryCode.DK, "Danmark (Denmark)");
        private static readonly Country Sweden = new Country(CountryEnum.Sweden, CountryCode.SE, "Sverige (Sweden)");
        private static readonly Country Norway = new Country(CountryEnum.Norway, CountryCode.NO, "Norge (Norway)");
        private static readonly Country Turkey = new Country(CountryEnum.Turkey, CountryCode.TR, "Türkiye (Turkey)");
        private static readonly Country Poland = new Country(CountryEnum.Poland, CountryCode.PL, "Polska (Poland)");
        private static readonly Country Finland = new Country(CountryEnum.Finland, CountryCode.FI, "Suomi (Finland)");
        /// <summary>
        /// Russia is absent from AllCountries. Only GetCountryFromOldIndex returns it, and
        /// GetCountryByEnum(CountryEnum.Russia) gives All.
        /// </summary>
        private static readonly Country Russia = new Country(CountryEnum.Russia, CountryCode.RU, "Российская (Russia)");
        private static readonly Country Spain = new Country(CountryEnum.Spain, CountryCode.ES, "España (Spain)");
        private static readonly Country Portugal = new Country(CountryEnum.Portugal, CountryCode.PT, "Portugal (Portugal)");
        private static readonly Country Chile = new Country(CountryEnum.Chile, CountryCode.CL, "Chile (Chile)");
        private static readonly Country Belgium = new Country(CountryEnum.Belgium, CountryCode.BE, "Belgique (Belgium)");
        private static readonly Country Australia = new Country(CountryEnum.Australia, CountryCode.AU, "Australia (Australia)");
        private static readonly Country Mexico = new Country(CountryEnum.Mexico, CountryCode.MX, "México (Mexico)");
        private static readonly Country Colombia = new Country(CountryEnum.Columbia, CountryCode.CO, "Colombia (Colombia)");
        private static readonly Country Brazil = new Country(CountryEnum.Brazil, CountryCode.BR, "Brasil (Brazil)");
        private static readonly Country Argentina = new Country(CountryEnum.Argentina, CountryCode.AR, "Argentina (Argentina)");
        private static readonly Country Israel = new Country(CountryEnum.Israel, CountryCode.IL, "Israel (Israel)");
        private static readonly Country Netherlands = new Country(CountryEnum.Netherlands, CountryCode.NL, "Nederland (Netherlands)");
        private static readonly Country Romania = new Country(CountryEnum.Romania, CountryCode.RO, "România (Romania)");
        private static readonly Country UnitedArabEmirates = new Country(CountryEnum.UnitedArabEmirates, CountryCode.AE, "United Arab Emirates (United Arab Emirates)");
        private static readonly Country Egypt = new Country(CountryEnum.Egypt, CountryCode.EG, "Egypt (Egypt)");
        private static readonly Country India = new Country(CountryEnum.India, CountryCode.IN, "India (India)");

        /// <summary>
        /// Display order for the selection list, with Selection first; this order also decides
        /// which entry GetCountryByEnum finds first.
        /// </summary>
        private static readonly List<Country> AllCountries = new List<Country>()
        {
            Selection,
            Argentina,
            Belgium,
            Brazil,
            Chile,
            Colombia,
            Denmark,
            Germany,
            Spain,
            France,
            Israel,
            Italy,
            Mexico,
            Netherlands,
            Norway,
            Austria,
            Poland,
            Portugal,
            Romania,
            Switzerland,
            Finland,
            Sweden,
            Turkey,
            UnitedArabEmirates,
            Egypt,
            India
        };

        #endregion Country definitions

        /// <summary>
        /// Fallback returned by the lookups below when nothing matches.
        /// </summary>
        public static Country Default => All;

        public string Label => label;

        public CountryEnum AsCountryEnum => country;

        public CountryCode AsCountryCode => code;

        /// <summary>
        /// Countries built here are never returned by the lookups, which only search the static
        /// list.
        /// </summary>
        public Country(CountryEnum country, CountryCode code, string label)
        {
            this.country = country;
            this.label = label;
            this.code = code;
        }

        public override string ToString()
        {
            return label;
        }

        /// <summary>
        /// Returns the shared static list itself, not a copy, so adding or removing entries changes
        /// it for every caller and for GetCountryByEnum.
        /// </summary>
        public static List<Country> GetCustomerCountries()
        {
            return AllCountries;
        }

        /// <summary>
        /// Linear search for the first entry with that enum value. Germany gives Germany,
        /// CountryEnum.All finds Selection first, and a value not in the list gives All.
        /// </summary>
        public static Country GetCountryByEnum(CountryEnum country)
        {
            var index = AllCountries.FirstOrDefault(c => c.AsCountryEnum == country);
            return index ?? All;
        }

        /// <summary>
        /// Indices follow their own order, not that of AllCountries. For example, 4 gives Germany
        /// although AllCountries[4] is Chile, 16 gives Russia, and 17 or any negative number gives
        /// All.
        /// </summary>
        public static Country GetCountryFromOldIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return Selection;

                case 1:
                    return Belgium;

                case 2:
                    return Chile;

                case 3:
                    return Denmark;

                case 4:
                    return Germany;

                case 5:
                    return Spain;

                case 6:
                    return France;

                case 7:
                    return Italy;

                case 8:
                    return Norway;

                case 9:
                    return Austria;

                case 10:
                    return Poland;

                case 11:
                    return Portugal;

                case 12:
                    return Switzerland;

                case 13:
                    return Finland;

                case 14:
                    return Sweden;

                case 15:
                    return Turkey;

                case 16:
                    return Russia;

                default:
                    return All;
            }
        }
    }
}
