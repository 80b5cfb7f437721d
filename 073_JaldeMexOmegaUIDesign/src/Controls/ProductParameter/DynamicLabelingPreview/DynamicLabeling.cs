/*
 * Groups the enums for a channel's indication type, icon colour, wider indication type,
 * temperature unit and temperature source, each member with an explicit int value.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public class DynamicLabeling
    {
        /// <summary>
        /// Starts at 1, unlike IndicationType; the channel button reads icons only for IconOnly and
        /// IconAndText, and text only for IconAndText.
        /// </summary>
        public enum ChannelIndicationType : int
        {
            IconOnly = 1,
            IconAndText = 2,
            NoIcon = 3,
        }
        
        public enum IconColor : int
        {
            White = 0,
            Green = 1,
            Blue = 2,
            Red = 3,
            Orange = 4,
            Yellow = 5,
        }
        
        public enum IndicationType : int
        {
            TextOnly = 0,
            IconOnly = 1,
            IconAndText = 2,
            NotUsed = 3,
            TemperatureOnly = 4,
            TemperatureAndText = 5,
        }
        
        public enum TemperatureDisplayUnits : int
        {
            Celsius = 0,
            Fahrenheit = 1,
        }
        
        public enum TemperatureSource : int
        {
            Internal = 0,
            External = 1,
        }
    }
}
