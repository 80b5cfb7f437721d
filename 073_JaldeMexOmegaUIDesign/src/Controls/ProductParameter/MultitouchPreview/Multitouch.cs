/*
 * Holds the fixed vocabulary of the touch-panel preview: enums for screen types, button layouts,
 * function codes and symbols, shared brushes, parameter, channel and preset id strings, and size
 * constants. Everything is const, static or a nested enum, so it is read without making an
 * instance. The three GetPresetFrom methods are the only logic. Each parses a function code string
 * into one of the function-value enums and switches on it to return a preset string, or null when
 * the code has no preset. Enum numbers and declaration order matter, because parsing accepts
 * numbers and implicit values follow position.
 */
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview
{
    /// <summary>
    /// Nothing here needs an instance: every member is a const, a static field, a static method or
    /// a nested enum.
    /// </summary>
    public class Multitouch
    {
        /// <summary>
        /// No explicit values, so members number 0 to 8 in declaration order; inserting or
        /// reordering one shifts every later value and any stored number that refers to it.
        /// </summary>
        public enum ScreenButtonPositionExt
        {
            OntButtonCentered,
            TwoButtonsVertical,
            TwoButtonsHorizontal,
            ThreeButtonsTwoUpperHorizontalOneBottomCentered,
            ThreeButtonsOneUpperCentered2BottomHorizontal,
            ThreeButtonsTwoLeftVerticalOneRightCentered,
            ThreeButtonsOneLeftCenteredTwoRightVertical,
            FourButtons,
            OneButtonCenteredLarge
        }

        /// <summary>
        /// Values are explicit and 5 is skipped, so Enum.Parse of "5" still succeeds but gives an
        /// unnamed value that no member equals.
        /// </summary>
        public enum ScreenType
        {
            OneFunction = 1,
            TwoFunctions = 2,
            OneFourFunctionsExt = 3,
            RoomTemperature = 4,
            Settings = 6
        }

        /// <summary>
        /// These brushes are static and not readonly, so every reader shares one instance;
        /// reassigning a field, or changing the Color of GreyBrush or GreenBrush, affects every use
        /// at once.
        /// </summary>
        public static System.Windows.Media.Brush WhiteBrush = System.Windows.Media.Brushes.White;

        public static System.Windows.Media.SolidColorBrush GreyBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 107, 113, 121));

        public static System.Windows.Media.Brush BlackBrush = System.Windows.Media.Brushes.Black;

        public static System.Windows.Media.SolidColorBrush GreenBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 4, 146, 60));

        public enum FunctionState
        {
            On,
            Off,
            Off2
        }
        public enum FunctionDesign
        {
            Vertical,
            Rotary
        }

        public enum FunctionSize
        {
            Small,
            Large
        }
        /// <summary>
        /// Explicit, non-sequential codes: the GetPresetFrom methods accept either a member name or
        /// its number as a string, so "3" and "Diming" both mean Diming here.
        /// </summary>
        public enum FunctionValue1Function
        {
            Switching = 2,
            Diming = 3,
            DimingRgb = 12,
            RollerShutter = 5,
            RollerShutterWithStopOnRelease = 11,
            Blind = 6,
            SceneExternal = 7,
            InformationDisplay = 9
        }

        /// <summary>
        /// The same number means different things in each enum: 12 here is
        /// RollerShutterBlindPosition but DimingRgb in FunctionValue1Function, so a code must be
        /// parsed with the matching enum.
        /// </summary>
        public enum FunctionValue2Fuctions
        {
            Switching = 2,
            Diming = 3,
            RollerShutterBlindPosition = 12,
            RollerShutterWithstopOnRelease = 11,
            SlatPosition = 13,
            SetpointTemperatureChange = 14
        }

        /// <summary>
        /// Declared out of numeric order and without 1, 4, 7 or 8; a code of "4" parses but matches
        /// no member.
        /// </summary>
        public enum FunctionValue14Functions
        {
            Toggle = 9,
            Switching = 10,
            Diming = 3,
            Blind = 5,
            Edges1Bit = 11,
            EdgesWith2Bytes = 12,
            BitSlider = 2,
            Scene = 6
        }

        /// <summary>
        /// Implicit values 0 to 7 in order, so adding a member anywhere but the end renumbers the
        /// later ones.
        /// </summary>
        public enum FunctionSymbolSw
        {
            Table,
            Ceiling,
            Spot,
            Bulb,
            BulbRadiance,
            Start,
            Brightness,
            UserDefined1
        }

        /// <summary>
        /// Many names also occur in FunctionSymbolEdge at other positions, for example Day is 0
        /// here and 6 there, so converting between the two enums by number picks a different
        /// symbol; converting by name keeps it.
        /// </summary>
        public enum FunctionSymbolScene
        {
            Day,
            Dining,
            Dressing,
            SavingEnergy,
            Quadrat,
            Triangle,
            Circle,
            Hexagon,
            Star,
            Cross,
            Locking,
            Meeting,
            Night,
            NightLight,
            One,
            Two,
            Three,
            Four,
            Five,
            Six,
            PresenceSimulation,
            Sleeping,
            WatchingTv,
            Reading,
            Sitting,
            Cleaning,
            ServiceCall,
            DoNotDisturb,
            FirstAid,
            UserDefined1,
            UserDefined2,
            UserDefined3
        }

        public enum FunctionSymbolEdge
        {
            NightLight,
            PresenceSimulation,
            Sleeping,
            WatchingTv,
            Reading,
            Sitting,
            Day,
            Dining,
            SavingEnergy,
            Quadrat,
            Triange,
            Circle,
            Hexagon,
            Star,
            Cross,
            Locking,
            Meeting,
            One,
            Two,
            Three,
            Four,
            Five,
            Six,
            Minus,
            On,
            Off,
            Plus,
            Start,
            Up,
            Down,
            TableStandartLamp,
            Bulb,
            BulbRadiance,
            CeilingLamp,
            Spot,
            BlindAtBotton,
            Blind75,
            BlindInMiddle,
            Blind25,
            BlindAtTop,
            FirstAid,
            Cleaning,
            ServiceCall,
            DoNotDisturb,
            Bell,
            SocketOutput,
            LightStrip,
            GroupOfBulbs,
            OnOff,
            CeilingLamps,
            VolumeMinus,
            VolumePlus,
            Mute,
            Play,
            Stop,
            NextTrack,
            PreviousTrack,
            TemperatureModeComfort,
            TemperatureModeNight,
            TemperatureModeEco,
            TemperatureModeHeating,
            TemperatureModeCooling,
            UserDefined1,
            UserDefined2,
            UserDefined3,
            UserDefined4,
            UserDefined5,
            UserDefined6,
            UserDefined7,
            UserDefined8,
            UserDefined9,
            UserDefined10
        }

        /// <summary>
        /// None comes first, so it is 0, the default value of a field of this type.
        /// </summary>
        public enum FunctionSymbolTypeEdge
        {
            None,
            SymbolWithBackground,
            SymbolWithIndicationRing,
        }

        /// <summary>
        /// One-function and two-function presets share literals ("toggle-switch", "switch-on" and
        /// others), and "pb_lck_toggle" appears in all three groups, so a preset string alone does
        /// not tell which group it came from.
        /// </summary>
        public const string OneFunctionPresetToggleOnOff = "toggle-switch";

        public const string OneFunctionPresetSwitchingOn = "switch-on";

        public const string OneFunctionPresetSwitchingOff = "switch-off";

        public const string OneFunctionPresetPulseOnOff = "switch-onoff";

        public const string OneFunctionPresetDimming = "dimming";

        public const string OneFunctionPresetBlind = "blind";

        public const string OneFunctionPresetShutter = "shutter";

        public const string OneFunctionPresetShutterSecure = "shutter-secure";

        public const string OneFunctionPresetLockUnlock = "pb_lck_toggle";

        public const string OneFunctionPresetScene = "scene";

        public const string OneFunctionPresetColorTemperatureRelative = "pb_color_toggle";

        public const string OneFunctionPresetColorTemperatureAbsolute = "pb_color_absolute";

        public const string OneFunctionPresetColorControlHue = "pb_color_hue_toggle";

        public const string OneFunctionPresetColorControlSaturation = "pb_color_saturation_toggle";

        public const string OneFunctionPresetColorControlWhite = "pb_color_white_toggle";

        public const string TwoFunctionsPresetToggleOnOff = "toggle-switch";

        public const string TwoFunctionsPresetSwitchingOn = "switch-on";

        public const string TwoFunctionsPresetSwitchingOff = "switch-off";

        public const string TwoFunctionsPresetPulseOnOff = "switch-onoff";

        public const string TwoFunctionsPresetDimming = "dimming";

        public const string TwoFunctionsPresetShutterBlindPosition = "blind-position";

        public const string TwoFunctionsPresetShutterSecure = "shutter-secure";

        public const string TwoFunctionsPresetLockUnlock = "pb_lck_toggle";

        public const string TwoFunctionsPresetSlatPosition = "slat-position";

        public const string TwoFunctionsPresetSetPointTemperature = "pb_trsetp";

        public const string ExtFunctionPresetToggleOnOff = "pb_oo_toggle";

        public const string ExtFunctionPresetSwitchingOn = "pb_oo_on";

        public const string ExtFunctionPresetSwitchingOff = "pb_oo_off";

        public const string ExtFunctionPresetPulseOnOff = "pb_oo_onoff";

        public const string ExtFunctionPresetPulseOffOn = "pb_oo_offon";

        public const string ExtFunctionPresetDimmingBrighterDarker = "pb_dim_toggle";

        public const string ExtFunctionPresetDimmingBrighter = "pb_dim_inc";

        public const string ExtFunctionPresetDimmingDarker = "pb_dim_dec";

        public const string ExtFunctionPresetBlindUpDown = "pb_blind_toggle";

        public const string ExtFunctionPresetBlindUp = "pb_blind_up";

        public const string ExtFunctionPresetBlindDown = "pb_blind_down";

        public const string ExtFunctionPresetScene = "pb_scene";

        public const string ExtFunctionPresetHeatingMode = "pb_hm";

        public const string ExtFunctionPresetLockUnlock = "pb_lck_toggle";

        public const string ExtFunctionPresetAutomaticManual = "pb_auto_toggle";

        public const string ExtFunctionPresetLogicalFunction = "pb_lv_toggle";

        /// <summary>
        /// Full parameter ids; C# string equality is ordinal and case-sensitive, so a compared id
        /// must match character for character, including spaces and punctuation such as "(1-9)?".
        /// </summary>
        public const string ParameterIdFunctionSymbolSw = "Which_function_symbol_do_you_use-sw";

        public const string ParameterIdFunctionSymbolDim = "Which_function_symbol_do_you_use-dim";

        public const string ParameterIdScreenDesignShutter = "Which_screen_design_do_you_use-shutter";

        public const string ParameterIdScreenDesignDim = "Which_screen_design_do_you_use-dim";

        public const string ParameterIdScreenDesignScene = "Which_design_do_you_use-sc";

        public const string ParameterIdSymbolTypeEdges = "Which_symbol_type_do_you_use-edges";

        public const string ParameterIdFunctionSymbolEdges = "Which_function_symbol_do_you_use-edges";

        public const string ParameterIdSymbolTypeDim = "Which_symbol_type_do_you_use-dim";

        public const string ParameterIdSymbolTypeSw = "Which_symbol_type_do_you_use-sw";

        public const string ParameterIdSymbolTypeBlind = "Which_symbol_type_do_you_use-blind";

        public const string ParameterIdFunctionSymbolBlind = "Which_function_symbol_do_you_use-blind";

        public const string ParameterIdSymbolTypeScene = "Which_symbol_type_do_you_use-scene";

        public const string ParameterIdFunctionSymbolScene = "Which_function_symbol_do_you_use-scene";

        public const string ParameterIdSymbolTypeToggle = "Which_symbol_type_do_you_use-toggle";

        public const string ParameterIdFunctionSymbolToggle = "Which_function_symbol_do_you_use-toggle";

        public const string ParameterIdNumberOfScreens = "How_many_screens_do_you_use_(1-9)?";

        /// <summary>
        /// Unlike the ids above, these end with a hyphen, and ParameterIdExtendedPosition starts
        /// with one, so on their own they equal no id that continues past the hyphen.
        /// </summary>
        public const string ParameterIdTypeOfScreen = "Which_screen_type_do_you_use-";

        public const string ParameterIdExtendedPosition = "-extended-Position_of_buttons";

        public const string ParemeterIdScreenDesign = "Which_screen_design_do_you_use-";

        public const string ParameterIdScreenName = "screen-name-";

        public const string ParameterIdSceneButtonPosition = "Position_of_buttons";

        public const string ParameterIdFunctionSymbolSceneExt = "Which_function_symbol_do_you_use-";

        public const string ParameterIdSceneName = "Scene_name_(1-8_characters)-";

        public const string ParameterIdFunction = "Function";

        public const string ChannelIdThermostat = "thermostat";

        public const string ChannelIdHeatingDriver = "heating-driver";

        public const string ChannelIdCoolingDriver = "cooling-driver";

        public const string ParameterIdUseFan = "Use_fan";

        /// <summary>
        /// The symbol is half its ellipse in both sizes (100/50 and 50/25), and SmallEllipseSize
        /// equals LargeSymbolSize; all are ints, like EllipseSize and IconSize of
        /// MultitouchChannelRender.
        /// </summary>
        public const int LargeEllipseSize = 100;

        public const int LargeSymbolSize = 50;

        public const int SmallEllipseSize = 50;

        public const int SmallSymbolSize = 25;

        public enum SceneRepresentation
        {
            ButtonWithText,
            ButtonWithSymbol,
        }

        /// <summary>
        /// Maps a one-function code to a preset: "2" or "Switching" gives "toggle-switch", "3" and
        /// "12" both give "dimming", "5" and "6" both give "shutter", "11" gives "shutter-secure",
        /// and "7" gives "scene".
        /// </summary>
        public static string GetPresetFromValue1Function(string value)
        {
            string preset = null;

            // Enum.Parse is case-sensitive here and accepts a member name or a numeric string; an
            // unknown name throws ArgumentException and null throws ArgumentNullException, so the
            // caller must pass a valid code.
            FunctionValue1Function function = (FunctionValue1Function)System.Enum.Parse(typeof(FunctionValue1Function), value);

            switch (function)
            {
                case FunctionValue1Function.Switching:
                    preset = Multitouch.OneFunctionPresetToggleOnOff;
                    break;
                case FunctionValue1Function.Diming:
                case FunctionValue1Function.DimingRgb:
                    preset = Multitouch.OneFunctionPresetDimming;
                    break;
                case FunctionValue1Function.RollerShutter:
                case FunctionValue1Function.Blind:
                    preset = Multitouch.OneFunctionPresetShutter;
                    break;
                case FunctionValue1Function.RollerShutterWithStopOnRelease:
                    preset = Multitouch.OneFunctionPresetShutterSecure;
                    break;
                case FunctionValue1Function.SceneExternal:
                    preset = Multitouch.OneFunctionPresetScene;
                    break;
                // InformationDisplay ("9") and any parsed number with no member, such as "4", land
                // here and return null, so callers must handle a null preset.
                default:
                    break;
            }

            return preset;
        }

        /// <summary>
        /// Uses the same parsing rules as the one-function mapping: "2" gives "toggle-switch", "3"
        /// gives "dimming", "12" gives "blind-position", "11" gives "shutter-secure", and "13"
        /// gives "slat-position".
        /// </summary>
        public static string GetPresetFromValue2Functions(string value)
        {
            string preset = null;

            FunctionValue2Fuctions function = (FunctionValue2Fuctions)System.Enum.Parse(typeof(FunctionValue2Fuctions), value);

            switch (function)
            {
                case FunctionValue2Fuctions.Switching:
                    preset = Multitouch.TwoFunctionsPresetToggleOnOff;
                    break;
                case FunctionValue2Fuctions.Diming:
                    preset = Multitouch.TwoFunctionsPresetDimming;
                    break;
                case FunctionValue2Fuctions.RollerShutterBlindPosition:
                    preset = Multitouch.TwoFunctionsPresetShutterBlindPosition;
                    break;
                case FunctionValue2Fuctions.RollerShutterWithstopOnRelease:
                    preset = Multitouch.TwoFunctionsPresetShutterSecure;
                    break;
                case FunctionValue2Fuctions.SlatPosition:
                    preset = Multitouch.TwoFunctionsPresetSlatPosition;
                    break;
                // SetpointTemperatureChange ("14") has no case and ends here with null, as do
                // unnamed numbers.
                default:
                    break;
            }

            return preset;
        }

        /// <summary>
        /// Maps an extended-screen code to a pb_ preset with the same Enum.Parse rules; for example
        /// "9" or "Toggle" gives "pb_oo_toggle".
        /// </summary>
        public static string GetPresetFromValue14Functions(string value)
        {
            string preset = null;

            FunctionValue14Functions function = (FunctionValue14Functions)System.Enum.Parse(typeof(FunctionValue14Functions), value);

            switch (function)
            {
                case FunctionValue14Functions.Toggle:
                    preset = Multitouch.ExtFunctionPresetToggleOnOff;
                    break;
                // Switching ("10") returns "pb_oo_on", the ExtFunctionPresetSwitchingOn string.
                case FunctionValue14Functions.Switching:
                    preset = Multitouch.ExtFunctionPresetSwitchingOn;
                    break;
                case FunctionValue14Functions.Diming:
                    preset = Multitouch.ExtFunctionPresetDimmingBrighterDarker;
                    break;
                case FunctionValue14Functions.Blind:
                    preset = Multitouch.ExtFunctionPresetBlindUpDown;
                    break;
                // BitSlider ("2"), Edges1Bit ("11") and EdgesWith2Bytes ("12") all give the pulse
                // preset "pb_oo_onoff".
                case FunctionValue14Functions.BitSlider:
                case FunctionValue14Functions.Edges1Bit:
                case FunctionValue14Functions.EdgesWith2Bytes:
                    preset = Multitouch.ExtFunctionPresetPulseOnOff;
                    break;
                case FunctionValue14Functions.Scene:
                    preset = Multitouch.ExtFunctionPresetScene;
                    break;
                // No member name reaches here, since every member has a case; only parsed numbers
                // without a member, such as "1", return null.
                default:
                    break;
            }

            return preset;
        }
    }
}
