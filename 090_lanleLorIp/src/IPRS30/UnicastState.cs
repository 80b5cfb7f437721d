namespace lanleLor.Ip.IPRS30
{
    /// <summary>Whether the device routes by its unicast table (the device's IsActive answer), or Unknown when it could not be read.</summary>
    public enum UnicastState
    {
        UnicastIsNotActive = 0,
        UnicastIsActive = 1,
        Unknown = -1
    }
}
