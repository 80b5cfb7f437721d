namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// IP version of an IP-address parameter.
    /// </summary>
    public enum IPAddressVersions
    {
        IPv4,
        IPv6
    }
}
