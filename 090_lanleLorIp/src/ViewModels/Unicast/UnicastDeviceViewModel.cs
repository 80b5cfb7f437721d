using System.ComponentModel;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Helpers;
using lanleLor.Ip.IPRS30;

namespace lanleLor.Ip.ViewModels.Unicast
{
    /// <summary>A row of the device list for a router that can join a unicast group; shows its group's name and colour.</summary>
    public class UnicastDeviceViewModel : IpDeviceViewModel
    {
        public UnicastDeviceViewModel(IUnicastDevice unicastDevice, IUnicastGroupNameToColorMapper unicastGroupNameToColorMapper,
            IpDiscoveryViewModel parent, IDispatcherService dispatcherService)
            : base(unicastDevice, parent)
        {
            UnicastDevice = unicastDevice;
            UnicastGroupName = new UnicastGroupNameViewModel(unicastDevice.UnicastGroup, unicastGroupNameToColorMapper, dispatcherService) { Name = unicastDevice.GroupName };
            unicastDevice.PropertyChanged += UnicastDevicePropertyChanged;
        }

        public IUnicastDevice UnicastDevice { get; }

        public UnicastGroupNameViewModel UnicastGroupName { get; }

        private void UnicastDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IUnicastDevice.UnicastGroup))
                UnicastGroupName.UpdateUnicastGroupStatus(UnicastDevice.UnicastGroup);
            else if (e.PropertyName == nameof(IUnicastDevice.GroupName))
                UnicastGroupName.Name = UnicastDevice.GroupName;
        }
    }
}
