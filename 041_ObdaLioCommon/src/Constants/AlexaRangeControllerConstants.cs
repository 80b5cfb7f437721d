/*
 * Range controller names: rangeValue is the property, and the capitalized entries are directives.
 */
namespace ObdaLio.Common.Constants
{
    public class AlexaRangeControllerConstants
    {
        public const string RangeValue = "rangeValue";

        public const string SetRangeValue = "SetRangeValue";
        public const string AdjustRangeValue = "AdjustRangeValue";
    }
}
