/*
 * Tracks discovered IP devices and the unicast groups they belong to, keyed by group name. A
 * device added to the catalogue that reports a group name is attached to the existing group of
 * that name or to a new one. A group leaves UnicastGroups once it has no devices. Creating,
 * extending and removing groups returns a result for each device's address assignment. The Check
 * methods validate a proposed set of devices or a group name by producing warning and error
 * messages, without changing state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using lanleLor.Base.Localization;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Utils;

namespace lanleLor.Ip.IPRS30
{
    public class UnicastGroupManager : IUnicastGroupManager
    {
        /// <summary>
        /// Holds the devices seen since the last ResetDevicesCatalogue; adding the same device
        /// twice keeps both entries.
        /// </summary>
        private readonly List<IIPDevice> _ipDevicesCatalogue = new List<IIPDevice>();

        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> Autocorrect(UnicastGroup unicastGroup, bool removeUnknownAddresses)
        {
            return unicastGroup.Autocorrect(removeUnknownAddresses);
        }

        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>>
            CreateUnicastGroup(IEnumerable<IUnicastDevice> devices, string groupName)
        {
            var devicesArray = devices.ToArray();
            // Each device is first taken out of any group it is in, which may dissolve its old
            // group. It is then assigned the addresses of the whole array, and only an Ok result
            // attaches it to the group named by its reported group name.
            var results = devicesArray.SelectMany(unicastDevice =>
            {
                var deviceResults = new List<Tuple<IUnicastDevice, SetUnicastAddressesResult>>();
                deviceResults.AddRange(RemoveUnicastDevicesFromGroup(unicastDevice));

                var result = unicastDevice.HandleUnicastAddressesAssignment(devicesArray, groupName);
                if (result == SetUnicastAddressesResult.Ok)
                {
                    UpdateUnicastGroup(unicastDevice);
                }

                deviceResults.Add(new Tuple<IUnicastDevice, SetUnicastAddressesResult>(unicastDevice, result));

                return deviceResults;
            });

            // ToArray runs the lazy projection exactly once; otherwise every enumeration of the
            // result would repeat the removals and address writes.
            return results.ToArray();
        }

        public ObservableCollection<UnicastGroup> UnicastGroups { get; } = new ObservableCollection<UnicastGroup>();

        public void UpdateDevicesCatalogue(IIPDevice ipDevice)
        {
            _ipDevicesCatalogue.Add(ipDevice);
            if (ipDevice is IUnicastDevice unicast)
            {
                UpdateUnicastGroups(unicast);
            }
        }

        public void UpdateUnicastGroup(IUnicastDevice unicastDevice)
        {
            UpdateUnicastGroups(unicastDevice);
        }

        public bool CheckIfCanUnicastGroupCanBeExtended(IEnumerable<IIPDevice> ipDevices)
        {
            ipDevices = ipDevices.ToArray();
            // Fails as soon as any device isn't a unicast device with unicast active.
            if (!ipDevices.All(ip => (ip is IUnicastDevice && ((IUnicastDevice)ip).UnicastState == UnicastState.UnicastIsActive)))
            {
                return false;
            }

            var unicastDevices = ipDevices.Select(ip => (IUnicastDevice)ip).ToArray();
            var existingUnicastDevices = unicastDevices.Where(ud => ud.IsInUnicastGroup);

            // Exactly one group name must appear among the grouped devices. With no device in a
            // group the count is 0 and extension is refused; members of "A" and "B" give a count
            // of 2.
            if (existingUnicastDevices.Select(ud => ud.UnicastGroup.Name).Distinct().Count() != 1)
            {
                return false;
            }

            // At least one device must still be outside a group; otherwise there is nothing to
            // add.
            return unicastDevices.Any(ud => !ud.IsInUnicastGroup);

        }

        public bool CheckIfDeviceIsReachable(IPAddress ipAddress)
        {
            return _ipDevicesCatalogue.Any(ip => ip.IPAddress.Equals(ipAddress));
        }

        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> ExtendUnicastGroup(
            IEnumerable<IIPDevice> ipDevices)
        {
            var results = new List<Tuple<IUnicastDevice, SetUnicastAddressesResult>>();

            var unicastDevices = ipDevices.Select(ip => (IUnicastDevice)ip).ToArray();

            var devicesToBeAdded = unicastDevices.Where(ud => !ud.IsInUnicastGroup);
            // Throws if no device is in a group, which is a case that
            // CheckIfCanUnicastGroupCanBeExtended rejects.
            var unicastGroup = unicastDevices.First(ud => ud.IsInUnicastGroup).UnicastGroup;

            foreach (var unicastDevice in devicesToBeAdded)
            {
                results.AddRange(unicastGroup.Add(unicastDevice));
            }

            return results;
        }

        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> RemoveUnicastDevicesFromGroup(params IUnicastDevice[] unicastDevices)
        {
            // Grouping devices by their current group means each group's RemoveDevices runs once;
            // ungrouped devices, whose key is null, are skipped.
            var grouping = unicastDevices.GroupBy(u => u.UnicastGroup);
            var results = new List<Tuple<IUnicastDevice, SetUnicastAddressesResult>>();

            foreach (var group in grouping)
            {
                var unicastGroup = group.Key;
                if (unicastGroup == null) continue;
                results.AddRange(unicastGroup.RemoveDevices(group.ToArray()));

                // A group emptied by the removal is dissolved through RemoveUnicastGroup.
                if (!unicastGroup.Devices.Any())
                {
                    RemoveUnicastGroup(unicastGroup);
                }
            }

            return results;
        }

        public void RemoveUnicastDeviceFromGroup(UnicastGroup unicastGroup, IPAddress ipAddress)
        {
            if (unicastGroup != null)
            {
                unicastGroup.RemoveDevice(ipAddress);

                if (!unicastGroup.Devices.Any())
                {
                    RemoveUnicastGroup(unicastGroup);
                }
            }
        }

        public void RemoveUnicastGroup(UnicastGroup unicastGroup)
        {
            // The device list is copied first so the loop doesn't walk a collection that
            // RemoveFromUnicastGroup may change.
            unicastGroup.Devices.ToList().ForEach(u => u.RemoveFromUnicastGroup());
            UnicastGroups.Remove(unicastGroup);
        }

        public void ResetDevicesCatalogue()
        {
            _ipDevicesCatalogue.Clear();
        }

        public bool CheckIfDeviceIsPresentInCatalogue(IPAddress ipAddressOfDevice)
        {
            return _ipDevicesCatalogue.Any(ipDevice => ipDevice.IPAddress.Equals(ipAddressOfDevice));
        }

        public IEnumerable<MessageWithLevel> CheckAllRules(IEnumerable<IUnicastDevice> ipDevices)
        {
            ipDevices = ipDevices.ToArray();
            // Both checks receive the same materialized array, so the input is enumerated only
            // once.
            return CheckIfDevicesAreInUnicastGroup(ipDevices)

                .Concat(CheckMaximumNumberOfSupportedUnicastAddresses(ipDevices));
        }

        public IEnumerable<MessageWithLevel> CheckIfDevicesAreInUnicastGroup(IEnumerable<IUnicastDevice> ipDevices)
        {
            return ipDevices.Where(ipDevice => ipDevice.IsInUnicastGroup)
                .Select(ipDevice => new MessageWithLevel
                {
                    MessageLevel = MessageLevel.Warning,
                    Message = string.Format(ExtensionMethods.Localized("DeviceIsAlreadyAssignedToUnicastGroup"), ipDevice.IPAddress)
                });
        }

        public IEnumerable<MessageWithLevel> CheckMaximumNumberOfSupportedUnicastAddresses(IEnumerable<IUnicastDevice> ipDevices)
        {
            ipDevices = ipDevices.ToArray();
            // Each device must hold the addresses of all the others. With 5 devices, 4 addresses
            // are needed, so a device supporting 3 gets an error.
            var numberOfDevicesToBeAssigned = ipDevices.Count() - 1;
            return ipDevices.Where(ipDevice => ipDevice.NumberOfSupportedUnicastAddresses < numberOfDevicesToBeAssigned)
                .Select(ipDevice => new MessageWithLevel
                {
                    MessageLevel = MessageLevel.Error,
                    Message = string.Format(ExtensionMethods.Localized("DeviceUnicastTableSizeExceeded"), ipDevice.IPAddress, ipDevice.NumberOfSupportedUnicastAddresses)
                });
        }

        public IEnumerable<MessageWithLevel> CheckProposedUnicastGroupName(IEnumerable<IUnicastDevice> ipDevices, string proposedUnicastGroupName)
        {
            // Applying Distinct before the name match yields at most one message, however many
            // groups share the name.
            return UnicastGroups.Select(ug => ug.Name).Distinct().Where(gn => gn == proposedUnicastGroupName)
                .Select(gn => new RepeatedUnicastGroupNameErrorMessage(proposedUnicastGroupName)).ToArray();
        }

        private void UnicastGroupUpdated(object sender, EventArgs e)
        {
            var group = (UnicastGroup)sender;
            // Triggered by a group's own update event; only groups left with no devices are
            // dropped from the collection.
            if (!group.Devices.Any())
            {
                UnicastGroups.Remove(group);
            }
        }

        private void UpdateUnicastGroups(IUnicastDevice unicastDevice)
        {
            // Devices without a group name belong to no group, and their UnicastGroup is left
            // unchanged.
            if (string.IsNullOrEmpty(unicastDevice.GroupName))
            {
                return;
            }

            // The name match is exact and case-sensitive. A missing group is created with this
            // device and subscribed so that it is removed once empty.
            var group = UnicastGroups.FirstOrDefault(ug => ug.Name == unicastDevice.GroupName);
            if (group == null)
            {
                group = new UnicastGroup(unicastDevice.GroupName, unicastDevice);
                group.UnicastGroupUpdated += UnicastGroupUpdated;
                UnicastGroups.Add(group);
            }
            else
            {
                group.Update(unicastDevice);
            }

            unicastDevice.UnicastGroup = group;
        }
    }
}
