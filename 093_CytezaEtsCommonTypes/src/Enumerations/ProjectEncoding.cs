namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Code page the project's texts are stored in.
    /// </summary>
    public enum ProjectEncoding
    {
        Default = 0,
        WesternEuropean = 1252,
        CentralEuropean = 1250,
        Cyrillic = 1251,
        Greek = 1253,
        Turkish = 1254,
        Utf8 = 65001
    }
}
