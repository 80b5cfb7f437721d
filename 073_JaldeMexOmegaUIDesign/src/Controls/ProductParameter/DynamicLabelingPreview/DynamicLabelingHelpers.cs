/*
 * Reads typed values from a list of bus parameters and maps display choices to drawing values for
 * the preview lines. The string and int lookups match a parameter's definition id exactly, while
 * the icon, colour, indication and channel-indication lookups take the first parameter in list
 * order whose id starts with the given key. Each lookup returns a fixed fallback when nothing
 * matches, and numeric values are parsed with int.Parse, which throws when the value text is not
 * an integer. Icon colours map to brushes created once per instance, and icon ids map to fixed
 * offset points.
 */
using JaldeMex.Omega.Common.Toolkit.Controls.SimpleCheckBoxList;
using Welsaria.Omega.Core.Model;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public class DynamicLabelingHelpers: IDynamicLabelingHelpers
    {
        /// <summary>
        /// Returns the parameter's raw value text, or null when no definition id equals the key; if
        /// ids repeat, the first match in list order wins.
        /// </summary>
        public string GetParamaterStringValue(List<BusParameter> generalParameters, string parameterId)
        {
            var parameter = generalParameters.FirstOrDefault(p => p.Definition.Id == parameterId);
            if (parameter != null)
                return parameter.Value;

            return null;
        }

        /// <summary>
        /// A missing parameter gives 0, which callers cast to enums as is; a present but
        /// non-numeric value makes int.Parse throw FormatException.
        /// </summary>
        public int GetParamaterIntValue(List<BusParameter> generalParameters, string parameterId)
        {
            var parameter = generalParameters.FirstOrDefault(p => p.Definition.Id == parameterId);
            if (parameter != null)
                return int.Parse(parameter.Value);

            return 0;
        }

        /// <summary>
        /// Returns the image bytes stored on the parameter definition, not the parameter's value;
        /// with no prefix match the result is null.
        /// </summary>
        public byte[] GetParamaterIconValue(List<BusParameter> generalParameters, string parameterId)
        {
            var parameter = generalParameters.FirstOrDefault(p => p.Definition.Id.StartsWith(parameterId));
            if (parameter != null)
                return parameter.Definition.Image;

            return default(byte[]);
        }

        /// <summary>
        /// The parsed number is cast without a range check, so an undefined number yields an
        /// unnamed IconColor that IconColorToBrush turns into white; a missing parameter gives
        /// White directly.
        /// </summary>
        public DynamicLabeling.IconColor GetParamaterIconColorValue(List<BusParameter> generalParameters, string parameterId)
        {
            var parameter = generalParameters.FirstOrDefault(p => p.Definition.Id.StartsWith(parameterId));
            if (parameter != null)
            {
                var enumValue = int.Parse(parameter.Value);
                return (DynamicLabeling.IconColor)enumValue;
            }

            return DynamicLabeling.IconColor.White;
        }

        /// <summary>
        /// Falls back to NotUsed when no id starts with the key; otherwise the number is cast as
        /// is, as in the colour lookup.
        /// </summary>
        public DynamicLabeling.IndicationType GetParamaterIndicationValue(List<BusParameter> generalParameters, string parameterId)
        {
            var parameter = generalParameters.FirstOrDefault(p => p.Definition.Id.StartsWith(parameterId));
            if (parameter != null)
            {
                var enumValue = int.Parse(parameter.Value);
                return (DynamicLabeling.IndicationType)enumValue;
            }

            return DynamicLabeling.IndicationType.NotUsed;
        }

        /// <summary>
        /// Returns null rather than an enum member when no parameter matches, so callers can tell a
        /// missing setting apart from any stored value.
        /// </summary>
        public DynamicLabeling.ChannelIndicationType? GetParamaterChannelIndicationValue(List<BusParameter> generalParameters, string parameterId)
        {
            var parameter = generalParameters.FirstOrDefault(p => p.Definition.Id.StartsWith(parameterId));
            if (parameter != null)
            {
                var enumValue = int.Parse(parameter.Value);
                return (DynamicLabeling.ChannelIndicationType)enumValue;
            }

            return null;
        }

        /// <summary>
        /// Each brush is created once per helper instance with full alpha, and the same object is
        /// returned to every caller, so all lines that use a colour share one brush.
        /// </summary>
        private System.Drawing.Brush WhiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 255, 255, 255));
        private System.Drawing.Brush GreenBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 0, 149, 48));
        private System.Drawing.Brush BlueBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 66, 180, 230));
        private System.Drawing.Brush RedBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 177, 0, 67));
        private System.Drawing.Brush OrangeBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 228, 127, 112));
        private System.Drawing.Brush YellowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 255, 223, 0));

        /// <summary>
        /// Maps each named colour to its brush; any other value, including an out-of-range cast,
        /// gets the white brush.
        /// </summary>
        public System.Drawing.Brush IconColorToBrush(DynamicLabeling.IconColor iconColor)
        {
            switch (iconColor)
            {
                case DynamicLabeling.IconColor.White:
                    return WhiteBrush;

                case DynamicLabeling.IconColor.Green:
                    return GreenBrush;

                case DynamicLabeling.IconColor.Blue:
                    return BlueBrush;

                case DynamicLabeling.IconColor.Red:
                    return RedBrush;

                case DynamicLabeling.IconColor.Orange:
                    return OrangeBrush;

                case DynamicLabeling.IconColor.Yellow:
                    return YellowBrush;

                default:
                    return WhiteBrush;
            }
        }

        /// <summary>
        /// Ids 1 to 54 each map to a fixed point, and any other id, including the 0 returned for a
        /// missing icon parameter, gives (0, 0). For example, id 2 gives (19, 4) and id 25 gives
        /// (16, 0).
        /// </summary>
        public System.Drawing.Point GetIconContentTransform(int iconId)
        {
            switch (iconId)
            {
                case 1: return new System.Drawing.Point(11, 0);
                case 2: return new System.Drawing.Point(19, 4);
                case 3: return new System.Drawing.Point(7, 0);
                case 4: return new System.Drawing.Point(7, 0);
                case 5: return new System.Drawing.Point(7, 1);
                case 6: return new System.Drawing.Point(7, 0);
                case 7: return new System.Drawing.Point(11, 0);
                case 8: return new System.Drawing.Point(7, 0);
                case 9: return new System.Drawing.Point(7, 0);
                case 10: return new System.Drawing.Point(7, 0);
                case 11: return new System.Drawing.Point(8, 0);
                case 12: return new System.Drawing.Point(8, 0);
                case 13: return new System.Drawing.Point(8, 0);
                case 14: return new System.Drawing.Point(7, 0);
                case 15: return new System.Drawing.Point(7, 0);
                case 16: return new System.Drawing.Point(7, 0);
                case 17: return new System.Drawing.Point(7, 0);
                case 18: return new System.Drawing.Point(7, 0);
                case 19: return new System.Drawing.Point(7, 0);
                case 20: return new System.Drawing.Point(7, 0);
                case 21: return new System.Drawing.Point(7, 0);
                case 22: return new System.Drawing.Point(7, 0);
                case 23: return new System.Drawing.Point(7, 1);
                case 24: return new System.Drawing.Point(7, 0);
                case 25: return new System.Drawing.Point(16, 0);
                case 26: return new System.Drawing.Point(7, 0);
                case 27: return new System.Drawing.Point(7, 0);
                case 28: return new System.Drawing.Point(7, 0);
                case 29: return new System.Drawing.Point(7, 0);
                case 30: return new System.Drawing.Point(7, 0);
                case 31: return new System.Drawing.Point(7, 0);
                case 32: return new System.Drawing.Point(8, 0);
                case 33: return new System.Drawing.Point(4, 0);
                case 34: return new System.Drawing.Point(7, 0);
                case 35: return new System.Drawing.Point(13, 0);
                case 36: return new System.Drawing.Point(7, 0);
                case 37: return new System.Drawing.Point(7, 0);
                case 38: return new System.Drawing.Point(7, 0);
                case 39: return new System.Drawing.Point(13, 0);
                case 40: return new System.Drawing.Point(7, 0);
                case 41: return new System.Drawing.Point(9, 0);
                case 42: return new System.Drawing.Point(9, 0);
                case 43: return new System.Drawing.Point(18, 0);
                case 44: return new System.Drawing.Point(17, 0);
                case 45: return new System.Drawing.Point(10, 0);
                case 46: return new System.Drawing.Point(9, 0);
                case 47: return new System.Drawing.Point(10, 0);
                case 48: return new System.Drawing.Point(10, 0);
                case 49: return new System.Drawing.Point(10, 0);
                case 50: return new System.Drawing.Point(10, 0);
                case 51: return new System.Drawing.Point(10, 0);
                case 52: return new System.Drawing.Point(10, 0);
                case 53: return new System.Drawing.Point(10, 0);
                case 54: return new System.Drawing.Point(10, 0);
                default: return new System.Drawing.Point(0, 0);
            }
        }
    }
}
