namespace lanleLor.Ip.Interfaces
{
    /// <summary>The display name of a device type in the current branding.</summary>
    public interface IDeviceTypeRenderer
    {
        string RenderDeviceType(DeviceType deviceType);
    }
}
