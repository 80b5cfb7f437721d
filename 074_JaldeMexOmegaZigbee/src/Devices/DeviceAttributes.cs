/*
 * Turns raw numeric attribute values read from wireless devices into display text. Each nested
 * class derives from DeviceAttributeBase, reads its nullable integral Value and overrides
 * ToString. Families such as KeyConfig1 to KeyConfig4, MinLevel and MaxLevel, or the two channel
 * classes add no code: they are distinct types that share one formatter. There are two kinds of
 * formatter. Lookups map known codes to labels and show empty text for anything else. Scalers
 * divide or transform the number and append a unit. A null Value gives empty text, except in
 * KeyConfig, where it shows "?", and in SwitchMode and SwitchAction, which need a value.
 */
using System;
using JaldeMex.Omega.Zigbee.Devices.Models;

namespace JaldeMex.Omega.Zigbee.Devices
{
    public static class DeviceAttributes
    {
        /// <summary>
        /// The code counts brightness down in 20 % steps, so 0 shows 100 % and 5 shows 0 %; codes
        /// above 5 and null show nothing.
        /// </summary>
        public class IndicatorLevel : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0 => "100 %",
                    1 => "80 %",
                    2 => "60 %",
                    3 => "40 %",
                    4 => "20 %",
                    5 => "0 %",
                    _ => string.Empty
                };
            }
        }

        public class IndicatorColor : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0 => "White",
                    1 => "Blue",
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// An unmapped code shows "?" rather than empty text. A null Value also falls to the
        /// default arm and shows "?". Code 0x10 maps to empty text.
        /// </summary>
        public abstract class KeyConfig : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0x00 => "No configuration",
                    0x10 => string.Empty,
                    0x11 => "Scene",
                    0x20 => "Toggle dimmer",
                    _ => "?"
                };
            }
        }

        public class KeyConfig1 : KeyConfig { }

        public class KeyConfig2 : KeyConfig { }

        public class KeyConfig3 : KeyConfig { }

        public class KeyConfig4 : KeyConfig { }

        /// <summary>
        /// Shows the scene number unchanged, for example 7 gives 7, or empty text when Value is
        /// null.
        /// </summary>
        public abstract class KeyScene : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value.HasValue ? $"{ Value }" : string.Empty;
            }
        }

        public class KeyScene1 : KeyScene { }

        public class KeyScene2 : KeyScene { }

        public class KeyScene3 : KeyScene { }

        public class KeyScene4 : KeyScene { }


        /// <summary>
        /// GetName returns the same text as the name of the SwitchIndication class below, but the
        /// codes are mapped differently. Here 0 shows On when load is Off and 1 shows On when load
        /// is On. There the same codes give On when load is On and Always On. Swapping the two
        /// types would mislabel every setting.
        /// </summary>
        public class SwitchIndicationAvatar : DeviceAttributeBase
        {
            public override string GetName()
            {
                return "SwitchIndication";
            }
            public override string ToString()
            {
                return Value switch
                {
                    0 => "On when load is Off",
                    1 => "On when load is On",
                    2 => "Always Off",
                    3 => "Always On",
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// Scales the level against 254 as full, with integer arithmetic that truncates. For
        /// example, 127 gives 12700 / 254 = 50 %, and 200 gives 20000 / 254 = 78.7, shown as 78 %.
        /// </summary>
        public class MinMaxLevel : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Value * 100 / 254 } %" : string.Empty;
            }
        }

        public class MinLevel : MinMaxLevel { }

        public class MaxLevel : MinMaxLevel { }

        public class ControlMode : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0x00 => "Automatic",
                    0x01 => "RC (trailing edge)",
                    0x02 => "RL (leading edge)",
                    0x03 => "RL-LED",
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// No unit is appended, and a null Value shows as empty text because interpolating a null
        /// nullable value yields nothing.
        /// </summary>
        public class OnOffTransitionTime : DeviceAttributeBase
        {
            public override string ToString()
            {
                return $"{ Value }";
            }
        }

        public class MotorTypeChannel : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0x00 => "AC Motor",
                    0x01 => "Pulse Motor",
                    _ => string.Empty
                };
            }
        }

        public class MotorTypeChannel1 : MotorTypeChannel { }

        public class MotorTypeChannel2 : MotorTypeChannel { }

        public class CurtainStatusChannel : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0x00 => "Stop",
                    0x01 => "Opening",
                    0x02 => "Closing",
                    _ => string.Empty
                };
            }
        }

        public class CurtainStatusChannel1 : CurtainStatusChannel { }

        public class CurtainStatusChannel2 : CurtainStatusChannel { }

        /// <summary>
        /// Value is cast straight to FourButtonSwitchModes, so it must hold a value here. Unknown
        /// (0) and codes outside 1 to 3 show empty text.
        /// </summary>
        public class SwitchMode : DeviceAttributeBase
        {
            public override string ToString()
            {
                return (FourButtonSwitchModes)Value! switch
                {
                    FourButtonSwitchModes.OneRocker => "One rocker",
                    FourButtonSwitchModes.TwoRockers => "Two rockers",
                    FourButtonSwitchModes.FourButtons => "Four buttons",
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// Uses the same cast as SwitchMode, this time over SwitchActions. Codes without a member,
        /// such as 7 or 128, show empty text.
        /// </summary>
        public class SwitchAction : DeviceAttributeBase
        {
            public override string ToString()
            {
                return (SwitchActions)Value! switch
                {
                    SwitchActions.Light => "Light",
                    SwitchActions.Dimmer => "Dimmer",
                    SwitchActions.StandardShutter => "Standard Shutter",
                    SwitchActions.ZallanexShutter => "Zallanex Shutter",
                    SwitchActions.Scene => "Scene",
                    SwitchActions.ToggleLight => "Toggle Light",
                    SwitchActions.ToggleDimmer => "Toggle Dimmer",
                    SwitchActions.Undefined => "Undefined",
                    SwitchActions.ZallanexShutterInverse => "Zallanex Shutter (Inverse)",
                    SwitchActions.StandardShutterInverse => "Standard Shutter (Inverse)",
                    SwitchActions.DimmerInverse => "Dimmer (Inverse)",
                    SwitchActions.LightInverse => "Light (Inverse)",
                    _ => string.Empty
                };
            }
        }

        public class UpScene : DeviceAttributeBase
        {
            public override string ToString()
            {
                return $"{ Value }";
            }
        }

        public class DownScene : DeviceAttributeBase
        {
            public override string ToString()
            {
                return $"{ Value }";
            }
        }


        /// <summary>
        /// The codes 254 and 255 are caught before scaling. 254 shows exactly 100 %, and 255 shows
        /// Previous value; scaling alone would have turned 255 into 25500 / 254 = 100 %. Other
        /// values truncate as in MinMaxLevel, so 64 gives 25 %.
        /// </summary>
        public abstract class Level : DeviceAttributeBase
        {
            public override string ToString()
            {
                if (Value == null)
                    return string.Empty;
                if (Value == 254)
                    return "100 %";
                if(Value == 255)
                    return "Previous value";
                return $"{ Value * 100 / 254 } %";
            }
        }

        public class OnLevel : Level { }

        public class StartUpCurrentLevel : Level { }

        /// <summary>
        /// Divides by 10 with integer arithmetic, so 125 shows 12 s and the remainder is dropped.
        /// LiftDriveDownTime formats the same way.
        /// </summary>
        public class LiftDriveUpTime : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Value / 10 } s" : string.Empty;
            }
        }

        public class LiftDriveDownTime : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Value / 10 } s" : string.Empty;
            }
        }

        /// <summary>
        /// Divides by 100 and truncates, so 250 shows 2 s and 99 shows 0 s.
        /// </summary>
        public class TiltOpenCloseAndStepTime : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Value / 100 } s" : string.Empty;
            }
        }

        public class OccupancyDfltOperationMode : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0 => "Manual mode",
                    1 => "Auto",
                    2 => "Auto on, Manual off",
                    3 => "Manual on, Auto off",
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// Shows the number without scaling, for example 30 gives 30 s. DetectionTimeout below does
        /// the same.
        /// </summary>
        public class PirOToUDelay : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Value } s" : string.Empty;
            }
        }

        /// <summary>
        /// Treats Value as a log-scale reading: lux = 10^(Value / 10000) − 1, rounded to a whole
        /// number. For example, 20000 gives 10² − 1 = 99 lux, and 0 gives 0 lux. Dividing by 10000d
        /// makes the exponent floating-point, so its fraction is kept.
        /// </summary>
        public class AmbienceLightThreshold : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Math.Round(Math.Pow(10, Value.Value / 10000d) - 1) } lux" : string.Empty;
            }
        }

        /// <summary>
        /// Codes 1 and 2 are the same numbers as in MotionSensorDimmerActions; 0 and all other
        /// codes show empty text.
        /// </summary>
        public class OccupancyAction : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    1 => "Motion switch",
                    2 => "Motion dimmer",
                    _ => string.Empty
                };
            }
        }

        public class SwitchIndication : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0 => "On when load is On",
                    1 => "Always On",
                    2 => "On when load is Off",
                    3 => "Always Off",
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// Dividing by 100.0 keeps the fraction, so 2150 shows 21.5 °C. The decimal separator
        /// follows the current culture.
        /// </summary>
        public class HeatSetpointLimit : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Value/ 100.0 } °C" : string.Empty;
            }
        }

        public class MinHeatSetpointLimit : HeatSetpointLimit { }

        public class MaxHeatSetpointLimit : HeatSetpointLimit { }

        public class ZoneSensitivityLevel : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value switch
                {
                    0 => "Default",
                    1 => "Low",
                    2 => "Medium",
                    3 => "High",
                    _ => string.Empty
                };
            }
        }

        public class DetectionTimeout : DeviceAttributeBase
        {
            public override string ToString()
            {
                return Value != null ? $"{ Value } s" : string.Empty;
            }
        }
    }
}
