/*
 * Adds an on/off status display to a button and turns one chosen status display into the concrete
 * color, light and text settings. AutoConfigure runs the base configuration first. It then picks a
 * light, background or text style, either straight from StatusDisplay or, when that is Automatic,
 * from the inherited Style, Iconic and Control values. Each style copies StatusColorOff and
 * StatusColorOn into the fields that style uses and clears the fields it does not use. SetTemplate
 * runs the base copy and then copies every status setting from another button of this kind.
 * Settings carry a filter on AutoStatusStyle: the two status colors are tagged with true and the
 * per-state settings with false.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Object;
using BOSCommon.Object.Attributes;
using BOSCommon.Drawing;
using BOSCommon.Interfaces;
using BOSCommon.Node.Object;
using BOSCommon.Node.Attributes;
using BOSCommon.References;
using BOSCommon.Node.Common;

namespace TelvaZo.Common
{
    /// <summary>
    /// AutoConfigure reads this through Style. Manual has no case there, so an Automatic status
    /// display on a Manual button changes none of the status fields.
    /// </summary>
    public enum ButtonBaseStyle : int
    {
        Automatic = 0,
        Control = 1,
        Button = 2,
        Icon = 3,
        Manual = 4
    }

    public enum ButtonOrientation : int
    {
        Automatic = 0,
        Horizontal = 1,
        Vertical = 2
    }

    /// <summary>
    /// AutoConfigure has no Manual case, so the per-state status fields keep whatever values were
    /// set by hand. Manual is also the only value that makes AutoStatusStyle false.
    /// </summary>
    public enum StatusDisplayType : int
    {
        Automatic = 0,
        Light = 1,
        Background = 2,
        Text = 3,
        Manual = 4
    }

    /// <summary>
    /// Style, Iconic, Control, ButtonSettable, BackColor and TextColor come from ButtonBase and are
    /// read or written by the style helpers below.
    /// </summary>
    public abstract class ButtonWithStatusBase : ButtonBase
    {
        protected ButtonWithStatusBase() : base() { }
        protected ButtonWithStatusBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        /// <summary>
        /// StatusDisplay is not assigned here, so it keeps its default of Automatic (0). Every
        /// status color starts as Color.Empty, which SetBackgroundStyle treats as "leave BackColor
        /// alone" or "no true color".
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            ShowStatusText = true;
            ShowStatusLight = true;
            BackColorTrue = Color.Empty;
            TextTrue = "ON";
            TextFalse = "OFF";
            ImageTrue = new ImageReference("");
            StatusColorOff = Color.Empty;
            StatusColorOn = Color.Empty;
            StatusLightColorOn = Color.Empty;
            StatusLightColorOff = Color.Empty;
            BackgroundImageTrue = new ImageReference();
        }

        [SettingInfo(DisplayName = "Status Display", Category = "\tStatus",
            Description = "Type of status display.", TemplateSettable = true)]
        public StatusDisplayType StatusDisplay { get; set; }

        /// <summary>
        /// Computed and never stored; it is true for every status display except Manual.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public bool AutoStatusStyle =>
            StatusDisplay != StatusDisplayType.Manual;

        /// <summary>
        /// Source color for the off state; the chosen style copies it into StatusLightColorOff, the
        /// red, green and blue parts of BackColor, or TextColor.
        /// </summary>
        [SettingInfo(DisplayName = "Status Color False", Category = "\tStatus",
            Description = "Button status color.", TemplateSettable = true, 
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = true)]
        public Color StatusColorOff { get; set; }

        /// <summary>
        /// Source color for the on state; the chosen style copies it into StatusLightColorOn,
        /// BackColorTrue or TextColorTrue.
        /// </summary>
        [SettingInfo(DisplayName = "Status Color True", Category = "\tStatus",
            Description = "Button status color.", TemplateSettable = true, 
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = true)]
        public Color StatusColorOn { get; set; }

        [SettingInfo(DisplayName = "Show Text", Category = "\tStatus",
            Description = "Show status text on button.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public bool ShowStatusText { get; set; }

        [SettingInfo(DisplayName = "Text False", Category = "\tStatus",
            Description = "Control's status text for value false.", Translate = true, TemplateSettable = true)]
        public string TextFalse { get; set; }

        [SettingInfo(DisplayName = "Text True", Category = "\tStatus",
            Description = "Control's status text for value true.", Translate = true, TemplateSettable = true)]
        public string TextTrue { get; set; }

        [SettingInfo(DisplayName = "Image On", Category = "\tStatus",
            Description = "Image for ON state.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public ImageReference ImageTrue { get; set; }

        /// <summary>
        /// The light and background paths in the Automatic branch set this to false, and
        /// SetTextStyle sets it to ButtonSettable. An explicit Light or Background display leaves
        /// it as it was.
        /// </summary>
        [SettingInfo(DisplayName = "Image On Filled", Category = "\tStatus",
            Description = "Show filled image for ON state (if image is dual icon image).", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public bool ShowFilledOnImage { get; set; }

        [SettingInfo(DisplayName = "Background Image On", Category = "\tStatus",
            Description = "Background image for ON state.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public ImageReference BackgroundImageTrue { get; set; }

        [SettingInfo(DisplayName = "Back Color On", Category = "\tStatus",
            Description = "Background color for value true.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public Color BackColorTrue { get; set; }

        [SettingInfo(DisplayName = "Text Color On", Category = "\tStatus",
            Description = "Text color for value true.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public Color TextColorTrue { get; set; }

        [SettingInfo(DisplayName = "Show Light", Category = "\tStatus",
            Description = "Show status light.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public bool ShowStatusLight { get; set; }

        [SettingInfo(DisplayName = "Light Color Off", Category = "\tStatus",
            Description = "Icon color for value false.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public Color StatusLightColorOff { get; set; }

        [SettingInfo(DisplayName = "Light Color On", Category = "\tStatus",
            Description = "Icon color for value true.", TemplateSettable = true,
            FilterPropertyName = "AutoStatusStyle", FilterPropertyValue = false)]
        public Color StatusLightColorOn { get; set; }

        #region Template Manipulation

        /// <summary>
        /// Example: StatusDisplay Automatic, Style Automatic, Iconic false and Control true lead to
        /// SetLightStyle and ShowFilledOnImage false. Iconic true leads to SetTextStyle. A Manual
        /// status display skips everything after the base call.
        /// </summary>
        public override void AutoConfigure()
        {
            base.AutoConfigure();

            switch (StatusDisplay)
            {
                case StatusDisplayType.Automatic:

                    switch (Style)
                    {
                        case ButtonBaseStyle.Automatic:

                            // Non-iconic buttons use the light style when Control is set and the
                            // background style otherwise. Iconic buttons always use the text
                            // style.
                            if (!Iconic)
                            {
                                if (Control)
                                    SetLightStyle();
                                else
                                    SetBackgroundStyle();

                                ShowFilledOnImage = false;
                            }
                            else
                                SetTextStyle();

                            break;

                        case ButtonBaseStyle.Control:

                            SetLightStyle();
                            ShowFilledOnImage = false;
                            break;

                        case ButtonBaseStyle.Button:

                            SetBackgroundStyle();
                            ShowFilledOnImage = false;
                            break;

                        case ButtonBaseStyle.Icon:

                            SetTextStyle();
                            break;
                    }

                    break;

                // Explicit displays ignore Style and call one helper directly, without touching
                // ShowFilledOnImage apart from what that helper sets.
                case StatusDisplayType.Light: SetLightStyle(); break;
                case StatusDisplayType.Background: SetBackgroundStyle(); break;
                case StatusDisplayType.Text: SetTextStyle(); break;
            }
        }

        /// <summary>
        /// The light carries the status, so the on-state background and both text colors are
        /// cleared and the status colors move to the light.
        /// </summary>
        private void SetLightStyle()
        {
            ShowStatusLight = true;
            StatusLightColorOff = StatusColorOff;
            StatusLightColorOn = StatusColorOn;
            BackColorTrue = Color.Empty;
            TextColorTrue = Color.Empty;
            TextColor = Color.Empty;
        }

        /// <summary>
        /// Only the red, green and blue parts of the status colors are used. The alpha of the
        /// current BackColor is kept. Example: BackColor alpha 128 and StatusColorOff (255,0,0)
        /// give BackColor (128,255,0,0). An empty StatusColorOff leaves BackColor unchanged.
        /// BackColorTrue reads BackColor.A after that step, and the alpha is the same either way.
        /// </summary>
        private void SetBackgroundStyle()
        {
            ShowStatusLight = false;

            if (!StatusColorOff.IsEmpty)
                BackColor = Color.FromArgb(BackColor.A, StatusColorOff.R,
                    StatusColorOff.G, StatusColorOff.B);

            BackColorTrue = !StatusColorOn.IsEmpty ? Color.FromArgb(BackColor.A,
                StatusColorOn.R, StatusColorOn.G, StatusColorOn.B) : Color.Empty;

            TextColorTrue = Color.Empty;
            TextColor = Color.Empty;
        }

        /// <summary>
        /// The text color carries the status, so both status colors move to the text colors and the
        /// status light is turned off.
        /// </summary>
        private void SetTextStyle()
        {
            ShowStatusLight = false;
            BackColorTrue = Color.Empty;
            TextColor = StatusColorOff;
            TextColorTrue = StatusColorOn;
            ShowFilledOnImage = ButtonSettable;
        }

        #endregion

        /// <summary>
        /// The direct cast throws InvalidCastException if ctl is not a ButtonWithStatusBase. The
        /// status fields are copied after base.SetTemplate, so these values win over anything the
        /// base set.
        /// </summary>
        public override void SetTemplate(IThemeControl ctl, bool image)
        {
            base.SetTemplate(ctl, image);

            ButtonWithStatusBase myButton = (ButtonWithStatusBase)ctl;

            BackColorTrue = myButton.BackColorTrue;
            ShowStatusLight = myButton.ShowStatusLight;
            StatusLightColorOn = myButton.StatusLightColorOn;
            StatusLightColorOff = myButton.StatusLightColorOff;
            TextColorTrue = myButton.TextColorTrue;
            ImageTrue = myButton.ImageTrue;
            BackgroundImageTrue = myButton.BackgroundImageTrue;
            ShowFilledOnImage = myButton.ShowFilledOnImage;
            TextTrue = myButton.TextTrue;
            TextFalse = myButton.TextFalse;
            ShowStatusText = myButton.ShowStatusText;
            StatusColorOff = myButton.StatusColorOff;
            StatusColorOn = myButton.StatusColorOn;
            StatusDisplay = myButton.StatusDisplay;
        }
    }
}
