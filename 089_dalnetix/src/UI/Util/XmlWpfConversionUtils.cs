/*
 * Turns short attribute strings into WPF Thickness and FigureLength values. It splits on a comma,
 * colon, semicolon or bar and falls back to zero when the text is empty or not usable.
 */
using System;
using System.Globalization;
using System.Windows;
using dalnetix.Core.Extension;

namespace dalnetix.UI.Util
{
    public static class XmlWpfConversionUtils
    {
        public static readonly char[] Separators = new char[] { ',', ':', ';', '|' };

        public static Thickness CreateThickness(string definition)
        {
            if (!string.IsNullOrEmpty(definition))
            {
                var values = definition.Split(Separators);
                if (values.Length > 0)
                {
                    double[] forms = new double[values.Length];
                    for (int j = 0; j < values.Length; j++)
                    {
                        // A part that fails to parse is left at zero, and Abs makes negative
                        // padding positive; this parse uses the current culture.
                        double.TryParse(values[j], out forms[j]);
                        forms[j] = Math.Abs(forms[j]);
                    }
                    switch (values.Length)
                    {
                        case 1: return new Thickness(forms[0]);
                        // Two values mean left/right, then top/bottom: "4,8" gives left 4, top 8,
                        // right 4, bottom 8.
                        case 2: return new Thickness(forms[0], forms[1], forms[0], forms[1]);
                        case 3: return new Thickness(forms[0], forms[1], forms[2], 0);
                        default: return new Thickness(forms[0], forms[1], forms[2], forms[3]);
                    }
                }
            }
            return new Thickness(0);
        }

        public static FigureLength CreateFigureLength(string definition)
        {
            if (!string.IsNullOrEmpty(definition))
            {
                var values = definition.Split(Separators);
                // Only a value and a unit are accepted, such as "0.5|Page". The number is read
                // with the invariant culture, and the unit text goes to the Parse extension on an
                // Auto value.
                if (values.Length == 2)
                {
                    double value;
                    if (double.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        var type = FigureUnitType.Auto;
                        type = type.Parse<FigureUnitType>(values[1]);
                        return new FigureLength(value, type);
                    }
                }
            }
            return new FigureLength(0);
        }
    }
}
