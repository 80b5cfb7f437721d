using System.Linq;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils;

namespace lanleLor.Ip.ViewModels.Unicast
{
    /// <summary>The configuration tab of a router's unicast table: its group and the addresses in its table.</summary>
    public class Iprs3ConfigurationItemViewModel : ConfigurationItemViewModelBase
    {
        public Iprs3ConfigurationItemViewModel(UnicastDeviceViewModel deviceViewModel, IUnicastGroupManager unicastGroupManager)
        {
            DeviceViewModel = deviceViewModel;
            TabHeader = new TabHeader { Caption = LocalizableStrings.Instance.GetString("UnicastGroup") };
            UnicastAddresses = (deviceViewModel.UnicastDevice.UnicastAddresses ?? new string[0])
                .Select((address, index) => new UnicastAddressViewModel(unicastGroupManager)
                {
                    Index = (index + 1).ToString(),
                    Address = address.RemovePortFromIpString()
                }).ToList();
        }

        public UnicastDeviceViewModel DeviceViewModel { get; }

        public System.Collections.Generic.IReadOnlyList<UnicastAddressViewModel> UnicastAddresses { get; }
    }
}
