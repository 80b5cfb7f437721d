/*
 * Holds the constants shared by the four-inch touch preview. FourInchTouchChannelOneFunction
 * compares the preset identifiers with a channel function's PresetId to choose its centre picture.
 * FourInchTouchChannelFourOrSixFunctions parses integer parameter values into the enums. The enum
 * member names also matter, because icon resources are looked up by a key made of the symbol name,
 * an underscore and the colour name.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    public class FourInchTouch
    {
        //Values of the SR_Function_templateXXXXX

        /// <summary>
        /// The function is of type dimming
        /// </summary>
        public const string PresetDimming = "pb_dim";

        /// <summary>
        /// The function is of type dimming RBG.
        /// </summary>
        public const string PresetRGBDimming = "pb_rgb";

        /// <summary>
        /// The function is of type dimming RBGW.
        /// </summary>
        public const string PresetRGBWDimming = "pb_rgbw";

        /// <summary>
        /// The channel is of type blind.
        /// </summary>
        public const string PresetBlind = "pb_blind";

        /// <summary>
        /// The channel is of type RTC.
        /// </summary>
        public const string PresetRoomTemperatureControl = "room-temperature-control";

        /// <summary>
        /// The channel is of type dimming temperature.
        /// </summary>
        public const string PresetColorTemperatureDimming = "pb_color_temperature";

        /// <summary>
        /// The channel is of type air conditioner control panel.
        /// </summary>
        public const string PresetAirConditionerControlPanel = "Air_conditioner_control_panel";

        /// <summary>
        /// Icon values of the function
        /// </summary>
        public enum FunctionSymbolEdge
        {
            /// <summary>
            /// None makes GetIconFromEdgeEnum skip the resource lookup, so it always yields the
            /// blank fallback image.
            /// </summary>
            None = 0,

            /// <summary>
            /// Values come from the Function_icon parameter through int.Parse and a cast, so each
            /// number must match what that parameter stores. A number with no member here still
            /// casts, but its name in the key is the bare number: 99 with Green looks up 99_Green,
            /// which is not found, so the blank image is used.
            /// </summary>
            Bulb = 1,
            SpotLamp = 2,
            FloorLamp = 3,
            CeilingLamp = 4,
            DimmableBulb = 5,
            WallLamp = 6,
            LinearLight = 7,

            Curtain = 8,
            Blind = 9,
            Shutter = 10,

            GeneralScene1 = 11,
            GeneralScene2 = 12,
            BackHome = 13,
            LeaveHome = 14,
            Dinning = 15,
            Bath = 16,
            Bedtime = 17,
            WakeUp = 18,
            NightMode = 19,
            Reading = 20,
            Gathering = 21,
            Entertainment = 22,
            Cleaning = 23,

            Temperature = 24,
            Cooling = 25,
            Heating = 26,
            AC = 27,
            FloorHeating = 28,
            Music = 29,
            FreshAir = 30,

            MotionDetection = 31,
            DoorLock = 32,
            Socket = 33,
            TV = 34,
            DoorWindowSensor = 35,
            PM25 = 36,
            PM10 = 37,
            VOC = 38,
            CO2 = 39,
            Humidity = 40,
            WindSpeed = 41,
            Rainy = 42,
            Sunny = 43,

            EnergyMonitoring = 44,

            /// <summary>
            /// Numbers 45 to 59 have no member, and the custom icons start at 60. Renaming any
            /// member changes its resource key; for example, CustomizeIcon01 with White looks up
            /// CustomizeIcon01_White.
            /// </summary>
            CustomizeIcon01 = 60,
            CustomizeIcon02 = 61,
            CustomizeIcon03 = 62,
            CustomizeIcon04 = 63,
            CustomizeIcon05 = 64,
            CustomizeIcon06 = 65,
            CustomizeIcon07 = 66,
            CustomizeIcon08 = 67,
            CustomizeIcon09 = 68,
            CustomizeIcon10 = 69,
            CustomizeIcon11 = 70,
            CustomizeIcon12 = 71,
            CustomizeIcon13 = 72,
            CustomizeIcon14 = 73,
            CustomizeIcon15 = 74,
            CustomizeIcon16 = 75,
            CustomizeIcon17 = 76,
            CustomizeIcon18 = 77,
            CustomizeIcon19 = 78,
            CustomizeIcon20 = 79,
            CustomizeIcon21 = 80,
            CustomizeIcon22 = 81,
            CustomizeIcon23 = 82,
            CustomizeIcon24 = 83,
            CustomizeIcon25 = 84,
            CustomizeIcon26 = 85,
            CustomizeIcon27 = 86,
            CustomizeIcon28 = 87,
            CustomizeIcon29 = 88,
            CustomizeIcon30 = 89,
        }

        /// <summary>
        /// The different icon edge possible colors.
        /// </summary>
        public enum FunctionSymbolEdgeColor
        {
            /// <summary>
            /// Parsed from the icon colour parameters. The name forms the second half of the
            /// resource key, so Bulb with Green reads the resource Bulb_Green.
            /// </summary>
            Green = 0,
            White = 1
        }

        /// <summary>
        /// The possible themes
        /// </summary>
        public enum UiTheme
        {
            Silver = 0,
            Blue = 1,
            Black = 2
        }
    }
}
