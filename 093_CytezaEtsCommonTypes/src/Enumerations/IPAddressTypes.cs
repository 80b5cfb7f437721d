namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// What an IP-address parameter holds.
    /// </summary>
    public enum IPAddressTypes
    {
        CentralManagement,
        Tunnelling,
        Multicast,
        Unicast,
        Gateway,
        SubnetMask
    }
}
