/*
 * A datapoint type: main and sub number, written "9.001" (also read as "DPST-9-1" or "DPT-9").
 */
using System;
using System.Globalization;

namespace Lorvinor.Recorder.Core.Dissector
{
    public readonly struct DatapointTypeId : IEquatable<DatapointTypeId>
    {
        public DatapointTypeId(int main, int sub)
        {
            Main = main;
            Sub = sub;
        }

        public int Main { get; }

        /// <summary>0 when only the main type is known.</summary>
        public int Sub { get; }

        public static bool TryParse(string text, out DatapointTypeId id)
        {
            id = default;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            string[] parts;
            text = text.Trim();
            if (text.StartsWith("DPST-", StringComparison.OrdinalIgnoreCase) || text.StartsWith("DPT-", StringComparison.OrdinalIgnoreCase))
                parts = text.Substring(text.IndexOf('-') + 1).Split('-');
            else
                parts = text.Split('.');
            if (parts.Length < 1 || parts.Length > 2 || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out int main))
                return false;
            int sub = 0;
            if (parts.Length == 2 && !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out sub))
                return false;
            id = new DatapointTypeId(main, sub);
            return true;
        }

        public bool Equals(DatapointTypeId other) => Main == other.Main && Sub == other.Sub;

        public override bool Equals(object obj) => obj is DatapointTypeId other && Equals(other);

        public override int GetHashCode() => (Main << 16) ^ Sub;

        public override string ToString() => Sub == 0 ? Main.ToString(CultureInfo.InvariantCulture) : $"{Main}.{Sub:000}";
    }
}
