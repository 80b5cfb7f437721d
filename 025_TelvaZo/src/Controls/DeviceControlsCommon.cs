/*
 * Enumerations that choose how bool, integer and double values are shown or set, date and time
 * formats, frame orientation and the Android program start mode. An interface that builds a Frame
 * for a theme panel is declared here too.
 */
namespace TelvaZo.Controls
{
    public enum AndroidProgStartEnable
    {
        False = 0,
        Program = 1,
        URL= 2
    }

    public enum BoolControlType
    {
        ToggleButton = 0,
        Label = 1,
        SetButton = 2,
        MouseDownButton = 3
    }

    public enum DateFormatEnum
    {
        ddMMyyyy = 0,
        MMddyyyy = 1,
        yyyyMMdd = 2,
        Hidden = 3
    }

    public enum DoubleControlType
    {
        Label = 0,
        UpDownSetter = 1,
        AngleArrow = 2,
        /// <summary>
        /// No member has the value 3; numbering continues at 4.
        /// </summary>
        SliderSetter = 4,
        SliderForm = 5
    }

    public enum FrameOrientation
    {
        Vertical = 0,
        Horizontal = 1
    }

    public interface IDeviceFormBuilder
    {
        Frame GetForm(BOSCommon.Interfaces.IThemePanel panel);
    }

    public enum IntControlType
    {
        Label = 0,
        UpDownSetter = 1,
        SliderSetter = 2,
        ModeSetter = 3,
        /// <summary>
        /// Alias that shares value 3 with ModeSetter, so the two names compare equal.
        /// </summary>
        EnumSetter = ModeSetter,
        FixedValueSender = 4,
        SliderForm = 5
    }

    public enum TimeFormatEnum
    {
        HHmmss = 0,
        hhmmssTT = 1,
        HHmm = 2,
        hhmmTT = 3,
        Hidden = 4
    }
}
