namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    /// <summary>
    /// Why the host tells a device configuration add-in that an operation on its devices starts
    /// (<see cref="IDeviceConfigurationLifeCycleEvent"/>).
    /// </summary>
    [Properties.PublicAPI]
    public enum DcaLifeCycleEventReasons
    {
        Download,
        Delete,
        ProjectClosing
    }
}
