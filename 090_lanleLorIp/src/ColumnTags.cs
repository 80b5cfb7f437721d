/*
 * Identifiers for the device list columns: type, name, addresses, firmware, activity, unicast, bus
 * and programming-mode state.
 */
namespace lanleLor.Ip
{
    public enum ColumnTags
    {
        DeviceTypeTag,
        DeviceNameTag,
        IndividualAddressTag,
        IPAddressTag,
        MACTag,
        FirmwareVersionTag,
        ActivityTag,
        UnicastStatus,
        UnicastGroupName,
        NetworkCardIpAddress,
        BusState,
        ProgrammingMode,
        FirmwareState
    }
}
