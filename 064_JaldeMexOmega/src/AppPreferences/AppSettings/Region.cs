/*
 * Maps region codes and culture names to shared Region instances and supplies the ordered list
 * offered for catalog selection. Each Region pairs a RegionEnum, a RegionCode and a display label,
 * and every predefined one is a static field built once, so lookups hand back those same objects.
 * GetRegionByCode parses an enum name and GetRegionFromCulture matches exact culture strings; both
 * fall back to All when nothing matches. A region without a stored label gets it from GetLabel,
 * which knows text only for ALL.
 */
using JaldeMex.Omega.AppPreferences.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
  /// <summary>
  /// The numeric order differs from RegionEnum, which lists Spain before Portugal while this lists
  /// PT before ES, so casting one to the other gives the wrong country: (RegionEnum)RegionCode.PT
  /// is Spain.
  /// </summary>
  public enum RegionCode
  {
    ALL,
    DE,
    AT,
    CH,
    FR,
    IT,
    DK,
    SE,
    NO,
    TR,
    PL,
    FI,
    RU,
    PT,
    ES,
    CL,
    BE,
    AU,
    MX,
    CO,
    BR,
    AR,
    IL,
    NL,
    RO,
    IMEA,
    // Catalog regions of the services and screens (the default catalog is Europe).
    Europe,
    Americas,
    China,
    RegionMEA,
    Brazil = BR,
  }

  public enum RegionEnum
  {
    All,
    Germany,
    Austria,
    Switzerland,
    France,
    Italy,
    Denmark,
    Sweden,
    Norway,
    Turkey,
    Poland,
    Finland,
    Russia,
    Spain,
    Portugal,
    Chile,
    Belgium,
    Australia,
    Mexico,
    Columbia,
    Brazil,
    Argentina,
    Israel,
    Netherlands,
    Romania,
    IMEA
  }

  /// <summary>
  /// Equals is not overridden, so two Regions match only if they are the same object; All and
  /// Selection carry identical values but are different objects.
  /// </summary>
  public sealed class Region
  {
    #region Fields

    /// <summary>
    /// Null means Label is worked out on each read by GetLabel from the code.
    /// </summary>
    private readonly string label;
    private readonly RegionCode code;
    private readonly RegionEnum region;

    /// <summary>
    /// Returned by Default and by the fallback of both lookups, but not itself in AllRegions.
    /// </summary>
    private static readonly Region All = new Region(RegionEnum.All, RegionCode.ALL, null);
    /// <summary>
    /// Placed first in AllRegions; since it is a separate object from All, Region.Default is not
    /// found in that list by reference.
    /// </summary>
    private static readonly Region Selection = new Region(RegionEnum.All, RegionCode.ALL, null);
    private static readonly Region Germany = new Region(RegionEnum.Germany, RegionCode.DE, "Deutschland (Germany)");
    private static readonly Region Austria = new Region(RegionEnum.Austria, RegionCode.AT, "Österreich (Austria)");
    private static readonly Region Switzerland = new Region(RegionEnum.Switzerland, RegionCode.CH, "Suisse (Switzerland)");
    private static readonly Region France = new Region(RegionEnum.France, RegionCode.FR, "France (France)");
    private static readonly Region Italy = new Region(RegionEnum.Italy, RegionCode.IT, "Italia (Italy)");
    private static readonly Region Denmark = new Region(RegionEnum.Denmark, RegionCode.DK, "Danmark (Denmark)");
    private static readonly Region Sweden = new Region(RegionEnum.Sweden, RegionCode.SE, "Sverige (Sweden)");
    private static readonly Region Norway = new Region(RegionEnum.Norway, RegionCode.NO, "Norge (Norway)");
    private static readonly Region Turkey = new Region(RegionEnum.Turkey, RegionCode.TR, "Türkiye (Turkey)");
    private static readonly Region Poland = new Region(RegionEnum.Poland, RegionCode.PL, "Polska (Poland)");
    private static readonly Region Finland = new Region(RegionEnum.Finland, RegionCode.FI, "Suomi (Finland)");
    private static readonly Region Russia = new Region(RegionEnum.Russia, RegionCode.RU, "Российская (Russia)");
    private static readonly Region Spain = new Region(RegionEnum.Spain, RegionCode.ES, "España (Spain)");
    private static readonly Region Portugal = new Region(RegionEnum.Portugal, RegionCode.PT, "Portugal (Portugal)");
    private static readonly Region Chile = new Region(RegionEnum.Chile, RegionCode.CL, "Chile (Chile)");
    private static readonly Region Belgium = new Region(RegionEnum.Belgium, RegionCode.BE, "Belgique (Belgium)");
    private static readonly Region Australia = new Region(RegionEnum.Australia, RegionCode.AU, "Australia (Australia)");
    private static readonly Region Mexico = new Region(RegionEnum.Mexico, RegionCode.MX, "México (Mexico)");
    private static readonly Region Colombia = new Region(RegionEnum.Columbia, RegionCode.CO, "Colombia (Colombia)");
    private static readonly Region Brazil = new Region(RegionEnum.Brazil, RegionCode.BR, "Brasil (Brazil)");
    private static readonly Region Argentina = new Region(RegionEnum.Argentina, RegionCode.AR, "Argentina (Argentina)");
    private static readonly Region Israel = new Region(RegionEnum.Israel, RegionCode.IL, "Israel (Israel)");
    private static readonly Region Netherlands = new Region(RegionEnum.Netherlands, RegionCode.NL, "Nederland (Netherlands)");
    private static readonly Region Romania = new Region(RegionEnum.Romania, RegionCode.RO, "România (Romania)");

    private static readonly Region IMEA = new Region(RegionEnum.IMEA, RegionCode.IMEA, "IMEA (India, Middle East & Africa)");


    /// <summary>
    /// Display order for selection: Selection first, then roughly alphabetical by native name, with
    /// IMEA last; Russia and Australia are not listed and come only from the two lookups.
    /// </summary>
    private static readonly List<Region> AllRegions = new List<Region>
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
      IMEA
    };

    #endregion Fields
    #region Properties
    /// <summary>
    /// For All and Selection, whose stored label is null, this yields the localized selection text;
    /// a Region built with a null label and any other code yields null.
    /// </summary>
    public string Label
    {
      get
      {
        if (label == null)
        {
          return GetLabel(code);
        }
        return this.label;
      }
    }

    public static Region Default
    {
      get { return All; }
    }

    public RegionEnum AsRegionEnum
    {
      get { return this.region; }
    }

    public RegionCode AsRegionCode
    {
      get { return this.code; }
    }

    #endregion Properties

    #region Constructors

    public Region(RegionEnum region, RegionCode code, string label)
    {
      this.region = region;
      this.label = label;
      this.code = code;
    }

    #endregion Constructors

    #region public methods

    /// <summary>
    /// To print the name of a region enum as a string
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // Returns the display label rather than the enum name, so it is null whenever Label is.
      return Label;
    }

    public static List<Region> GetCatalogRegions()
    {
      // Hands out the shared static list itself, so a caller that adds or removes entries changes
      // it for every later caller.
      return AllRegions;
    }

    /// <summary>
    /// Retrieve an instance of Region object by its enumeration code/representation
    /// </summary>
    /// <param name="code">The enumeration code/representation</param>
    /// <returns>An instance of Region object</returns>
    public static Region GetRegionByCode(string code)
    {
      // Enum.Parse is case-sensitive and throws for null, empty or unknown names, so "de" fails;
      // numeric text is also accepted, so "3" gives CH and "99" gives an undefined value that
      // drops to the default case.
      var countryCode = (RegionCode)Enum.Parse(typeof(RegionCode), code);
      switch (countryCode)
      {
        case (RegionCode.ALL): return All;
        case (RegionCode.DE): return Germany;
        case (RegionCode.AT): return Austria;
        case (RegionCode.CH): return Switzerland;
        case (RegionCode.FR): return France;
        case (RegionCode.IT): return Italy;
        case (RegionCode.DK): return Denmark;
        case (RegionCode.SE): return Sweden;
        case (RegionCode.NO): return Norway;
        case (RegionCode.TR): return Turkey;
        case (RegionCode.PL): return Poland;
        case (RegionCode.FI): return Finland;
        case (RegionCode.RU): return Russia;
        case (RegionCode.PT): return Portugal;
        case (RegionCode.ES): return Spain;
        case (RegionCode.CL): return Chile;
        case (RegionCode.BE): return Belgium;
        case (RegionCode.AU): return Australia;
        case (RegionCode.MX): return Mexico;
        case (RegionCode.CO): return Colombia;
        case (RegionCode.BR): return Brazil;
        case (RegionCode.AR): return Argentina;
        case (RegionCode.IL): return Israel;
        case (RegionCode.NL): return Netherlands;
        case (RegionCode.RO): return Romania;
        case (RegionCode.IMEA): return IMEA;
        // Reached only by numeric input outside the enum, since every named code has its own case.
        default: return All;
      }
    }

    /// <summary>
    /// Retrieve an instance of Region object from a culture name
    /// </summary>
    /// <param name="language">The culture name</param>
    /// <returns>An instance of Region object</returns>
    public static Region GetRegionFromCulture(string language)
    {
      // Exact, case-sensitive match on the full culture name; null or an unlisted name such as
      // "en-US" falls to All, and several cultures share a region, e.g. fr-CH, de-CH and it-CH all
      // give Switzerland.
      switch (language)
      {
        case ("de-DE"): return Germany;
        case ("de-AT"): return Austria;
        case ("fr-CH"): return Switzerland;
        case ("de-CH"): return Switzerland;
        case ("it-CH"): return Switzerland;
        case ("fr-FR"): return France;
        case ("it-IT"): return Italy;
        case ("da-DK"): return Denmark;
        case ("sv-SE"): return Sweden;
        case ("nb-NO"): return Norway;
        case ("tr-TR"): return Turkey;
        case ("pl-PL"): return Poland;
        case ("fi-FI"):
        case ("sv-FI"): return Finland;
        case ("ru-RU"): return Russia;
        case ("pt-PT"): return Portugal;
        case ("es-ES"): return Spain;
        case ("en-AU"): return Australia;
        case ("es-CL"): return Chile;
        case ("es-MX"): return Mexico;
        case ("es-CO"): return Colombia;
        case ("pt-BR"): return Brazil;
        case ("nl-BE"): return Belgium;
        case ("fr-BE"): return Belgium;
        case ("es-AR"): return Argentina;
        case ("he-IL"): return Israel;
        case ("nl-NL"): return Netherlands;
        case ("ro-RO"): return Romania;
        // These Indian, Egyptian and Emirati cultures all fall through to the single IMEA region.
        case ("gu-IN"):
        case ("hi-IN"):
        case ("kn-IN"):
        case ("kok-IN"):
        case ("mr-IN"):
        case ("pa-IN"):
        case ("sa-IN"):
        case ("ta-IN"):
        case ("te-IN"):
        case ("en-IN"):
        case ("ar-EG"):
        case ("ar-AE"): return IMEA;
        default: return All;
      }
    }
    #endregion methods
    #region private methods

    /// <summary>
    /// Supplies labels for regions created without one; only ALL has localized text, and every
    /// other code gives null.
    /// </summary>
    private static string GetLabel(RegionCode regionCode)
    {
      switch (regionCode)
      {
        case RegionCode.ALL: return Resources_Preferences.txtCustomerRegionSelection;
        default: return null;
      }
    }

    #endregion private methods
  }
}
