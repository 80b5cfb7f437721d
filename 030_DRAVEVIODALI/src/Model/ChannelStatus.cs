/*
 * Decodes a channel status reply into flags. Byte 2 carries eight flags, from bit 0 (auto group
 * 16) to bit 7 (burn-in), and byte 3, when present, carries four more in bits 0 to 3. Bytes 0 and
 * 1 are not read.
 */
namespace DRAVEVIO.DALI.Model
{
    public class ChannelStatus
    {
        public byte ChannelNumber { get; }

        public bool AutoGroup16Enabled { get; }

        public bool AutoAddressingEnabled { get; }

        public bool TestButtonManualOperationLocked { get; }

        public bool TestModeManualOperationActive { get; }

        public bool AuxVoltageFail { get; }

        public bool DaliVoltageFail { get; }

        public bool MoreThan64EvgsDetected { get; }

        public bool BurnInStatus { get; }

        public bool StandbyShutdownActive { get; }

        public bool BallastWithoutShortAddressDetected { get; }

        public bool DeviceTypeConflictsDetected { get; }

        public bool FaultsToAcknowledgePresent { get; }

        public bool ResponseIsCorrect { get; }

        public ChannelStatus(byte channelNumber, byte[] rawValue)
        {
            // A null reply or one shorter than three bytes leaves every property at its default.
            // ResponseIsCorrect then stays false and ChannelNumber reads 0, so callers must check
            // ResponseIsCorrect before trusting any flag.
            if (rawValue == null || rawValue.Length < 3)
            {
                return;
            }

            ResponseIsCorrect = true;
            ChannelNumber = channelNumber;
            AutoGroup16Enabled = (rawValue[2] & 0x01) == 0x01;
            AutoAddressingEnabled = ((rawValue[2] & 0x02) >> 1) == 0x01;
            TestButtonManualOperationLocked = ((rawValue[2] & 0x04) >> 2) == 0x01;
            TestModeManualOperationActive = ((rawValue[2] & 0x08) >> 3) == 0x01;
            AuxVoltageFail = ((rawValue[2] & 0x10) >> 4) == 0x01;
            DaliVoltageFail = ((rawValue[2] & 0x20) >> 5) == 0x01;
            MoreThan64EvgsDetected = ((rawValue[2] & 0x40) >> 6) == 0x01;
            BurnInStatus = ((rawValue[2] & 0x80) >> 7) == 0x01;
            // A three-byte reply is accepted but leaves the four byte-3 flags false. For example,
            // a byte 3 of 0x0A sets BallastWithoutShortAddressDetected and
            // FaultsToAcknowledgePresent only.
            if (rawValue.Length >= 4)
            {
                StandbyShutdownActive = (rawValue[3] & 0x01) == 0x01;
                BallastWithoutShortAddressDetected = (rawValue[3] & 0x02) == 0x02;
                DeviceTypeConflictsDetected = (rawValue[3] & 0x04) == 0x04;
                FaultsToAcknowledgePresent = (rawValue[3] & 0x08) == 0x08;
            }
        }
    }
}
