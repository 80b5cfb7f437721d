using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Utils;

namespace lanleLor.Ip.IPRS30
{
    /// <summary>Keeps the unicast groups of the discovered routers and checks and changes them.</summary>
    public interface IUnicastGroupManager
    {
        ObservableCollection<UnicastGroup> UnicastGroups { get; }

        IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> Autocorrect(UnicastGroup unicastGroup, bool removeUnknownAddresses);
        IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> CreateUnicastGroup(IEnumerable<IUnicastDevice> devices, string groupName);
        IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> ExtendUnicastGroup(IEnumerable<IIPDevice> ipDevices);
        IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> RemoveUnicastDevicesFromGroup(params IUnicastDevice[] unicastDevices);
        void UpdateDevicesCatalogue(IIPDevice ipDevice);
        void UpdateUnicastGroup(IUnicastDevice unicastDevice);
        void ResetDevicesCatalogue();
        bool CheckIfCanUnicastGroupCanBeExtended(IEnumerable<IIPDevice> ipDevices);
        bool CheckIfDeviceIsReachable(IPAddress ipAddress);
        bool CheckIfDeviceIsPresentInCatalogue(IPAddress ipAddressOfDevice);
        void RemoveUnicastDeviceFromGroup(UnicastGroup unicastGroup, IPAddress ipAddress);
        void RemoveUnicastGroup(UnicastGroup unicastGroup);
        IEnumerable<MessageWithLevel> CheckAllRules(IEnumerable<IUnicastDevice> ipDevices);
        IEnumerable<MessageWithLevel> CheckProposedUnicastGroupName(IEnumerable<IUnicastDevice> ipDevices, string proposedUnicastGroupName);
    }
}
