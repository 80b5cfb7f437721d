/*
 * Abstract base for buttons that show a numeric status through text, a stepped bar, a round or
 * linear slider and bar gradients. OnCreate seeds defaults, OnInit rounds StatusBarSteps up to a
 * divisor of 100, and AutoConfigure extends the ButtonBase preset by choosing between bar, text
 * color and back color feedback. The hidden Show flags that derived classes supply decide, through
 * FilterPropertyName, which settings the editor offers. SetTemplate copies the status settings
 * from another control of this kind.
 */
using BOSCommon;
using BOSCommon.Drawing;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using BOSCommon.Interfaces;
using TelvaZo.Common.Enums;
using TelvaZo.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace TelvaZo.Common
{
    public abstract class ButtonWithNumStatusBase : ButtonBase
    {
        /// <summary>
        /// Backing field, so the GradientType setter can compare against the old value before
        /// notifying Host.
        /// </summary>
        private GradientType _gradientType;

        protected ButtonWithNumStatusBase() : base()
        {
        }

        protected ButtonWithNumStatusBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// The default of 10 steps is already a divisor of 100, so OnInit leaves it unchanged.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            this.ShowStatusText = true;
            this.ShowStatusBar = false;
            this.StatusBarForeColor = Color.Empty;
            this.StatusBarBackColor = Color.Empty;
            this.HandleColor = Color.White;
            this.LabelColor = Color.Black;
            this.PercentBarType = BarType.Rising;
            this.StatusBarSteps = 10;
            this.RoundSliderDivisions = 10;
            this.StatusValues = new List<ValueTextClass>();
            this.SliderHandle = false;
            // This later assignment replaces the Color.White above, so a new control starts with
            // an empty handle color.
            this.HandleColor = Color.Empty;
            this.GradientType = GradientType.None;
            this.UpdateValuesWhileSliding = false;
            this.StatusBarGradientStartColor = Color.Empty;
            this.StatusBarGradientMiddleColor = Color.Empty;
        }

        /// <summary>
        /// base.OnInit runs first, so the ButtonBase preset is applied before the steps are
        /// rounded. Example: 3 steps become 4, 30 become 50, and 150 finds no divisor up to 100 and
        /// becomes 1.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            this.StatusBarSteps = GetNearestFactor(this.StatusBarSteps);

            // GetNearestFactor is virtual, so this clamp keeps at least one step even if an
            // override returns 0 or less.
            if (this.StatusBarSteps < 1)
                this.StatusBarSteps = 1;
        }

        /// <summary>
        /// Set by derived classes. The status bar, slider and gradient settings filter on this
        /// flag, and AutoConfigure changes the status feedback only when ShowStatusBarSettings is
        /// true.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public virtual bool ShowStatusBarSettings { get; set; }

        [SettingInfo(Hidden = true)]
        public virtual bool ShowBarSetting { get; set; }

        /// <summary>
        /// Derived buttons declare whether they have a round slider, a linear slider and a bar
        /// type. A round slider also hides every gradient setting.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public abstract bool ShowRoundSliderSetting { get; }

        [SettingInfo(Hidden = true)]
        public abstract bool ShowLinearSliderSettings { get; }

        public Color BackColorTrue { get; set; }

        [SettingInfo(Hidden = true)]
        public Color TextColorTrue { get; set; }

        [SettingInfo(Hidden = true)]
        public abstract bool ShowBarType { get; }

        [SettingInfo(DisplayName = "Show Text", Category = "\tStatus", Description = "Show status text on button.")]
        public bool ShowStatusText { get; set; }

        [SettingInfo(DisplayName = "Status Values", Category = "\tStatus", Description = "Text descriptions corresponding to controlled property's values.", Editor = "Theme.TypeEditors.ValueTextClassTypeEditor", Translate = true, OldSerName = "ValueTextArray")]
        public List<ValueTextClass> StatusValues { get; set; }

        [SettingInfo(DisplayName = "Show Bar", Category = "\tStatus", Description = "Show status bar.", FilterPropertyName = "ShowBarSetting", FilterPropertyValue = true)]
        public bool ShowStatusBar { get; set; }

        /// <summary>
        /// OnInit rounds this to a divisor of 100, so that 100 divided by the steps is a whole
        /// number. For example, 4 steps give the values 0, 25, 50, 75 and 100.
        /// </summary>
        [SettingInfo(DisplayName = "Bar Steps", Category = "\tStatus", Description = "Settable values are in equal steps from 0 to 100 with step size of 100/NumberOfButtons.", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true, TemplateSettable = true)]
        [global::System.ComponentModel.Browsable(true)]
        public int StatusBarSteps { get; set; }

        [SettingInfo(DisplayName = "Bar Type", Category = "\tStatus", Description = "Order of displayed values on PercentSetter's form.", FilterPropertyName = "ShowBarType", FilterPropertyValue = true, TemplateSettable = true)]
        public BarType PercentBarType { get; set; }

        [SettingInfo(DisplayName = "Slider Handle", Category = "\tStatus", Description = "Show slider handle", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true, TemplateSettable = true)]
        public bool SliderHandle { get; set; }

        [SettingInfo(DisplayName = "Bar Background Color", Category = "\tStatus", Description = "Icon color for value false.", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true, TemplateSettable = true, OldSerName = "StatusLightColorOff")]
        public Color StatusBarBackColor { get; set; }

        [SettingInfo(DisplayName = "Bar Foreground Color", Category = "\tStatus", Description = "Icon color for value true.", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true, TemplateSettable = true, OldSerName = "StatusLightColorOn")]
        public Color StatusBarForeColor { get; set; }

        [SettingInfo(DisplayName = "Handle Color", Category = "\tStatus", Description = "Color for round slider handle.", FilterPropertyName = "ShowRoundSliderSetting", FilterPropertyValue = true, TemplateSettable = true)]
        public Color HandleColor { get; set; }

        [SettingInfo(DisplayName = "Color Gradient", Category = "\tStatus", FilterPropertyName = "ShowGradient", FilterPropertyValue = true, TemplateSettable = true)]
        public GradientType GradientType 
        { 
            get
            {
                return _gradientType;
            }
            // Assigning the current value returns early, so Host.PropertyChanged fires only on a
            // real change and is skipped when Host is null.
            set
            {
                if (_gradientType == value)
                    return;

                _gradientType = value;
                Host?.PropertyChanged(nameof(GradientType), _gradientType);
            }
        }

        /// <summary>
        /// Gradient settings show only when status bar settings are on and there is no round
        /// slider. The private setter discards any value, so the result is always computed.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public bool ShowGradient
        {
            get
            {
                return ShowStatusBarSettings && !ShowRoundSliderSetting;
            }
            private set
            {
            }
        }

        /// <summary>
        /// The start color applies to two- and three-color gradients; ShowGradientMiddle below
        /// allows the middle color only for three-color ones.
        /// </summary>
        [SettingInfo(Hidden = true)]
        public bool ShowGradientStart 
        { 
            get
            {
                return (GradientType == GradientType.TwoColor || GradientType == GradientType.ThreeColor) && ShowStatusBarSettings && !ShowRoundSliderSetting;
            }
        }

        [SettingInfo(Hidden = true)]
        public bool ShowGradientMiddle
        {
            get
            {
                return GradientType == GradientType.ThreeColor && ShowStatusBarSettings && !ShowRoundSliderSetting;
            }
        }

        [SettingInfo(DisplayName = "Bar Gradient Start Color", Category = "\tStatus", Description = "Start of gradient color.", FilterPropertyName = "ShowGradientStart", FilterPropertyValue = true, TemplateSettable = true)]
        public Color StatusBarGradientStartColor { get; set; }

        [SettingInfo(DisplayName = "Bar Gradient Middle Color", Category = "\tStatus", Description = "Middle of gradient color.", FilterPropertyName = "ShowGradientMiddle", FilterPropertyValue = true, TemplateSettable = true)]
        public Color StatusBarGradientMiddleColor { get; set; }

        [SettingInfo(DisplayName = "Change Back Color", Category = "\tStatus", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true)]
        public bool ChangeBackColor { get; set; }

        [SettingInfo(DisplayName = "Change Text Color", Category = "\tStatus", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true)]
        public bool ChangeTextColor { get; set; }

        [SettingInfo(DisplayName = "Color of Value", Category = "\tStatus", Description = "Color of value label.", FilterPropertyName = "ShowRoundSliderSetting", FilterPropertyValue = true, TemplateSettable = true)]
        public Color LabelColor { get; set; }

        [SettingInfo(DisplayName = "Number of Divisions", Category = "\tStatus", Description = "Number of divisions to display on round slider.", FilterPropertyName = "ShowRoundSliderSetting", FilterPropertyValue = true, TemplateSettable = true)]
        public int RoundSliderDivisions { get; set; }

        [SettingInfo(DisplayName = "Update Values While Sliding", Category = "Operation", Description = "The percent slider sends values while sliding.", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true, TemplateSettable = true)]
        public bool UpdateValuesWhileSliding { get; set; }

        /// <summary>
        /// Returns the smallest divisor of 100 that is at least devider, scanning 1 to 100. Zero or
        /// negative input returns 1 on the first pass, and input above 100 finds no match and also
        /// returns 1. Example: 7 gives 10, and 26 gives 50.
        /// </summary>
        public virtual int GetNearestFactor(int devider)
        {
            for (int i = 1; i <= 100; i++)
            {
                if ((100 % i == 0) && (i >= devider))
                    return i;
            }

            return 1;
        }

        /// <summary>
        /// Applies the base preset first, then chooses the status feedback, but only when
        /// ShowStatusBarSettings is set. Manual style has no case, so it keeps the user's choices.
        /// </summary>
        public override void AutoConfigure()
        {
            base.AutoConfigure();

            if (this.ShowStatusBarSettings)
            {
                switch (this.Style)
                {
                    // Iconic is checked first, so a button in an iconic Frame gets text color
                    // feedback whatever its holder. Otherwise a control gets the status bar, and a
                    // button inside a PanelBase gets the back color change.
                    case ButtonBaseStyle.Automatic:

                        if (this.Iconic)
                        {
                            ShowStatusBar = false;
                            ChangeTextColor = true;
                            ChangeBackColor = false;
                        }
                        else if (Control)
                        {
                            ShowStatusBar = true;
                            ChangeTextColor = false;
                            ChangeBackColor = false;
                        }
                        else if (Button)
                        {
                            ShowStatusBar = false;
                            ChangeTextColor = false;
                            ChangeBackColor = true;
                        }
                        else
                        {
                            ShowStatusBar = false;
                            ChangeTextColor = false;
                            ChangeBackColor = false;
                        }

                        break;

                    case ButtonBaseStyle.Control:
                        ShowStatusBar = true;
                        ChangeTextColor = false;
                        ChangeBackColor = false;
                        break;

                    case ButtonBaseStyle.Button:
                        ShowStatusBar = false;
                        ChangeTextColor = false;
                        ChangeBackColor = true;
                        break;

                    case ButtonBaseStyle.Icon:
                        ShowStatusBar = false;
                        ChangeTextColor = true;
                        ChangeBackColor = false;
                        break;
                }
            }
        }

        /// <summary>
        /// The cast throws if ctl is not a ButtonWithNumStatusBase. StatusValues, ChangeBackColor
        /// and ChangeTextColor are not copied, and StatusBarSteps is taken as is and rounded only
        /// on the next OnInit. GradientType goes through its setter, so a different value notifies
        /// Host.
        /// </summary>
        public override void SetTemplate(IThemeControl ctl, bool image)
        {
            base.SetTemplate(ctl, image);
            ButtonWithNumStatusBase buttonBase = (ButtonWithNumStatusBase)ctl;

            ShowStatusBar = buttonBase.ShowStatusBar;
            StatusBarForeColor = buttonBase.StatusBarForeColor;
            StatusBarBackColor = buttonBase.StatusBarBackColor;
            ShowStatusText = buttonBase.ShowStatusText;
            StatusBarSteps = buttonBase.StatusBarSteps;
            PercentBarType = buttonBase.PercentBarType;
            SliderHandle = buttonBase.SliderHandle;
            HandleColor = buttonBase.HandleColor;
            GradientType = buttonBase.GradientType;
            UpdateValuesWhileSliding = buttonBase.UpdateValuesWhileSliding;
            RoundSliderDivisions = buttonBase.RoundSliderDivisions;
            StatusBarGradientStartColor = buttonBase.StatusBarGradientStartColor;
            StatusBarGradientMiddleColor = buttonBase.StatusBarGradientMiddleColor;
            LabelColor = buttonBase.LabelColor;
        }
    }
}
