/*
 * Chooses the view model for a discovered device. Devices whose type supports unicast-group
 * assignment get a unicast view model built with the color mapper and the dispatcher service. All
 * other devices get a plain IpDeviceViewModel, and both kinds are tied to the discovery view model
 * set on the factory.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Helpers;

namespace lanleLor.Ip.ViewModels
{
    public class IpDeviceViewModelFactory
    {
        private readonly IUnicastGroupNameToColorMapper _unicastGroupNameToColorMapper;
        internal IpDiscoveryViewModel IpDiscoveryViewModel { get; set; }

        public IpDeviceViewModelFactory(IUnicastGroupNameToColorMapper unicastGroupNameToColorMapper)
        {
            _unicastGroupNameToColorMapper = unicastGroupNameToColorMapper;
        }
        
        public IpDeviceViewModel Create(IIPDevice ipDevice, IDispatcherService dispatcherService)
        {
            // IpDiscoveryViewModel is assigned after construction, so Create throws until it has
            // been set.
            if (IpDiscoveryViewModel == null)
            {
                throw new System.InvalidOperationException("IpDiscoveryViewModel has not been set.");
            }

            // The dispatcher service is passed on only in the unicast branch; the plain view model
            // does not receive it.
            if (IpDeviceTypeCapabilities.SupportsOperation(ipDevice.DeviceType,
                o => o.CanBeAssignedToUnicastGroup))
            {
                return new Unicast.UnicastDeviceViewModel((IPRS30.IUnicastDevice)ipDevice, _unicastGroupNameToColorMapper, IpDiscoveryViewModel, dispatcherService);
            }
            
            return new IpDeviceViewModel(ipDevice, IpDiscoveryViewModel);
        }
    }
}
