namespace lanleLor.Ip.IPRS30.Types
{
    /// <summary>The device's answer to writing its unicast table; 0 means success.</summary>
    public enum SetUnicastAddressesResult
    {
        Success = 0,
        Ok = Success,
        TooManyAddresses = 1,
        InvalidAddress = 2,
        UnknownError = -1
    }
}
