/*
 * Converts between CompletionStatus values and their ESF schema strings, in both directions. Null
 * maps to Undefined on read and to "undefined" on write. Reading lowercases its input first, so
 * matching ignores case. It also accepts the older spaced forms and falls back to Enum.Parse for
 * any other text. Writing always emits the camelCase schema spellings. A legacy value such as
 * "Finished Design" therefore reads as FinishedDesign and is written back as "finishedDesign".
 */
using System.ComponentModel;
using System.Globalization;

using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Common.Types
{
    /// <summary>
    /// Implements <see cref="TypeConverter"/> for <see cref="CompletionStatus"/>.
    /// </summary>
    internal class CompletionStatusTypeConverter : TypeConverter
    {
        #region TypeConverter Members

        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return false;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts the value into CompletionStatus.
        /// </summary>
        /// <param name="value">Any valid value as defined in ESF schema.</param>
        /// <returns>CompletionStatus</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null input is accepted rather than rejected, so a missing attribute reads as
            // Undefined.
            if (object.ReferenceEquals(value, null))
            {
                return CompletionStatus.Undefined;
            }
            // Because the input is lowercased first, every case label must be lowercase. For
            // example, "FinishedDesign" becomes "finisheddesign" and matches the label below. A
            // non-string value makes the cast throw InvalidCastException.
            switch (((string)value).ToLower())
            {
                case ("undefined"):
                    return CompletionStatus.Undefined;
                case ("editing"):
                    return CompletionStatus.Editing;
                case ("finisheddesign"):
                    return CompletionStatus.FinishedDesign;
                case ("finishedcommissioning"):
                    return CompletionStatus.FinishedCommissioning;
                case ("finished design"): // support for legacy values
                    return CompletionStatus.FinishedDesign;
                case ("finished commissioning"): // support for legacy values
                    return CompletionStatus.FinishedCommissioning;
                case ("tested"):
                    return CompletionStatus.Tested;
                case ("accepted"):
                    return CompletionStatus.Accepted;
                default:
                    // Reached only by text that matches no label. Enum.Parse with ignoreCase set
                    // also accepts numeric text.
                    try
                    {
                        return System.Enum.Parse(typeof(CompletionStatus), (string)value, true);
                    }
                    catch (System.Exception)
                    {
                        // Any parse failure surfaces as NotSupportedException, and the original
                        // exception is not attached to it.
                        throw new System.NotSupportedException(string.Format("The value '{0}' is not valid", value));
                    }
            }
        }

        /// <summary>
        /// Converts the given CompletionStatus value into value defined in ESF schema.
        /// </summary>
        /// <param name="value">CompletionStaus</param>
        /// <param name="destinationType">typeof(string)</param>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            if (object.ReferenceEquals(value, null))
            {
                // Mirrors ConvertFrom, where null reads as Undefined.
                return "undefined";
            }
            switch ((CompletionStatus)value)
            {
                case CompletionStatus.Accepted:
                    return "accepted";
                case CompletionStatus.Editing:
                    return "editing";
                case CompletionStatus.FinishedCommissioning:
                    // The written form is camelCase even though the match on read is lowercase, so
                    // round-tripping changes only the letter case.
                    return "finishedCommissioning";
                case CompletionStatus.FinishedDesign:
                    return "finishedDesign";
                case CompletionStatus.Tested:
                    return "tested";
                case CompletionStatus.Undefined:
                    return "undefined";
                default:
                    // Reached by numeric values that have no named member, for example
                    // (CompletionStatus)99.
                    throw new System.NotSupportedException(string.Format("Cannot convert {0} to CompletionStatus", value.ToString()));
            }
        }

        #endregion

    }
}
