/*
 * Formats shutter height and slat positions as percent text and rates end positions for status
 * display. The Scaled methods treat 255 as full, and the others treat 1020 as full. Slat values
 * are shown only in BumpyCeiling mode; every other mode gets "-".
 */
using Extension.NGFC.Localization;
using lanleLor.Base;
namespace Extension.NGFC.Model.Shutter
{
    public static class DataRenderers
    {
        public static string RenderSlatPositionScaled(
          OperatingMode operatingMode,
          ushort position)
        {
            if (operatingMode != OperatingMode.BumpyCeiling)
                return "-";
            // For example, 128 gives 12800 / 255 ≈ 50.2, shown as "50 %". The format rounds to a
            // whole number.
            return string.Format("{0:0} %", 100 * position / (double)byte.MaxValue);
        }

        public static string RenderHeightPositionScaled(ushort position)
        {
            return string.Format("{0:0} %", 100 * position / (double)byte.MaxValue);
        }

        public static string RenderSlatPredefinedPositionScaled(
          OperatingMode operatingMode,
          ushort position)
        {
            // 253 renders as the unchanged text, but only in BumpyCeiling mode. In other modes the
            // "-" check that follows still applies.
            if (operatingMode == OperatingMode.BumpyCeiling && position == 253)
                return LocalizableStrings.Messages["NgfcUnchanged"].ToString();
            if (operatingMode != OperatingMode.BumpyCeiling)
                return "-";
            return string.Format("{0:0} %", 100 * position / (double)byte.MaxValue);
        }

        public static string RenderHeightPredefinedPositionScaled(this byte position)
        {
            // The cast selects the ushort overload. Without it, overload resolution picks this
            // byte overload and the method calls itself.
            return RenderHeightPredefinedPositionScaled((ushort)position);
        }

        public static string RenderHeightPredefinedPositionScaled(ushort position)
        {
            if (position == 253)
                return LocalizableStrings.Messages["NgfcUnchanged"].ToString();
            return string.Format("{0:0} %", 100 * position / (double)byte.MaxValue);
        }

        public static string RenderSlatPosition(OperatingMode operatingMode, ushort position)
        {
            if (operatingMode != OperatingMode.BumpyCeiling)
                return "-";
            // For example, 510 gives 51000 / 1020 = 50, shown as "50 %".
            return string.Format("{0:0} %", 100 * position / 1020.0);
        }

        public static string RenderHeightPosition(ushort position)
        {
            return string.Format("{0:0} %", 100 * position / 1020.0);
        }

        public static Status ConvertToUpperPositionStatus(ushort position)
        {
            // Warns when the position is within 2 steps of the 0 end: 0 and 1 give Warning, 2 and
            // above give Ok.
            return position >= 2 ? Status.Ok : Status.Warning;
        }

        public static Status ConvertToLowerPositionStatus(ushort position)
        {
            // Warns near the 1020 end: 1019 and above give Warning.
            return position <= 1018 ? Status.Ok : Status.Warning;
        }
    }
}
