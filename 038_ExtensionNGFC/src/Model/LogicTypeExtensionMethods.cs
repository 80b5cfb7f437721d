/*
 * Turns LogicType values into display text: a rendered name and a gate symbol.
 */
using Extension.NGFC.Localization;
using System;

namespace Extension.NGFC.Model
{
    public static class LogicTypeExtensionMethods
    {
        public static string Render(this LogicType logicType)
        {
            if (logicType == LogicType.Threshold)
            {
                return LocalizableStrings.Messages["NgfcThreshold"].ToString();
            }
            if (logicType == LogicType.Bit1Inverter)
            {
                return "1 BIT INVERTER";
            }
            // The fallback upper-cases the enum name using the current culture, so And becomes
            // "AND".
            return logicType.ToString().ToUpper();
        }

        public static string GetSymbol(this LogicType logicType)
        {
            if (logicType == LogicType.And)
            {
                return "&";
            }
            if (logicType == LogicType.Or)
            {
                return "≥1";
            }
            if (logicType == LogicType.Xor)
            {
                return "=1";
            }
            if (logicType == LogicType.Bit1Inverter)
            {
                return "1";
            }
            // Values without a symbol, such as Threshold, show their enum name unchanged.
            return logicType.ToString();
        }
    }
}
