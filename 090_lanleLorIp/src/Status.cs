namespace lanleLor.Ip
{
    /// <summary>Whether a device (or its XML-RPC service) answers during an update.</summary>
    public enum Status
    {
        Connected,
        Error
    }
}
