using System;
using System.Linq;

namespace DRAVEVIO.DALI.Communication
{
    public enum Command : byte
    {

        /* Custom commands: *****************************/
        WorkInProgressLong = 125,

        WorkInProgress = 126,

        /* Standard DALI commands: 
         * https://www.dali-ag.org/en/dali-protocol/dali-standards/ <-> Part 132, Appendix D
         * https://www.dali-ag.org/en/dali-protocol/dali-standards/ <-> Part 251, Annex C.*/

        //--------------------------------------------------------------------------------
        //                        SINGLE COMMANDS (no need to make another request)
        //--------------------------------------------------------------------------------

        /* No Response (not used): */
        AddGroup = 10,

        /* No Response (not used): */
        RemoveGroup = 11,

        //--------------------------------------------------------------------------------
        //                        REQUEST COMMANDS
        //--------------------------------------------------------------------------------

        /* Response used addresses: */
        RequestUsedAddresses = 2,

        /* Response used lamp failures: */
        RequestLampFailures = 3,

        /* Response used device failures: */
        RequestSlaveFailures = 4,

        /* Response used compare: */
        RequestSlaveCompare = 5,

        //--------------------------------------------------------------------------------
        //                        SWITCH ADDRESS (no need to make another request)
        //
        //  Arguments:    1. Old address
        //                         The id of the device whose address should be changed
        //                      2. Specific function (mode): see switch address specific
        //                          functions.
        //                          - 0             :   switch single by adress
        //                                              argument 2 equals new short address
        //
        //                          - 1             :   add device to group by group address
        //                                              argument 2 equals group address
        //
        //                          - 2             :   remove device from group by group address
        //                                              argument 2 equals group address
        //
        //                          - 3             :   reset single device by address
        //                                              argument 2 not used
        //
        //  Response: SwitchAddressResponse
        //--------------------------------------------------------------------------------
        SwitchAddress = 1,

        /* Execute command with no response */
        ExecuteSingleCommand = 7,

        /* Execute command with response */
        ExecuteCommand = 8,

        /* Execute command with repetition within 100 ms with no response */
        DoubleCommand = 9,

        SelectCommand = 12,

        SetDimmingMode = 13,

        /* Response readed Byte */
        ReadMemory = 14,

        /* Switch Ballast ON: */
        SwitchBallastOnOff = 15,

        /* Used to replace address in GetUsedAddresses */
        UsedAddresses = 130,

        /* Used to replace address in GetLampFailures */
        LampFailures = 131,

        /* Used to replace address in GetDeviceFailures */
        DeviceFailures = 132,

        /* Used to replace address in GetSlaveCompare */
        SlaveCompareResponse = 133,

        SlavesOnOff = 134,

        GroupMembership = 135,

        SlavesInGroup = 135,

        SlaveConflicts = 137,

        FramingErrors = 138,

        ItemLevel = 139,

        ItemConfig = 140,

        ItemStatus = 141,

        /* Request device type (TT Typ) */
        SlaveDeviceType = 236,

        /* MultipleDevice used to open multiple devices */
        EnabledSlaves = 237,

        ResetBallast = 240,

        /* Used on RedButton */
        StartNewAddressing = 241,

        SetConfigurationMode = 243,

        SetBallastSelectionMode = 244,

        FaultAcknowledge = 245,

        /* Request the name of a Group, Device or Central Device (WW Item name) */
        RequestItemName = 244,

        DeviceTimers = 245,

        ChannelStatus = 246,

        DeviceInfoStatus = 247,

        SetDeviceValueCommand = 0x85,

        SetChannelValue = 173,

        EnabledGroups = 149,

        SetGroupValueCommand = 0x99,

        SetGroupLevel = 0xBE,

        SetBallastOperatingHours = 155,

        FunctionControl = 180,

        StairControl = 181,

        /* Set the desired level for device or Group
           */
        SetItemLevel = 0xBE,

        ActivateBurnIn = 191,

        SetColorValue = 185,

        RequestColorEnabled = 0xE4,

        RequestColorCapable = 0xE5,

        RequestColorConfig = 0xE6,

        RequestColorStatus = 0xE7,

        SetCentralValue = 203,

        ReadAutomaticAddressing = 253,

        ReadDeviceConfiguration = 254,

        ReadEcu = 255,

        SearchSlaves = 0xDA,

        SolveConflicts = 219,

        EmergencyCapable = 220,

        EmergencyLevel = 221,

        EmergencyCapabilities = 222,

        EmergencyTestStatus = 223,

        EmergencyTestResult = 224,

        EmergencyConverterFailures = 225,

        EmergencyScheduleTimings = 226,

        ConvertersEnabled = 227,

        SetEmergencyLevel = 230,

        TriggerEmergencyTest = 232

    }
}
