/*
 * Maps AssignedSafetyType values to localized display names and to central safety numbers. Both
 * methods test the values in order and end in a catch-all return, so unlisted values land on that
 * final result instead of failing.
 */
using Extension.NGFC.Localization;

namespace Extension.NGFC.Model
{
    public static class AssignedSafetyTypeExtension
    {
        /// <summary>
        /// Numbered kinds share one localized pattern with the number filled in. For example,
        /// CentralSafety3 formats NgfcCentralSafety with 3, which appears only if the pattern holds
        /// a {0} placeholder.
        /// </summary>
        public static string ConvertAssignedSafetyTypeToName(this AssignedSafetyType assignedSafetyType)
        {
            if (assignedSafetyType == AssignedSafetyType.None)
            {
                return LocalizableStrings.Messages["NgfcUnused"].ToString();
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety1)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 1);
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety2)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 2);
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety3)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 3);
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety4)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 4);
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety5)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 5);
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety6)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 6);
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety7)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 7);
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety8)
            {
                return string.Format(LocalizableStrings.Messages["NgfcCentralSafety"].ToString(), 8);
            }
            // Output safety uses its own pattern, numbered 1 or 2.
            if (assignedSafetyType == AssignedSafetyType.OutputSafety1)
            {
                return string.Format(LocalizableStrings.Messages["NgfcOutputSafety"].ToString(), 1);
            }
            if (assignedSafetyType == AssignedSafetyType.OutputSafety2)
            {
                return string.Format(LocalizableStrings.Messages["NgfcOutputSafety"].ToString(), 2);
            }
            // Any value not matched above gets the forced operation text, not just the forced
            // operation kind.
            return LocalizableStrings.Messages["NgfcOutputForcedOperation2Bit"].ToString();
        }

        /// <summary>
        /// Returns 1 to 7 for CentralSafety1 to CentralSafety7.
        /// </summary>
        public static int GetCentralSafetyIndex(this AssignedSafetyType assignedSafetyType)
        {
            if (assignedSafetyType == AssignedSafetyType.CentralSafety1)
            {
                return 1;
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety2)
            {
                return 2;
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety3)
            {
                return 3;
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety4)
            {
                return 4;
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety5)
            {
                return 5;
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety6)
            {
                return 6;
            }
            if (assignedSafetyType == AssignedSafetyType.CentralSafety7)
            {
                return 7;
            }
            // Catch-all: CentralSafety8 returns 8, but so do None and both output safety values. A
            // result of 8 alone therefore does not prove CentralSafety8.
            return 8;
        }
    }
}
