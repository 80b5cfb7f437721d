namespace lanleLor.Ip
{
    /// <summary>Whether the device's bus line must be connected or disconnected while its firmware is updated.</summary>
    public enum CytezaTpLineRequiredStateDuringUpdate
    {
        Undefined,
        Connected,
        Disconnected
    }
}
