/*
 * Returns UnicastGroups when the mode is Devices, and Devices for any other value, including
 * UnicastGroups.
 */
namespace lanleLor.Ip.ViewModels
{
    public static class DisplayModeExtensionMethods
    {
        public static IpDiscoveryDisplayMode Toggle(this IpDiscoveryDisplayMode displayMode)
        {
            return displayMode == IpDiscoveryDisplayMode.Devices ? IpDiscoveryDisplayMode.UnicastGroups : IpDiscoveryDisplayMode.Devices;
        }
    }
}
