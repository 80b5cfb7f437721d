/*
 * Defines an analog clock and calendar control whose appearance comes entirely from settings:
 * clock image, padding, background, hand colors and calendar colors. OnCreate fills these with
 * theme color defaults. OnInit points the control at the General\Time object when no object name
 * is configured. Inside TelvaZo.Controls the name DateTime refers to this class, not to
 * System.DateTime.
 */
using BOSCommon.Interfaces;
using System;
using BOSCommon.Node.Attributes;
using BOSCommon.Helpers.Namespace;
using TelvaZo.Common;
using BOSCommon.References;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Drawing;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using System.Runtime.Serialization;

namespace TelvaZo.Controls
{
    [Serializable]
    [ControlInfo(DisplayName = "Date Time (analog)", Info = "Control for displaying current date and time.", Icon = "ThemeClock.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
    public class DateTime : NodeControlBase, IThemeControlOther, IThemeControl, ISerializable
    {
        #region CTOR

        public DateTime()
        {
        }

        public DateTime(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// The background starts as Color.Empty. The second hand uses BOSColors.TextSelected, while
        /// the hour and minute hands use TextDark. The calendar uses TextBright behind TextDark day
        /// cells, and the padding starts at 10.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            this.ImageClock = new ImageReference("Clock.svg");
            this.BackColor = Color.Empty;
            this.SecondColor = BOSColors.TextSelected;
            this.MinuteColor = BOSColors.TextDark;
            this.HourColor = BOSColors.TextDark;
            this.CalendarBackColor = BOSColors.TextBright;
            this.CalendarDayBackColor = BOSColors.TextDark;
            this.Padding = 10;
        }

        #endregion

        #region PROPERTIES
        [SettingInfo(Hidden = true, ClientOnly = true)]
        public override string UIControlType { get { return $"BOSTheme.Controls.DateTimeControl"; } }

        [SettingInfo(DisplayName = "Padding", Category = "Visual Appearance", Description = "Control padding.")]
        public int Padding { get; set; }

        [SettingInfo(DisplayName = "Image Clock", Category = "Visual Appearance", Description = "Clock's background image.")]
        public ImageReference ImageClock { get; set; }

        [SettingInfo(DisplayName = "Back Color", Category = "Visual Appearance", Description = "Control's background color.")]
        public Color BackColor { get; set; }

        [SettingInfo(DisplayName = "Second Color", Category = "Visual Appearance", Description = "Seconds hand color.")]
        public Color SecondColor { get; set; }

        [SettingInfo(DisplayName = "Minute Color", Category = "Visual Appearance", Description = "Minutes hand color.")]
        public Color MinuteColor { get; set; }

        [SettingInfo(DisplayName = "Hour Color", Category = "Visual Appearance", Description = "Hours hand color.")]
        public Color HourColor { get; set; }
        
        [SettingInfo(DisplayName = "Calendar Back Color", Category = "Visual Appearance", Description = "Hours hand color.")]
        public Color CalendarBackColor { get; set; }
        
        [SettingInfo(DisplayName = "Calendar Day Back Color", Category = "Visual Appearance", Description = "Hours hand color.")]
        public Color CalendarDayBackColor { get; set; }

        /// <summary>
        /// Explicit interface implementation that forwards to the base Host. Code holding an
        /// IThemeControl therefore reads and writes the same host that NodeControlBase uses.
        /// </summary>
        NodeHost IThemeControl.Host
        {
            get { return base.Host; }
            set { base.Host = value; }
        }

        /// <summary>
        /// The default object name is assigned before base.OnInit, so the base initialization
        /// already sees General\Time. Only a null or empty name is replaced; any other configured
        /// name, even whitespace, is kept.
        /// </summary>
        protected override void OnInit()
        {
            if (string.IsNullOrEmpty(this.CMObject.ObjectName))
                this.CMObject.ObjectName = "General\\Time";
            base.OnInit();
        }

        #endregion
    }
}
