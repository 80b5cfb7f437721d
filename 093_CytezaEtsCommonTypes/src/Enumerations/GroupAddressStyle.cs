namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// How the group addresses of a project are shown and structured.
    /// </summary>
    public enum GroupAddressStyle
    {
        Free,
        TwoLevel,
        ThreeLevel
    }
}
