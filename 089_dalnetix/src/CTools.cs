/*
 * Converts hex color strings from configuration data into WPF colors.
 */
using System;
using System.Windows.Media;

namespace dalnetix
{
    public class CTools
    {
        public CTools()
        {
        }


        /// <summary>
        /// Reads two hex digits at a time from the right end as blue, green, red and alpha. Any
        /// leading "#" or characters beyond eight are ignored, and missing parts stay 0, with alpha
        /// 255. For example, "FF8000" gives r=255, g=128, b=0, opaque.
        /// </summary>
        public static Color String2Color(String _data)
        {
            try
            {
                if (_data != null)
                {
                    Int32 length = _data.Length;
                    Byte a = 0xFF;
                    Byte r = 0;
                    Byte g = 0;
                    Byte b = 0;
                    if (length >= 2)
                    {
                        b = Byte.Parse(_data.Substring(length - 2, 2), System.Globalization.NumberStyles.HexNumber);
                    }
                    if (length >= 4)
                    {
                        g = Byte.Parse(_data.Substring(length - 4, 2), System.Globalization.NumberStyles.HexNumber);
                    }
                    if (length >= 6)
                    {
                        r = Byte.Parse(_data.Substring(length - 6, 2), System.Globalization.NumberStyles.HexNumber);
                    }
                    if (length >= 8)
                    {
                        a = Byte.Parse(_data.Substring(length - 8, 2), System.Globalization.NumberStyles.HexNumber);
                    }
                    return Color.FromArgb(a, r, g, b);
                }
            }
            catch (Exception e)
            {
                CLog.logError("Error on Parse Color: " + _data, e);
            }
            // Null input or digits that fail to parse give opaque red; only parse failures are
            // logged.
            return Color.FromRgb(0xFF, 0x00, 0x00);
        }
    }
}
