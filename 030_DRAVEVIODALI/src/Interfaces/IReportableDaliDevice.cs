/*
 * A DALI device's view for reporting: its outputs, name, address and per-output counts, plus
 * queries by channel and device index for group membership, device types, names, enabled slaves
 * and failures.
 */
using DRAVEVIO.DALI.Model;
using System.Collections.Generic;

namespace DRAVEVIO.DALI.Interfaces
{
    public interface IReportableDaliDevice
    {
        IEnumerable<DaliOutput> Outputs { get; }

        string DeviceName { get; set; }

        string IndividualAddress { get; }

        byte NumberOfDaliOutputs { get; }

        byte NumberOfBallastsPerOutput { get; }

        byte NumberOfGroupsPerOutput { get; }

        void ScheduleAllDataReadOperationsNeededForReportGeneration();

        IEnumerable<EmergencyTestReportDataItem> GetEmergencyTestsData();

        /// <summary>
        /// Returns whether the device belongs to a group and passes that group out through
        /// daliGroup.
        /// </summary>
        bool CheckIfDeviceIsAssignedToSomeGroup(byte channel, byte deviceId, out DaliGroup daliGroup);

        bool CheckIfDeviceIsEmergencyDeviceDiscoveredInRuntime(byte output, byte deviceIndex);

        string GetDeviceTypes(byte channel, byte index);

        string GetName(byte output, byte index, GroupOrDevice groupOrDevice, bool waitForOperationToEnd = false, bool scheduleNameReadIfNotReadYet = false);

        IEnumerable<int> GetEnabledSlaves(byte channel);

        IEnumerable<int> GetSlaveFailures(byte channel);
    }
}
