/*
 * Provides a fixed set of shared Country instances, each pairing a CountryEnum value, a
 * CountryCode and a display label. Instances can be resolved from an enum, a code or its string
 * name, a culture name, or an integer index from older data. Lookups return the same static
 * objects, so callers can compare them by reference, and any value a lookup cannot place falls
 * back to All. Two list builders return fresh lists of these shared objects, differing only in
 * their first entry.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    using System.Collections.Generic;
    using Resources = Omega.AppPreferences.Resources.Resources_Preferences;

    /// <summary>
    /// Define if the country code used in the catalog is by default the user one.
    /// </summary>
    public sealed class Country
    {
        /// <summary>
        /// All country.
        /// </summary>
        public static readonly Country All = new Country(CountryEnum.All, CountryCode.ALL, Resources.txtCustomerCountrySelection);

        /// <summary>
        /// Selection.
        /// </summary>
        public static readonly Country Selection = new Country(CountryEnum.All, CountryCode.ALL, Resources.txtCustomerCountrySelection);

        /// <summary>
        /// Germany.
        /// </summary>
        public static readonly Country Germany = new Country(CountryEnum.Germany, CountryCode.DE, "Deutschland (Germany)");

        /// <summary>
        /// Austria.
        /// </summary>
        public static readonly Country Austria = new Country(CountryEnum.Austria, CountryCode.AT, "Österreich (Austria)");

        /// <summary>
        /// Switzerland.
        /// </summary>
        public static readonly Country Switzerland = new Country(CountryEnum.Switzerland, CountryCode.CH, "Suisse (Switzerland)");

        /// <summary>
        /// France.
        /// </summary>
        public static readonly Country France = new Country(CountryEnum.France, CountryCode.FR, "France (France)");

        /// <summary>
        /// Italy.
        /// </summary>
        public static readonly Country Italy = new Country(CountryEnum.Italy, CountryCode.IT, "Italia (Italy)");

        /// <summary>
        /// Denmark.
        /// </summary>
        public static readonly Country Denmark = new Country(CountryEnum.Denmark, CountryCode.DK, "Danmark (Denmark)");

        /// <summary>
        /// Sweden.
        /// </summary>
        public static readonly Country Sweden = new Country(CountryEnum.Sweden, CountryCode.SE, "Sverige (Sweden)");

        /// <summary>
        /// Norway.
        /// </summary>
        public static readonly Country Norway = new Country(CountryEnum.Norway, CountryCode.NO, "Norge (Norway)");

        /// <summary>
        /// Turkey.
        /// </summary>
        public static readonly Country Turkey = new Country(CountryEnum.Turkey, CountryCode.TR, "Türkiye (Turkey)");

        /// <summary>
        /// Poland.
        /// </summary>
        public static readonly Country Poland = new Country(CountryEnum.Poland, CountryCode.PL, "Polska (Poland)");

        /// <summary>
        /// Finland.
        /// </summary>
        public static readonly Country Finland = new Country(CountryEnum.Finland, CountryCode.FI, "Suomi (Finland)");

        /// <summary>
        /// Russia.
        /// </summary>
        public static readonly Country Russia = new Country(CountryEnum.Russia, CountryCode.RU, "Российская (Russia)");

        /// <summary>
        /// Spain.
        /// </summary>
        public static readonly Country Spain = new Country(CountryEnum.Spain, CountryCode.ES, "España (Spain)");

        /// <summary>
        /// Portugal.
        /// </summary>
        public static readonly Country Portugal = new Country(CountryEnum.Portugal, CountryCode.PT, "Portugal (Portugal)");

        /// <summary>
        /// Chile.
        /// </summary>
        public static readonly Country Chile = new Country(CountryEnum.Chile, CountryCode.CL, "Chile (Chile)");

        /// <summary>
        /// Belgium.
        /// </summary>
        public static readonly Country Belgium = new Country(CountryEnum.Belgium, CountryCode.BE, "Belgique (Belgium)");

        /// <summary>
        /// Australia.
        /// </summary>
        public static readonly Country Australia = new Country(CountryEnum.Australia, CountryCode.AU, "Australia (Australia)");

        /// <summary>
        /// Mexico
        /// </summary>
        public static readonly Country Mexico = new Country(CountryEnum.Mexico, CountryCode.MX, "México (Mexico)");

        /// <summary>
        /// Colombia
        /// </summary>
        public static readonly Country Colombia = new Country(CountryEnum.Columbia, CountryCode.CO, "Colombia (Colombia)");

        /// <summary>
        /// Brazil
        /// </summary>
        public static readonly Country Brazil = new Country(CountryEnum.Brazil, CountryCode.BR, "Brasil (Brazil)");

        /// <summary>
        /// Argentina
        /// </summary>
        public static readonly Country Argentina = new Country(CountryEnum.Argentina, CountryCode.AR, "Argentina (Argentina)");

        /// <summary>
        /// Israel
        /// </summary>
        public static readonly Country Israel = new Country(CountryEnum.Israel, CountryCode.IL, "Israel (Israel)");

        /// <summary>
        /// Netherlands
        /// </summary>
        public static readonly Country Netherlands = new Country(CountryEnum.Netherlands, CountryCode.NL, "Nederland (Netherlands)");

        /// <summary>
        /// Romania
        /// </summary>
        public static readonly Country Romania = new Country(CountryEnum.Romania, CountryCode.RO, "România (Romania)");

        /// <summary>
        /// These are set once in the constructor and never changed, so every instance is immutable.
        /// The labels for All and Selection come from the resource string read when the class is
        /// first initialised, in the resource culture current at that moment; a later culture
        /// change does not alter them.
        /// </summary>
        private readonly string label;
        private readonly CountryCode code;
        private readonly CountryEnum country;

        /// <summary>
        /// Initializes a new instance of the <see cref="Country"/> class.
        /// </summary>
        /// <param name="country">he country enum value.</param>
        /// <param name="code">code of the country.</param>
        /// <param name="label">The country label.</param>
        public Country(CountryEnum country, CountryCode code, string label)
        {
            // The constructor is public, but lookups only ever return the static instances. An
            // instance built elsewhere is never returned by them, even when its enum matches.
            this.country = country;
            this.label = label;
            this.code = code;
        }

        /// <summary>
        /// Gets the country label.
        /// </summary>
        public string Label
        {
            get { return this.label; }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>The country description.</returns>
        public override string ToString()
        {
            // ToString gives the same text as Label, so code that displays the object directly
            // shows texts like "Deutschland (Germany)".
            return this.label;
        }

        /// <summary>
        /// Returns the related country enum value.
        /// </summary>
        /// <returns>The country enum value.</returns>
        public CountryEnum ToEnum()
        {
            // ToEnum and ToCode return the pair given at construction. For both All and Selection
            // that pair is CountryEnum.All with CountryCode.ALL, so passing either through
            // GetCountryByEnum or GetCountryByCode lands on All.
            return this.country;
        }

        /// <summary>
        /// Returns the country code.
        /// </summary>
        /// <returns>The country code.</returns>
        public CountryCode ToCode()
        {
            return this.code;
        }

        /// <summary>
        /// Returns the list of the catalog countries.
        /// </summary>
        /// <returns>The list of the catalog countries.</returns>
        public static List<Country> GetCatalogCountries()
        {
            // A new list is built on every call, so callers may reorder or edit it without
            // affecting other callers, though the Country objects inside are shared. After All,
            // entries follow their native-language labels alphabetically: Germany ("Deutschland")
            // sits between Denmark and Spain ("España"), and Austria ("Österreich") follows
            // Norway. Russia is returned by lookups but is not in this list.
            var list = new List<Country>
            {
                All,
                Argentina,
                Australia,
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
                Turkey
            };

            return list;
        }

        /// <summary>
        /// Returns the country list.
        /// </summary>
        /// <returns>The country list.</returns>
        public static List<Country> GetCustomerCountries()
        {
            // This list has the same members and order as the catalog list but starts with
            // Selection instead of All. The two have equal enum, code and label, so only a
            // reference comparison tells them apart.
            List<Country> list = new List<Country>
            {
                Selection,
                Argentina,
                Australia,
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
                Turkey
            };

            return list;
        }

        /// <summary>
        /// Returns a country object given an enum.
        /// </summary>
        /// <param name="country">The country enum.</param>
        /// <returns>The related country object.</returns>
        public static Country GetCountryByEnum(CountryEnum country)
        {
            // Each CountryEnum value with a static instance maps to it, and the member Columbia
            // maps to the Colombia instance. CountryEnum.All returns All, never Selection. Any
            // value not listed, such as an integer cast to the enum, falls to All.
            switch (country)
            {
                case CountryEnum.All:
                    return All;
                case CountryEnum.Germany:
                    return Germany;
                case CountryEnum.Austria:
                    return Austria;
                case CountryEnum.Switzerland:
                    return Switzerland;
                case CountryEnum.France:
                    return France;
                case CountryEnum.Italy:
                    return Italy;
                case CountryEnum.Denmark:
                    return Denmark;
                case CountryEnum.Sweden:
                    return Sweden;
                case CountryEnum.Norway:
                    return Norway;
                case CountryEnum.Turkey:
                    return Turkey;
                case CountryEnum.Poland:
                    return Poland;
                case CountryEnum.Finland:
                    return Finland;
                case CountryEnum.Russia:
                    return Russia;
                case CountryEnum.Spain:
                    return Spain;
                case CountryEnum.Portugal:
                    return Portugal;
                case CountryEnum.Chile:
                    return Chile;
                case CountryEnum.Belgium:
                    return Belgium;
                case CountryEnum.Australia:
                    return Australia;
                case CountryEnum.Mexico:
                    return Mexico;
                case CountryEnum.Columbia:
                    return Colombia;
                case CountryEnum.Brazil:
                    return Brazil;
                case CountryEnum.Argentina:
                    return Argentina;
                case CountryEnum.Israel:
                    return Israel;
                case CountryEnum.Netherlands:
                    return Netherlands;
                case CountryEnum.Romania:
                    return Romania;
                default:
                    return All;
            }
        }

        /// <summary>
        /// Returns a country object given a country code.
        /// </summary>
        /// <param name="code">The country code.</param>
        /// <returns>The related country object.</returns>
        public static Country GetCountryByCode(object code)
        {
            // Starting from ALL means any argument that is neither a CountryCode nor a string,
            // including null, resolves to All.
            CountryCode cnCode = CountryCode.ALL;

            // A boxed CountryCode is unboxed directly; the is test fails for null, so null skips
            // both branches.
            if (code is CountryCode)
            {
                var newcode = (CountryCode)code;
                cnCode = newcode;
            }
            else if (code is string)
            {
                // Enum.TryParse matches member names case-sensitively and fails for an unknown
                // name, leaving ALL in place. So "FR" gives France, while "fr" falls back to All.
                CountryCode parsedCode;
                if (System.Enum.TryParse((string)code, out parsedCode))
                {
                    cnCode = parsedCode;
                }
            }

            // A numeric string that parses to an undefined code reaches the default branch and
            // yields All.
            switch (cnCode)
            {
                case CountryCode.ALL:
                    return All;
                case CountryCode.DE:
                    return Germany;
                case CountryCode.AT:
                    return Austria;
                case CountryCode.CH:
                    return Switzerland;
                case CountryCode.FR:
                    return France;
                case CountryCode.IT:
                    return Italy;
                case CountryCode.DK:
                    return Denmark;
                case CountryCode.SE:
                    return Sweden;
                case CountryCode.NO:
                    return Norway;
                case CountryCode.TR:
                    return Turkey;
                case CountryCode.PL:
                    return Poland;
                case CountryCode.FI:
                    return Finland;
                case CountryCode.RU:
                    return Russia;
                case CountryCode.PT:
                    return Portugal;
                case CountryCode.ES:
                    return Spain;
                case CountryCode.CL:
                    return Chile;
                case CountryCode.BE:
                    return Belgium;
                case CountryCode.AU:
                    return Australia;
                case CountryCode.MX:
                    return Mexico;
                case CountryCode.CO:
                    return Colombia;
                case CountryCode.BR:
                    return Brazil;
                case CountryCode.AR:
                    return Argentina;
                case CountryCode.IL:
                    return Israel;
                case CountryCode.NL:
                    return Netherlands;
                case CountryCode.RO:
                    return Romania;
                default:
                    return All;
            }
        }

        /// <summary>
        /// Returns the country object given an OS language.
        /// </summary>
        /// <param name="language">The OS language.</param>
        /// <returns>The correspondant country object.</returns>
        public static Country GetCountryFromCulture(string language)
        {
            // The full culture name must match exactly and case-sensitively, so a neutral name
            // like "de" or a lower-case "de-de" returns All. Several cultures can lead to one
            // country: "fr-CH", "de-CH" and "it-CH" all give Switzerland. Cultures with no case,
            // such as "en-US", return All rather than Selection.
            switch (language)
            {
                case "de-DE":
                    return Germany;
                case "de-AT":
                    return Austria;
                case "fr-CH":
                case "de-CH":
                case "it-CH":
                    return Switzerland;
                case "fr-FR":
                    return France;
                case "it-IT":
                    return Italy;
                case "da-DK":
                    return Denmark;
                case "sv-SE":
                    return Sweden;
                case "nb-NO":
                    return Norway;
                case "tr-TR":
                    return Turkey;
                case "pl-PL":
                    return Poland;
                case "fi-FI":
                case "sv-FI":
                    return Finland;
                case "ru-RU":
                    return Russia;
                case "pt-PT":
                    return Portugal;
                case "es-ES":
                    return Spain;
                case "en-AU":
                    return Australia;
                case "es-CL":
                    return Chile;
                case "es-MX":
                    return Mexico;
                case "es-CO":
                    return Colombia;
                case "pt-BR":
                    return Brazil;
                case "nl-BE":
                case "fr-BE":
                    return Belgium;
                case "es-AR":
                    return Argentina;
                case "he-IL":
                    return Israel;
                case "nl-NL":
                    return Netherlands;
                case "ro-RO":
                    return Romania;
                default:
                    return All;
            }
        }

        /// <summary>
        /// Returns the country given an old country index (version 3.0 and earlier).
        /// </summary>
        /// <param name="index">The country index.</param>
        /// <returns>The correspondant country.</returns>
        public static Country GetCountryFromOldIndex(int index)
        {
            // Index 0 gives Selection and 1 to 16 give the listed countries, e.g. 4 gives Germany.
            // Any other number, including a negative one, gives All. Changing a number here
            // changes which country an existing old index reads as.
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
