/*
 * Integer control settings. A single ControlType picks the mode, such as label, up/down, slider,
 * fixed value sender or mode setter. Computed flags derived from ControlType tell which other
 * settings apply, and several of them are named as FilterPropertyName by the settings below.
 * OnCreate fills defaults, and SetTemplate copies every mode setting from another Integer.
 * Changing SliderSetterType adjusts the status bar back color: round sliders get a default
 * background and linear ones drop it. GetNearestFactor finds a step size that divides the Min–Max
 * range evenly.
 */
namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Integer", Info = "Control for displaying and setting integer values. Can be configured as a Label, UpDownSetter, SliderSetter, EnumSetter or an EnumLabel.", Icon = "ThemeInteger.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme", HasTemplates = true)]
  public class Integer : TelvaZo.Common.ButtonValueNumStatus, BOSCommon.Node.Attributes.IValueDataInteger, BOSCommon.Node.Attributes.IValueDataControl
  {
    public Integer() { }

    public Integer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      base.OnCreate();
      // The defaults give a plain label over 0..100 with a step of 1.
      this.ControlType = IntControlType.Label;
      this.Image = new BOSCommon.References.ImageReference("Integer.svg");
      this.Unit = "";
      this.DeltaValue = 1;
      this.MaxValue = 100;
      this.MinValue = 0;
      // This is assigned through the property, so the back color rule runs if the value actually
      // changes here.
      this.SliderSetterType = TelvaZo.Common.Enums.SliderSetterType.Linear;
      this.ShowValue = false;
    }
    /// <summary>
    /// Round sliders whose status bar color is still Empty get this back color.
    /// UpdateStatusBarBackColor also looks for it when switching back to linear.
    /// </summary>
    private static readonly BOSCommon.Drawing.Color DefaultRoundStatusBackColor = BOSCommon.Drawing.Color.FromArgb(245, 245, 245);
    private TelvaZo.Common.Enums.SliderSetterType _sliderSetterType;

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ShowStatusBarSettings
    {
      get
      {
        // Status bar settings apply to both slider kinds, SliderSetter and SliderForm.
        return this.ControlType == IntControlType.SliderSetter || this.ControlType == IntControlType.SliderForm;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ShowBarSetting
    {
      get
      {
        // Only the plain SliderSetter shows the bar setting; SliderForm does not.
        return this.ControlType == IntControlType.SliderSetter;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ShowLinearSliderSettings
    {
      get
      {
        // Linear slider settings need a slider mode, and then apply to any slider type except
        // Round.
        if (this.ControlType != IntControlType.SliderSetter && this.ControlType != IntControlType.SliderForm)
          return false;
        return this.SliderSetterType != TelvaZo.Common.Enums.SliderSetterType.Round;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ButtonSettable
    {
      get
      {
        // These are the modes that let the user set a value. Label, ModeSetter, SliderForm and any
        // other type report false.
        switch (this.ControlType)
        {
          case IntControlType.UpDownSetter:
          case IntControlType.EnumSetter:
          case IntControlType.FixedValueSender:
          case IntControlType.SliderSetter:
            return true;
          default:
            return false;
        }
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ButtonForm
    {
      get
      {
        return true;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.IntegerControl";
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true)]
    public bool SettableMinMax
    {
      get
      {
        // MaxValue and MinValue name this property as their filter, so those settings follow these
        // three modes.
        switch (this.ControlType)
        {
          case IntControlType.UpDownSetter:
          case IntControlType.SliderSetter:
          case IntControlType.SliderForm:
            return true;
          default:
            return false;
        }
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true)]
    public override bool ShowRoundSliderSetting
    {
      get
      {
        // Round-only settings need a slider mode with the Round type. ShowBarType below runs the
        // same test for Linear, so a type that is neither hides both.
        return this.ShowStatusBarSettings && this.SliderSetterType == TelvaZo.Common.Enums.SliderSetterType.Round;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true)]
    public override bool ShowBarType
    {
      get
      {
        return this.ShowStatusBarSettings && this.SliderSetterType == TelvaZo.Common.Enums.SliderSetterType.Linear;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true)]
    public bool ShowEnumValues
    {
      get
      {
        // Unit uses this flag with the filter value false, so the Unit setting applies in every
        // mode except ModeSetter.
        return this.ControlType == IntControlType.ModeSetter;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Unit", Category = "\tStatus", Description = "Value unit.", FilterPropertyName = "ShowEnumValues", FilterPropertyValue = false, Translate = true, TemplateSettable = true)]
    public string Unit { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Show Value", Category = "\tStatus", Description = "Show slider value", FilterPropertyName = "ControlType", FilterPropertyValue = IntControlType.SliderForm)]
    public bool ShowValue { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Control Type", Category = "Operation", Description = "Type of integer control.", TemplateSettable = true)]
    public IntControlType ControlType { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Slider Type", Category = "\tStatus", Description = "Type of slider type", FilterPropertyName = "ControlType", FilterPropertyValue = IntControlType.SliderSetter, TemplateSettable = true, Hidden = true)]
    public TelvaZo.Common.Enums.SliderSetterType SliderSetterType
    {
      get
      {
        return this._sliderSetterType;
      }
      set
      {
        // Assigning the current value does nothing, so the back color is touched only on a real
        // change.
        if (this._sliderSetterType == value)
          return;
        this._sliderSetterType = value;
        this.UpdateStatusBarBackColor();
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Delta Value", Category = "Operation", Description = "Default delta value for up/down form.", FilterPropertyName = "ControlType", FilterPropertyValue = IntControlType.UpDownSetter, TemplateSettable = true)]
    public int DeltaValue { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Max Value", Category = "Operation", Description = "Maximum value for UpDownSetter's value selection.", FilterPropertyName = "SettableMinMax", FilterPropertyValue = true, TemplateSettable = true)]
    public int MaxValue { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Min Value", Category = "Operation", Description = "Minimum value for UpDownSetter's value selection.", FilterPropertyName = "SettableMinMax", FilterPropertyValue = true, TemplateSettable = true)]
    public int MinValue { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Fixed Value", Category = "Operation", Description = "Fixed value for for FixedValueSender.", FilterPropertyName = "ControlType", FilterPropertyValue = IntControlType.FixedValueSender, TemplateSettable = true)]
    public int FixedValue { get; set; }

    public override void SetTemplate(BOSCommon.Interfaces.IThemeControl ctl, bool image)
    {
      // The base copies its own settings first. The cast throws InvalidCastException when the
      // template is not an Integer.
      base.SetTemplate(ctl, image);
      TelvaZo.Controls.Integer integer = (TelvaZo.Controls.Integer) ctl;
      this.ControlType = integer.ControlType;
      this.Unit = integer.Unit;
      this.DeltaValue = integer.DeltaValue;
      this.MaxValue = integer.MaxValue;
      this.MinValue = integer.MinValue;
      this.PercentBarType = integer.PercentBarType;
      this.FixedValue = integer.FixedValue;
      this.UpdateValuesWhileSliding = integer.UpdateValuesWhileSliding;
      // This goes through the property setter, so the status bar back color is adjusted for the
      // copied slider type.
      this.SliderSetterType = integer.SliderSetterType;
      this.ShowValue = integer.ShowValue;
    }

    /// <summary>
    /// Returns the smallest value not below devider that divides MaxValue - MinValue without a
    /// remainder. It returns 1 when there is none, including when the range is smaller than
    /// devider. With Min 0, Max 100 and devider 3: 100 % 3 = 1, then 100 % 4 = 0, so 4 is returned.
    /// The divider must not be zero when the range is zero or more, because the first pass would
    /// then take a remainder by zero.
    /// </summary>
    public override int GetNearestFactor(int devider)
    {
      for (int index = devider; index <= this.MaxValue - this.MinValue; ++index)
      {
        if ((this.MaxValue - this.MinValue) % index == 0 && index >= devider)
          return index;
      }
      return 1;
    }

    /// <summary>
    /// Reacts only to Round and Linear and keeps any color the user chose. Round fills an Empty
    /// color with the default, while Linear clears the color only if it still equals that default.
    /// A custom color therefore survives switching in both directions.
    /// </summary>
    private void UpdateStatusBarBackColor()
    {
      if (this._sliderSetterType == TelvaZo.Common.Enums.SliderSetterType.Round)
      {
        if (!(this.StatusBarBackColor == BOSCommon.Drawing.Color.Empty))
          return;
        this.StatusBarBackColor = TelvaZo.Controls.Integer.DefaultRoundStatusBackColor;
      }
      else
      {
        if (this._sliderSetterType != TelvaZo.Common.Enums.SliderSetterType.Linear || !(this.StatusBarBackColor == TelvaZo.Controls.Integer.DefaultRoundStatusBackColor))
          return;
        this.StatusBarBackColor = BOSCommon.Drawing.Color.Empty;
      }
    }
  }
}
