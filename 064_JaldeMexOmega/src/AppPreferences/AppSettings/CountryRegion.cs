/*
 * Lists country codes and names like RegionCode and RegionEnum, but with the United Arab Emirates,
 * Egypt and India as separate entries instead of IMEA; positions do not pair, as CountryCode.PT
 * and CountryEnum.Spain are both 13.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
  public enum CountryCode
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
    AE,
    EG,
    IN
  }

  public enum CountryEnum
  {
    All,
    Undefined = All,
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
    UnitedArabEmirates,
    Egypt,
    India,
    None
  }
}
