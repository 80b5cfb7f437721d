namespace lanleLor.Ip.IPRS30.Types
{
    /// <summary>The device's answer to StartUpdate; XmlRpcProxyTimeout when the device did not answer.</summary>
    public enum StartUpdateResult
    {
        Success = 0,
        UpdateAlreadyInProgress = 1,
        XmlRpcProxyTimeout = -100
    }
}
