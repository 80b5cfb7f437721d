/*
 * Decodes alarm activation flags from a security settings response by reading one check byte per
 * alarm at fixed offsets, eight in all, so rawData needs at least 39 bytes.
 */
using System;

namespace Pellabex.Communication.Responses
{
    public class ReadSecuritySettingsResponse : ResponseBase
    {
        public bool SecurityAlarm1Activated { get; }
        public bool SecurityAlarm2Activated { get; }
        public bool SecurityAlarm3Activated { get; }

        public bool WindAlarm1Activated { get; }
        public bool WindAlarm2Activated { get; }
        public bool WindAlarm3Activated { get; }

        public bool RainAlarmActivated { get; }

        public bool FrostAlarmActivated { get; }

        public ReadSecuritySettingsResponse(byte[] rawData) 
            : base(rawData)
        {
            // Offsets are into the whole raw response, counting the four header bytes; the gaps
            // between them hold bytes this class does not read.
            const int securityAlarmCheckByte1Index = 7;
            const int securityAlarmCheckByte2Index = 12;
            const int securityAlarmCheckByte3Index = 17;

            // The wind check bytes sit two apart, unlike the five-byte spacing of the security
            // ones.
            const int windAlarmCheckByte1Index = 24;
            const int windAlarmCheckByte2Index = 26;
            const int windAlarmCheckByte3Index = 28;

            const int rainAlarmCheckByteIndex = 33;

            const int frostAlarmCheckByte = 38;

            // Each flag is true when its check byte is nonzero; for example 0x00 at index 7 gives
            // false and 0x02 gives true.
            SecurityAlarm1Activated = Convert.ToBoolean(rawData[securityAlarmCheckByte1Index]);
            SecurityAlarm2Activated = Convert.ToBoolean(rawData[securityAlarmCheckByte2Index]);
            SecurityAlarm3Activated = Convert.ToBoolean(rawData[securityAlarmCheckByte3Index]);

            WindAlarm1Activated = Convert.ToBoolean(rawData[windAlarmCheckByte1Index]);
            WindAlarm2Activated = Convert.ToBoolean(rawData[windAlarmCheckByte2Index]);
            WindAlarm3Activated = Convert.ToBoolean(rawData[windAlarmCheckByte3Index]);

            RainAlarmActivated = Convert.ToBoolean(rawData[rainAlarmCheckByteIndex]);

            FrostAlarmActivated = Convert.ToBoolean(rawData[frostAlarmCheckByte]);
        }
    }
}
