namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Base type of an enumerated (restricted) parameter type.
    /// </summary>
    public enum BaseTypes
    {
        Binary,
        Enumeration
    }
}
