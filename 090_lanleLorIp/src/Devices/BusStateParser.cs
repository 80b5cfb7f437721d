/*
 * Maps a BusState line to the enum: "Ok" in any letter case gives Ok, only an exact "NG" gives
 * Nok, and anything else returns default(BusState).
 */
using System;

namespace lanleLor.Ip.Devices
{
    public class BusStateParser
    {
        public BusState ParseFromLine(string line)
        {
            var busStateValue = line.Replace("BusState=", string.Empty).Trim(); 

            if (string.Equals(busStateValue, "Ok", StringComparison.OrdinalIgnoreCase))
                return BusState.Ok;

            if (busStateValue == "NG")
                return BusState.Nok;

            return default(BusState);
        }

        public BusState ParseFromRawData(string rawData)
        {
            // Takes line index 11 after splitting on CRLF or LF; raw data with fewer than twelve
            // lines throws.
            var busStateLine = rawData.Split(new[] {Environment.NewLine, "\n"}, StringSplitOptions.None)[11];

            return ParseFromLine(busStateLine);
        }
    }
}
