/*
 * Switch layout codes that SwitchMode turns into text; Unknown shows as empty text.
 */
namespace JaldeMex.Omega.Zigbee.Devices.Models
{
    public enum FourButtonSwitchModes
    {
        Unknown = 0,
        OneRocker = 1,
        TwoRockers = 2,
        FourButtons = 3
    }
}
