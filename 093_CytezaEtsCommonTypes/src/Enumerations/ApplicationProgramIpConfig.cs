namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// How the IP configuration of a device with this application program is assigned.
    /// </summary>
    public enum ApplicationProgramIpConfig
    {
        No,
        Tool,
        Custom
    }
}
