/*
 * Reads the text after the last '=', or the whole input when there is none, trimmed and
 * lowercased. "0" or "off" gives Off, "1" or "on" gives On, and anything else gives NotAvailable.
 */
using System;
using System.Globalization;
using System.Linq;

namespace lanleLor.Ip.Devices
{
    public static class ProgrammingModeParser
    {
        public static ProgrammingMode Parse(string input)
        {
            var value = input.Split('=').Last().Trim().ToLower(CultureInfo.InvariantCulture);
            switch (value)
            {
                case "0":
                case "off":
                    return ProgrammingMode.Off;
                case "1":
                case "on":
                    return ProgrammingMode.On;
                default:
                    return ProgrammingMode.NotAvailable;
            }
        }
    }
}
