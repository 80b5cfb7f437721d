/*
 * Gives the step after a given one by picking the IpxsNativeFirmwareUpdateNextStepAttribute whose
 * DeviceType matches and returning its NextEvent.
 */
using lanleLor.Utils;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public static class FirmwareUpdateStepExtensions
    {
        public static FirmwareUpdateStep NextState(this FirmwareUpdateStep firmwareUpdateStep, DeviceType deviceType)
        {
            return firmwareUpdateStep
                .ExtractAttributeFromEnumValue<IpxsNativeFirmwareUpdateNextStepAttribute>(at => at.DeviceType == deviceType).NextEvent;
        }
    }
}
