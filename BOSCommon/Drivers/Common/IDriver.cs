namespace BOSCommon.Drivers.Common
{
    /// <summary>The connection of a device node to its device; NodeBaseDevice starts and stops it with the node.</summary>
    public interface IDriver
    {
        Task StartAsync();
        Task StopAsync();
    }
}
