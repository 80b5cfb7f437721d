/*
 * Decodes one emergency capability byte for an item on a channel. Bits 0 to 3 map to integral
 * gear, maintained gear, switched maintained gear and auto test, and higher bits are ignored.
 */
namespace DRAVEVIO.DALI.Model
{
    public class EmergencyCapabilities
    {
        public const int NumberOfResultsPerResponse = 4;

        public byte Channel { get; }

        public byte ItemIndex { get; }

        public bool IntegralEmergencyControlGear { get; }

        public bool MaintainedControlGear { get; }

        public bool SwitchedMaintainedControlGear { get; }

        public bool AutoTest { get; }

        public EmergencyCapabilities(byte channel, byte itemIndex, byte data)
        {
            Channel = channel;
            ItemIndex = itemIndex;
            // For example, 0x09 sets IntegralEmergencyControlGear and AutoTest only.
            IntegralEmergencyControlGear = (data & 0x01) == 0x01;
            MaintainedControlGear = ((data >> 0x01) & 0x01) == 0x01;
            SwitchedMaintainedControlGear = ((data >> 0x02) & 0x01) == 0x01;
            AutoTest = ((data >> 0x03) & 0x01) == 0x01;
        }
    }
}
