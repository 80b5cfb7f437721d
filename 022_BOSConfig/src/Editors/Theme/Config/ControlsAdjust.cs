using System;
using System.Drawing;
using System.Windows.Forms;

namespace BOSConfig.Editors.Theme.Config
{
    internal class ControlsAdjust
    {
        public static Color IdealContrastColor(Color parmColor)
        {
            return ControlsAdjust.IdealContrastColor(parmColor, 105);
        }

        public static Color IdealContrastColor(Color parmColor, int colorThreshold)
        {
            int iTresh = 105; //default: 105
            if (colorThreshold > 0 && colorThreshold < 255)
                iTresh = colorThreshold;

            // Counting the perceptive luminance - human eye favors green color... 
            int luminance = System.Convert.ToInt32(((parmColor.R * 0.299) + (parmColor.G * 0.587) + (parmColor.B * 0.114)));

            if ((255 - luminance) >= iTresh)
                return Color.White; // dark colors - white font

            return Color.Black; // bright colors - black font
        }
    }
}
