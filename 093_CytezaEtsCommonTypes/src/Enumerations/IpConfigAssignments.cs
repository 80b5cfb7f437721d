namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// How a device gets its IP address, netmask and default gateway.
    /// </summary>
    public enum IpConfigAssignments
    {
        None,
        Fixed,
        Auto
    }
}
