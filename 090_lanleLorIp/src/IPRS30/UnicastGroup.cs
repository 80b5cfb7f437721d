/*
 * Keeps a named set of unicast devices and keeps each member's peer-address table in step with the
 * other members' own addresses. Joining and leaving members push the change to every member's
 * table first, then change membership only when the affected device reports success. Check methods
 * return warnings, GetDevicesForCorrection lists mismatched devices, and Autocorrect rewrites
 * their tables from the same expected table that GenerateCorrectUnicastAddressesTable builds.
 * Methods that change tables raise UnicastGroupUpdated after all device calls have run. Table
 * entries may carry a port, so every comparison strips it first.
 */
using lanleLor.Base.Logger;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;

namespace lanleLor.Ip.IPRS30
{
    public class UnicastGroup
    {
        /// <summary>
        /// The members. Devices returns this collection directly rather than a copy, so callers see
        /// later additions and removals.
        /// </summary>
        private readonly ObservableCollection<IUnicastDevice> _devices;
        private readonly Base.Logger.Logger _logger = Base.Logger.Logger.GetLogger();

        public event EventHandler UnicastGroupUpdated;

        public string Name { get; }

        public IEnumerable<IUnicastDevice> Devices => _devices;

        /// <summary>
        /// Built again on each enumeration: every table entry without its port, plus each member's
        /// own address, with duplicates removed.
        /// </summary>
        public IEnumerable<string> IPAddresses =>
            Devices.SelectMany(u => u.UnicastAddresses.Select(ua => StringUtils.RemovePortFromIpString(ua))).Concat(
                Devices.Select(u => u.IPAddress.ToString())).Distinct();

        public UnicastGroup(string name, params IUnicastDevice[] unicastDevices)
        {
            Name = name;
            _devices = new ObservableCollection<IUnicastDevice>(unicastDevices);
        }

        /// <summary>
        /// Asks every member to add the address to its table; the group's membership stays the
        /// same. ToList makes all device calls finish before the event is raised.
        /// </summary>
        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> Add(IPAddress ipAddress)
        {
            var result = Devices.Select(
                unicastDevice =>
                    {
                        var setUnicastAddressesResult = unicastDevice.AddIPAddressToUnicastAddresses(ipAddress);
                        _logger.LogInfo("Result of adding {0} to {1}: {2}", ipAddress, unicastDevice.IPAddress, setUnicastAddressesResult);
                        return new Tuple<IUnicastDevice, SetUnicastAddressesResult>(
                           unicastDevice, setUnicastAddressesResult);
                    }).ToList();

            OnUnicastGroupChanged();
            return result;
        }

        /// <summary>
        ///     Devices that need some correction are the following:
        ///     Missing IP entries in unicast group
        ///     Redunant IP entries OR wrong IP entries in unicast group
        /// </summary>
        /// <param name="excludeUnknownAddresses">If true, only the addresses of the devices in the group are expected, otherwise all addresses known in the group</param>
        /// <returns>List of devices in unicast group for which we we can run Autocorrect method</returns>
        public IEnumerable<IUnicastDevice> GetDevicesForCorrection(bool excludeUnknownAddresses)
        {
            // Lazy: the tables are compared each time the result is enumerated. Both sides are
            // sorted, so order does not matter, but duplicates do. With excludeUnknownAddresses
            // true and members A and B, a table for A holding B twice differs from the expected
            // single B, so A is listed.
            return _devices
                .Select(unicastDevice =>
                    new
                    {
                        unicastDevice,
                        validUnicastAddressTable =
                            GenerateCorrectUnicastAddressesTable(unicastDevice, excludeUnknownAddresses).OrderBy(s => s)
                    })
                // generate correct ip table and compare it to ap's ip table.
                .Where(a => !a.unicastDevice.UnicastAddresses
                    .Select(s => s.RemovePortFromIpString())
                    .OrderBy(s => s)
                    .SequenceEqual(a.validUnicastAddressTable))
                .Select(a => a.unicastDevice);
        }

        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> Autocorrect(bool excludeUnknownAddresses)
        {
            var result = new List<Tuple<IUnicastDevice, SetUnicastAddressesResult>>();
            foreach (var unicastDevice in _devices)
            {

                // Uses the same comparison as GetDevicesForCorrection, so only mismatched devices
                // get SetUnicastAddresses. The event is raised once even when no table needed
                // changing.
                var validUnicastAddressTable = GenerateCorrectUnicastAddressesTable(unicastDevice, excludeUnknownAddresses).OrderBy(s => s);
                // generate correct ip table and compare it to ap's ip table.
                if (!unicastDevice.UnicastAddresses
                        .Select(s => s.RemovePortFromIpString())
                        .OrderBy(s => s)
                        .SequenceEqual(validUnicastAddressTable))
                {

                    result.Add(new Tuple<IUnicastDevice, SetUnicastAddressesResult>(unicastDevice,
                        unicastDevice.SetUnicastAddresses(validUnicastAddressTable)));
                }
            }

            OnUnicastGroupChanged();
            return result;
        }

        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> Add(IUnicastDevice unicastDevice)
        {
            // Existing members receive the newcomer's address first. The newcomer is then handed
            // Devices before it is added, so that set never includes itself. The result lists the
            // existing members, then the newcomer last.
            var result = Devices.Select(ud =>
                    new Tuple<IUnicastDevice, SetUnicastAddressesResult>(ud,
                        ud.AddIPAddressToUnicastAddresses(unicastDevice.IPAddress)))
                .ToList();
            var setUnicastAddressesResult = unicastDevice.HandleUnicastAddressesAssignment(Devices, Name);
            result.Add(new Tuple<IUnicastDevice, SetUnicastAddressesResult>(unicastDevice, setUnicastAddressesResult));
            // Membership and the back-reference change only on Success.
            if (setUnicastAddressesResult == SetUnicastAddressesResult.Success)
            {
                _devices.Add(unicastDevice);
                unicastDevice.UnicastGroup = this;
            }

            OnUnicastGroupChanged();
            return result;
        }


        /// <summary>
        /// Adds a device without touching any unicast table. A device whose address equals a
        /// member's address is ignored, and members with a null address never match.
        /// </summary>
        public void Update(IUnicastDevice unicastDevice)
        {
            if (_devices.ToList().Any(u => u.IPAddress != null && u.IPAddress.Equals(unicastDevice.IPAddress)))
            {
                return;
            }

            _devices.Add(unicastDevice);
            OnUnicastGroupChanged();
        }


        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> RemoveDevices(
            params IUnicastDevice[] unicastDevicesToBeRemoved)
        {
            // Except relies on the devices' own equality. Every remaining member drops all removed
            // addresses in a single call.
            var result = Devices.Except(unicastDevicesToBeRemoved)
                .Select(
                    device => new Tuple<IUnicastDevice, SetUnicastAddressesResult>(device,
                        device.RemoveAddressesFromUnicastTable(
                            unicastDevicesToBeRemoved.Select(ud => ud.IPAddress)))).ToList();
            var anyRemoved = false;
            foreach (var unicastDevice in unicastDevicesToBeRemoved)
            {
                // Each removed device clears its own table. Only on Success is it taken out of the
                // collection, with one event per success, or a single event after the loop when
                // none succeeds. The result lists the remaining members,
                // then the removed ones.
                var removeFromUnicastGroupResult = unicastDevice.RemoveFromUnicastGroup();
                if (removeFromUnicastGroupResult == SetUnicastAddressesResult.Success)
                {
                    _devices.Remove(unicastDevice);
                    anyRemoved = true;
                    OnUnicastGroupChanged();
                }

                result.Add(new Tuple<IUnicastDevice, SetUnicastAddressesResult>(unicastDevice,
                    removeFromUnicastGroupResult));
            }

            if (!anyRemoved)
            {
                OnUnicastGroupChanged();
            }

            return result;
        }

        public IEnumerable<Tuple<IUnicastDevice, SetUnicastAddressesResult>> RemoveDevice(IPAddress ipAddress)
        {
            var unicastDeviceToBeRemoved =
                Devices.FirstOrDefault(d => d.IPAddress != null && d.IPAddress.Equals(ipAddress));
            var result = new List<Tuple<IUnicastDevice, SetUnicastAddressesResult>>();
            // When no member has the address, it is still stripped from every member's table as a
            // stray entry, and the event is raised once.
            if (unicastDeviceToBeRemoved != null)
            {
                result.AddRange(RemoveDevices(unicastDeviceToBeRemoved));
            }
            else
            {
                result.AddRange(Devices.Select(
                    unicastDevice =>
                        new Tuple<IUnicastDevice, SetUnicastAddressesResult>(unicastDevice,
                            unicastDevice.RemoveAddressesFromUnicastTable(new[] { ipAddress })))
                    .ToList());
                OnUnicastGroupChanged();
            }

            return result;
        }


        public IEnumerable<MessageWithLevel> CheckUnicastGroup()
        {
            // Missing-entry warnings come before redundant-entry warnings. Both are evaluated
            // lazily.
            return CheckMissingIpEntriesInUnicastGroup().Concat(CheckRedundantIpEntriesInUnicastGroup());
        }

        public IEnumerable<MessageWithLevel> CheckRedundantIpEntriesInUnicastGroup()
        {
            return _devices.SelectMany(CheckIfDeviceHasRedundantIpAddressInUnicastTable);
        }

        public IEnumerable<MessageWithLevel> CheckMissingIpEntriesInUnicastGroup()
        {
            return _devices.SelectMany(CheckIfDeviceHasMissingIpAddressInUnicastTable);
        }

        public IEnumerable<MessageWithLevel> CheckIfDeviceHasMissingIpAddressInUnicastTable(
            IUnicastDevice unicastDevice)
        {
            return GenericCheckTypeMethod(unicastDevice, CheckType.MissingIpEntriesInUnicastTable);
        }

        public IEnumerable<MessageWithLevel> CheckIfDeviceHasRedundantIpAddressInUnicastTable(
            IUnicastDevice unicastDevice)
        {
            return GenericCheckTypeMethod(unicastDevice, CheckType.RedundantIpEntriesInUnicastTable);
        }

        /// <summary>
        /// Returns table addresses that are not any member's own address; Except also removes
        /// duplicates. IPAddress.Parse throws if a port-stripped entry is not a valid address.
        /// </summary>
        public IEnumerable<IPAddress> GetRedundantIPAddressesInUnicastGroup()
        {
            var deviceIpAddresses = _devices.Select(u => u.IPAddress);
            return _devices
                .SelectMany(d => d.UnicastAddresses)
                .Select(ipWithPort => IPAddress.Parse(ipWithPort.RemovePortFromIpString())).Except(deviceIpAddresses);
        }

        protected void OnUnicastGroupChanged()
        {
            UnicastGroupUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// With the flag true, the expected table is every other member's own address. Otherwise it
        /// is the union of this device's entries and all members' entries, minus its own address,
        /// deduplicated and sorted. Example: A has table [B, X] and B has [A]. For B, non-strict
        /// mode gives [A, X] and strict mode gives [A].
        /// </summary>
        private string[] GenerateCorrectUnicastAddressesTable(IUnicastDevice unicastDevice,
            bool onlyUnicastDevicesIpAddresses)
        {
            if (onlyUnicastDevicesIpAddresses)
            {
                return _devices.Select(ud => ud.IPAddress).Except(new[] { unicastDevice.IPAddress }).Select(ip => ip.ToString()).ToArray();
            }

            var ipAddressesFromAllUnicastDevices =
                _devices
                    .SelectMany(ud => ud.UnicastAddresses)
                    .Select(s => s.RemovePortFromIpString())
                    .Distinct().ToArray();
            return unicastDevice.UnicastAddresses.Select(s => s.RemovePortFromIpString())
                .Concat(ipAddressesFromAllUnicastDevices)
                .Except(new[] { unicastDevice.IPAddress.ToString() }).Distinct().OrderBy(s => s).ToArray();
        }

        private IEnumerable<MessageWithLevel> GenericCheckTypeMethod(IUnicastDevice unicastDevice,
            CheckType checkType)
        {
            // Always compares against the other members' own addresses, whatever the correction
            // mode. Missing means another member's address absent from the table; redundant means
            // a table entry that is not another member's address, which includes the device's own
            // address.
            var allOtherDevicesIpAddresses =
                _devices.Select(ud => ud.IPAddress).Where(ip => !ip.Equals(unicastDevice.IPAddress))
                    .Select(ip => ip.ToString());
            var allOtherDevicesIpAddressWithoutPort =
                checkType == CheckType.MissingIpEntriesInUnicastTable ?
                    allOtherDevicesIpAddresses.Except(
                    unicastDevice.UnicastAddresses.Select(ip => ip.RemovePortFromIpString())).ToArray() :
                    unicastDevice.UnicastAddresses.Select(ip => ip.RemovePortFromIpString()).Except(
                    allOtherDevicesIpAddresses.Select(ip => ip)).ToArray();
            var message = checkType == CheckType.MissingIpEntriesInUnicastTable ?
                    "Device {0} has some mssing IP entries in unicast table ({1})." : "Device {0} has some redundant IP entries in unicast table ({1}).";
            // Gives at most one warning per device and check type, listing every offending
            // address.
            if (allOtherDevicesIpAddressWithoutPort.Any())
            {
                yield return new MessageWithLevel
                {
                    Message =
                        string.Format(message, unicastDevice.IPAddress, string.Join(",  ", allOtherDevicesIpAddressWithoutPort)),
                    MessageLevel = MessageLevel.Warning
                };
            }
        }

        #region Equality members

        /// <summary>
        /// Groups are equal by Name alone, whatever their members. GetHashCode also uses only Name,
        /// so the two stay consistent, and a null Name hashes to 0.
        /// </summary>
        protected bool Equals(UnicastGroup other)
        {
            return string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a derived class never equals a
            // base UnicastGroup with the same name.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((UnicastGroup)obj);
        }

        public override int GetHashCode()
        {
            return Name?.GetHashCode() ?? 0;
        }

        #endregion

        private enum CheckType
        {
            RedundantIpEntriesInUnicastTable,

            MissingIpEntriesInUnicastTable
        };
    }

    /// <summary>
    /// Pairs a group with one device; both properties are set only by the constructor.
    /// </summary>
    public class UnicastGroupEventArgs : EventArgs
    {
        public UnicastGroup UnicastGroup { get; private set; }
        public IUnicastDevice UnicastDevice { get; private set; }

        public UnicastGroupEventArgs(UnicastGroup unicastGroup, IUnicastDevice unicastDevice)
        {
            UnicastGroup = unicastGroup;
            UnicastDevice = unicastDevice;
        }
    }
}
