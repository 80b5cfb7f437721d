/*
 * Holds the parsed state of one DALI output: fixed-size arrays of slave configurations and groups,
 * plus status flags and the events for used addresses, slave failures and lamp failures. Both
 * arrays are created once in the constructor and indexed directly by device or group number, so
 * indices passed in must be below the counts given there or array access throws. Callers replace
 * configurations as they are read, and the All... checks report when every slot has been filled.
 * The conflict queries combine UsedAddresses with slave and group state, and
 * UpdateGroupConflictsInformation needs UsedAddresses set.
 */
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.DALI.Communication;
using DRAVEVIO.DALI.Configuration;

namespace DRAVEVIO.DALI.Model
{
    /// <summary>
    /// This class is used for interpreting data reads from device and storing parsed data.
    /// </summary>
    public class DaliOutput
    {
        public bool AutomaticAddressing { get; set; }

        public bool TestButtonLocked { get; set; }

        public bool ManualOperationActive { get; set; }

        public bool AuxVoltageFailure { get; set; }

        public bool DaliVoltageFailure { get; set; }

        public byte OutputIndex { get; }

        private readonly SlaveConfiguration[] _slavesConfigurations;

        private readonly DaliGroup[] _daliGroups;

        public bool AutomaticAddressingActive { get; set; }

        public bool GroupConflict { get; private set; }

        public CommunicationEvent UsedAddresses { get; set; }

        public CommunicationEvent SlaveFailures { get; set; }

        public CommunicationEvent LampFailures { get; set; }

        public IEnumerable<SlaveConfiguration> SlavesConfigurations => _slavesConfigurations;

        public IEnumerable<DaliGroup> DaliGroups => _daliGroups;

        public DaliOutput(byte outputIndex, byte numberOfSlaves, byte numberOfGroups)
        {
            OutputIndex = outputIndex;
            // Every index from 0 to count - 1 gets its own default entry, so the array lengths fix
            // the valid index range for all later calls.
            _slavesConfigurations = Enumerable.Range(0, numberOfSlaves)
                .Select(slaveIt => new SlaveConfiguration(outputIndex, (byte)slaveIt)).ToArray();
            _daliGroups = Enumerable.Range(0, numberOfGroups)
                .Select(groupIndex => new DaliGroup(outputIndex, (byte)groupIndex)).ToArray();
        }

        public bool AllSlavesHaveConfigurationSet()
        {
            return _slavesConfigurations.All(sc => sc.IsConfigurationInitialized);
        }

        public bool AllGroupsHaveConfigurationSet()
        {
            return _daliGroups.All(dg => dg.GroupConfiguration.IsConfigurationInitialized);
        }

        public bool AllGroupsHaveMembershipInitialized()
        {
            return _daliGroups.All(dg => dg.MembershipIsInitialized);
        }

        public bool UpdateGroupConflictsInformation(IEnumerable<int> addressesWithConflict)
        {
            // Stores and returns whether any used address appears in the conflict list. Each used
            // id is cast to byte before the lookup.
            var result = UsedAddresses.UsedDevicesIds.Any(i => addressesWithConflict.Contains((byte)i));
            return GroupConflict = result;
        }

        public IEnumerable<byte> GetDevicesWithConflicts()
        {
            // With no used-address data there is nothing to compare, so an empty sequence is
            // returned.
            if (UsedAddresses?.RawData == null)
            {
                return Enumerable.Empty<byte>();
            }

            var devicesWithConflicts = new List<byte>();

            foreach (var deviceId in UsedAddresses.UsedDevicesIds)
            {
                var emergencyDeviceDiscovered = _slavesConfigurations[deviceId].EmergencyDeviceDiscovered;
                var emergencyConfiguration = _slavesConfigurations[deviceId].EmergencyConfiguration;
                // A device both discovered and configured as emergency is consistent, and it also
                // skips the group check below.
                if (emergencyDeviceDiscovered && emergencyConfiguration == EmergencyConfiguration.ConfiguredToBeEmergencyDevice)
                {
                    continue;
                }

                // A mismatch between the runtime discovery and the configured emergency role
                // counts as a conflict.
                if ((emergencyDeviceDiscovered && emergencyConfiguration == EmergencyConfiguration.NotConfiguredToBeEmergencyDevice) || (!emergencyDeviceDiscovered && emergencyConfiguration == EmergencyConfiguration.ConfiguredToBeEmergencyDevice))
                {
                    devicesWithConflicts.Add((byte)deviceId);
                }

                // A mismatch between group membership and the slave's addressing mode is a second
                // kind of conflict. A device failing both checks is added twice.
                var assignedToGroup = _daliGroups.Any(dg => dg.Slaves.Contains((byte)deviceId));
                var slaveMode = _slavesConfigurations[deviceId].SlaveModeConfiguration;
                if ((assignedToGroup && slaveMode == SlaveMode.SlaveAddressing) || (!assignedToGroup && slaveMode == SlaveMode.GroupAddressing))
                {
                    devicesWithConflicts.Add((byte)deviceId);
                }
            }
            return devicesWithConflicts;
        }

        /// <summary>
        /// Resets the scheduled name-read flag on every slave and group. Null slave entries are
        /// skipped.
        /// </summary>
        public void ClearFlagsNameReadIsScheduled()
        {
            foreach (var item in SlavesConfigurations)
            {
                if (item == null)
                {
                    continue;
                }

                item.NameReadIsScheduled = false;
            }

            foreach (var item in DaliGroups)
            {
                item.GroupConfiguration.NameReadIsScheduled = false;
            }
        }

        public IEnumerable<DaliGroup> GetGroupsWithNotReadName()
        {
            // The filter is lazy, so it yields the groups whose Name is still null at the time of
            // enumeration.
            return _daliGroups.Where(g => g.GroupConfiguration.Name == null);
        }

        public void UpdateIsEmergencyDeviceFlag(byte deviceId, bool isEmergencyDevice)
        {
            _slavesConfigurations[deviceId].EmergencyDeviceDiscovered = isEmergencyDevice;
        }

        /// <summary>
        /// Returns the first group that lists the device, so a device in several groups reports
        /// only the lowest-index one.
        /// </summary>
        public bool CheckIfDeviceIsAssignedToSomeGroup(byte deviceId, out DaliGroup daliGroup)
        {
            daliGroup = _daliGroups.FirstOrDefault(dg => dg.Slaves.Contains(deviceId));
            return daliGroup != null;
        }

        public bool CheckIfDeviceIsEmergencyDeviceDetectedInRuntime(byte deviceId)
        {
            var sc = _slavesConfigurations[deviceId];
            return sc != null && sc.EmergencyDeviceDiscovered;
        }

        public IEnumerable<SlaveConfiguration> GetEmergencyDevicesDiscoveredInRuntime()
        {
            return _slavesConfigurations.Where(ic => ic.EmergencyDeviceDiscovered);
        }

        public string GetName(byte itemIndex, GroupOrDevice groupOrDevice)
        {
            if (groupOrDevice == GroupOrDevice.Device)
            {
                return _slavesConfigurations[itemIndex].Name;
            }

            // Groups are found by position, which equals GroupIndex because the array was built in
            // index order.
            return DaliGroups.ElementAt(itemIndex).GroupConfiguration.Name;
        }

        public void NotifyDeviceThatItIsConfiguredInEtsToBeEmergencyDevice(byte device)
        {
            _slavesConfigurations[device].EmergencyConfiguration = EmergencyConfiguration.ConfiguredToBeEmergencyDevice;
        }

        /// <summary>
        /// True selects individual slave addressing and false selects group addressing.
        /// GetDevicesWithConflicts compares this setting with actual group membership.
        /// </summary>
        public void SetSlaveEnabledFlag(byte device, bool flag)
        {
            _slavesConfigurations[device].SlaveModeConfiguration = flag ? SlaveMode.SlaveAddressing : SlaveMode.GroupAddressing;
        }

        public void UpdateSlaveConfiguration(SlaveConfiguration itemConfiguration)
        {
            // A configuration whose Index is past the array is ignored. An accepted one is marked
            // initialized and replaces its slot by reference.
            if (itemConfiguration.Index >= _slavesConfigurations.Length)
            {
                return;
            }

            itemConfiguration.IsConfigurationInitialized = true;
            _slavesConfigurations[itemConfiguration.Index] = itemConfiguration;
        }

        public void UpdateGroupConfiguration(GroupConfiguration itemConfiguration)
        {
            // Out-of-range group indices are ignored in the same way. Otherwise the group marks
            // the configuration initialized and adopts it.
            if (itemConfiguration.Index >= _daliGroups.Length)
            {
                return;
            }

            _daliGroups.ElementAt(itemConfiguration.Index).UpdateGroupConfiguration(itemConfiguration);
        }

        public bool GroupExists(byte groupIndex)
        {
            // A group exists only while it has members, whatever its configuration says.
            return _daliGroups[groupIndex].IsActive;
        }

        public void AddToGroup(byte groupIndex, byte slaveIndex)
        {
            _daliGroups[groupIndex].AddSlave(slaveIndex);
        }

        public void RemoveFromGroup(byte groupIndex, byte slaveIndex)
        {
            _daliGroups[groupIndex].RemoveSlave(slaveIndex);
        }

        /// <summary>
        /// Updates group membership with new slaves, and returns updated group.
        /// </summary>
        public DaliGroup UpdateGroupMembership(byte groupIndex, IEnumerable<int> slavesIndexes)
        {
            var group = _daliGroups[groupIndex];
            group.UpdateMembership(slavesIndexes);
            return group;
        }
    }
}
