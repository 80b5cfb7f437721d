/*
 * Holds the settings of a date-and-time widget shown in button form, which the client renders
 * through the control type it names. Its display is built from a time format, a date format and
 * two separator strings. OnCreate sets their defaults after the base creation has run. EnableEdit
 * is the single switch that decides whether the button can set a value.
 */
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Object.Attributes;
using BOSCommon.Object;
using BOSCommon.Node.Common;
using TelvaZo.Common;
using System;
using BOSCommon.References;

#nullable enable

namespace TelvaZo.Controls
{
    [Serializable]
    [ControlInfo(DisplayName = "Date Time General", Info = "Control for displaying and setting date and time.", Icon = "TextValue.svg", Parents = "TelvaZo.Controls.Frame, TelvaZo; TelvaZo.Nodes.PanelNode, TelvaZo")]
    public class DateTimeGeneral : ButtonValueNoStat
    {
        #region Constructor
        public DateTimeGeneral()
        {

        }

        public DateTimeGeneral(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {

        }
        #endregion

        #region Overriden methods

        protected override void OnCreate()
        {
            base.OnCreate();

            // The defaults pair the ddMMyyyy date format with "/" and the HHmm time format with
            // ":". The image matches the icon named in ControlInfo.
            Image = new ImageReference("TextValue.svg");
            DateDelimeter = "/";
            TimeDelimeter = ":";
            DateFormat = DateFormatEnum.ddMMyyyy;
            TimeFormat = TimeFormatEnum.HHmm;
        }

        #endregion

        #region Setting

        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override bool ButtonForm => true;

        /// <summary>
        /// This is derived from EnableEdit rather than stored, so whenever EnableEdit is false the
        /// button is not settable.
        /// </summary>
        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override bool ButtonSettable => EnableEdit;

        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override string UIControlType => "TelvaZo.Controls.DateTimeGeneralControl";

        [SettingInfo(DisplayName = "Time Format", Category = "\tDateTime Format", Description = "Defines the format used to display time.")]
        public TimeFormatEnum TimeFormat { get; set; }

        [SettingInfo(DisplayName = "Date Format", Category = "\tDateTime Format", Description = "Defines the format used to display dates.")]
        public DateFormatEnum DateFormat { get; set; }

        /// <summary>
        /// Both delimiters are nullable, free-form strings and are not limited to one character;
        /// OnCreate supplies "/" and ":".
        /// </summary>
        [SettingInfo(DisplayName = "Date Delimiter", Category = "\tDateTime Format", Description = "Specifies the character used to separate date components (e.g., '/', '-', or '.').")]
        public string? DateDelimeter { get; set; }

        [SettingInfo(DisplayName = "Time Delimiter", Category = "\tDateTime Format", Description = "Specifies the character used to separate time components (e.g., ':').")]
        public string? TimeDelimeter { get; set; }

        [SettingInfo(DisplayName = "Enable Edit", Category = "Operation")]
        public bool EnableEdit { get; set; }
        #endregion
    }
}
