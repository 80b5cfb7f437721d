/*
 * Holds the settings of a widget that shows the current time and date, which the client renders
 * through the control type it names. OnCreate fills in the defaults, and OnInit gives the bound
 * object a default name. The DisplayClock and DisplayDate setters call each other so that at least
 * one part always stays shown. Both also write the clock/date ratio field directly to match the
 * visible parts.
 */
using BOSCommon.Drawing;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.Object.Attributes;
using TelvaZo.Common;

#nullable enable

namespace TelvaZo.Controls
{
    [System.Serializable]
    [ControlInfo(DisplayName = "Date Time (digital)", Info = "Control for displaying current date and time.", Icon = "ThemeClock.svg", Parents = "TelvaZo.Controls.Frame, TelvaZo; TelvaZo.Nodes.PanelNode, TelvaZo")]
    public class DateTimeDigital : NodeControlBase, IThemeControlOther
    {
        #region Vars

        /// <summary>
        /// Share of the area given to the clock. The public setter keeps it between 0.1 and 0.9,
        /// but the display setters write 0 (date only) or 1 (clock only) straight into this field,
        /// bypassing that clamp.
        /// </summary>
        private double clockToDateRatio;
        private bool displayClock;
        private bool displayDate;

        #endregion

        #region Constructors

        public DateTimeDigital()
        {

        }

        public DateTimeDigital(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) :
            base(info, ctxt)
        {

        }

        #endregion

        #region Overriden methods
        protected override void OnCreate()
        {
            base.OnCreate();

            BackColor = Color.Empty;
            TimeColor = BOSColors.TextSelected;
            DateColor = BOSColors.TextDark;

            // This sets displayClock while displayDate is still false, so the ratio is left alone.
            // The next line then sees both parts on and sets the ratio to 0.75.
            DisplayClock = true;
            DisplayDate = true;

            Padding = 10;
            ClockToDateRatio = 0.75;

            ColonAnimation = false;
        }
        #endregion Overriden methods

        #region Setting

        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override string UIControlType => "TelvaZo.Controls.DateTimeDigitalControl";

        [SettingInfo(DisplayName = "Padding", Category = "Visual Appearance", Description = "Control padding.")]
        public int Padding { get; set; }

        [SettingInfo(DisplayName = "Back Color", Category = "Visual Appearance", Description = "Control's background color.")]
        public Color BackColor { get; set; }

        [SettingInfo(DisplayName = "Time Color", Category = "Visual Appearance", Description = "Control's time color.")]
        public Color TimeColor { get; set; }

        [SettingInfo(DisplayName = "Date Color", Category = "Visual Appearance", Description = "Control's date color.")]
        public Color DateColor { get; set; }

        /// <summary>
        /// True only when both parts are shown. The ratio setting filters on it, so the ratio can
        /// be edited only when there are two parts to split.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public bool DisplayClockDateRatio => DisplayClock && DisplayDate;

        [SettingInfo(DisplayName = "Clock/date ratio", Category = "Visual Appearance", Description = "Ratio between clock and date, from 0.1 to 0.9.", FilterPropertyName = "DisplayClockDateRatio", FilterPropertyValue = true)]
        public double ClockToDateRatio
        {
            get
            {
                return clockToDateRatio;
            }
            set
            {
                // Out-of-range input is clamped, e.g. 1.2 becomes 0.9 and 0.05 becomes 0.1.
                if (value > 0.9)
                {
                    value = 0.9;
                }

                if (value < 0.1)
                {
                    value = 0.1;
                }

                clockToDateRatio = value;
            }
        }

        [SettingInfo(DisplayName = "Display Clock", Category = "Visual Appearance", Description = "Controls if clock should be displayed.")]
        public bool DisplayClock
        {
            get
            {
                return displayClock;
            }
            set
            {
                // This equality guard ends the mutual calls with DisplayDate: the nested setter
                // returns here once the value already matches.
                if (displayClock == value)
                {
                    return;
                }

                displayClock = value;

                if (!value)
                {
                    // Turning the clock off forces the date on, so the widget is never empty; a
                    // ratio of 0 leaves no share for the clock.
                    clockToDateRatio = 0;
                    DisplayDate = true;
                }
                else if (displayDate)
                {
                    clockToDateRatio = 0.75;
                }
            }
        }

        [SettingInfo(DisplayName = "Display Date", Category = "Visual Appearance", Description = "Controls if date should be displayed.")]
        public bool DisplayDate
        {
            get
            {
                return displayDate;
            }
            set
            {
                if (displayDate == value)
                {
                    return;
                }

                displayDate = value;

                if (!value)
                {
                    // This mirrors DisplayClock. For example, with both parts on, setting
                    // DisplayDate to false leaves displayDate false, displayClock true and the
                    // ratio at 1.
                    clockToDateRatio = 1;
                    DisplayClock = true;
                }
                else if (displayClock)
                {
                    clockToDateRatio = 0.75;
                }
            }
        }

        [SettingInfo(DisplayName = "Live Animation", Category = "Visual Appearance", Description = "Makes colon character animated (fading in and out).")]
        public bool ColonAnimation { get; set; }

        protected override void OnInit()
        {
            // An unnamed bound object gets a default name before base.OnInit runs, so the base
            // initialisation already sees that name.
            if (string.IsNullOrEmpty(CMObject.ObjectName))
            {
                CMObject.ObjectName = "General\\Time";
            }

            base.OnInit();
        }

        /// <summary>
        /// Explicit implementation of the interface's Host, forwarding both reads and writes to the
        /// inherited Host.
        /// </summary>
        NodeHost IThemeControl.Host
        {
            get
            {
                return base.Host;
            }
            set
            {
                base.Host = value;
            }
        }
        #endregion
    }
}
