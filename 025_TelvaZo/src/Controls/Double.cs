/*
 * Holds a double value that, depending on ControlType, is shown as a label, changed by an up/down
 * setter, slider setter or slider form, or drawn as an angle arrow. OnCreate seeds the defaults.
 * Hidden computed flags, built from ControlType and SliderSetterType, are named by the
 * FilterPropertyName attributes of the editable settings, so they decide which settings the editor
 * shows. SetTemplate runs the base copy first and then copies every setting from another Double.
 * Changing SliderSetterType through its setter also switches StatusBarBackColor between
 * Color.Empty and a shared light default.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Drawing;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using TelvaZo.Common;
using TelvaZo.Common.Enums;
namespace TelvaZo.Controls {
  /// <summary>
  /// Control for displaying and setting double values. Can be configured as Label, UpDownSetter or an AngleArrow.
  /// </summary> 
  [Serializable]
  [ControlInfo(DisplayName = "Double", Info = "Control for displaying and setting double values. Can be configured as Label, UpDownSetter or an AngleArrow. ", Icon = "ThemeDouble.svg", Parents = "TelvaZo.Controls.Frame, TelvaZo; TelvaZo.Nodes.PanelNode, TelvaZo", HasTemplates = true)]
  public class Double : ButtonValueNumStatus, IValueDataDouble, IValueDataControl {
    public Double() {
    }
    /// <summary>
    /// Deserialization constructor; all state comes from the base class reading info.
    /// </summary>
    public Double(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) {
    }
    /// <summary>
    /// Defaults for a new control: a read-only label with one decimal place, a settable range of 0
    /// to 100 in steps of 1, and a status bar range of 0 to 100. The two ranges are stored
    /// separately and are never synced. SliderSetterType is assigned through its setter, so
    /// UpdateStatusBarBackColor runs here only if Linear differs from the field's current value.
    /// </summary>
    protected override void OnCreate() {
      base.OnCreate();
      ControlType = DoubleControlType.Label;
      Image = new ImageReference("Double.svg");
      Unit = "";
      DecimalPlaces = 1;
      DeltaValue = 1;
      MaxValue = 100;
      MinValue = 0;
      ArrowColor = Color.White;
      ArrowOffset = 0;
      EndArrowWidth = 50;
      InverseArrow = false;
      StatusBarMin = 0;
      StatusBarMax = 100;
      SliderSetterType = TelvaZo.Common.Enums.SliderSetterType.Linear;
      ShowValue = false;
    }
    [SettingInfo(Hidden = true, ClientOnly = true)]
    override public string UIControlType {
      get {
        // A type name string for the client, not a type reference, so renaming the client control
        // class needs a matching change here.
        return "TelvaZo.Controls.DoubleControl";
      }
    }
    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ShowStatusBarSettings {
      get {
        // StatusBarMin and StatusBarMax filter on this flag, so they are offered only for the two
        // slider types.
        return ControlType == DoubleControlType.SliderSetter || ControlType == DoubleControlType.SliderForm;
      }
    }
    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ShowBarSetting {
      get {
        // Unlike ShowStatusBarSettings, this excludes SliderForm.
        return ControlType == DoubleControlType.SliderSetter;
      }
    }
    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ShowLinearSliderSettings {
      get {
        // Any slider type other than Round counts as linear here, while ShowBarType requires
        // exactly Linear.
        return (ControlType == DoubleControlType.SliderSetter || ControlType == DoubleControlType.SliderForm) && SliderSetterType != TelvaZo.Common.Enums.SliderSetterType.Round;
      }
    }
    [SettingInfo(DisplayName = "Unit", Category = "\tStatus", Description = "Value unit text.", Translate = true, TemplateSettable = true)]
    public string Unit { get; set; }
    /// <summary>
    /// Offered only when ControlType is SliderForm.
    /// </summary>
    [SettingInfo(DisplayName = "Show Value", Category = "\tStatus", Description = "Show slider value", FilterPropertyName = "ControlType", FilterPropertyValue = DoubleControlType.SliderForm, TemplateSettable = true)]
    public bool ShowValue { get; set; }
    [SettingInfo(DisplayName = "Decimal Places", Category = "\tStatus", Description = "Number of decimal places.", TemplateSettable = true)]
    public int DecimalPlaces { get; set; }
    /// <summary>
    /// Hidden from the editor and filtered on SliderSetter, but still copied by SetTemplate.
    /// </summary>
    [SettingInfo(DisplayName = "Slider Type", Category = "\tStatus", Description = "Type of slider type", FilterPropertyName = "ControlType", FilterPropertyValue = DoubleControlType.SliderSetter, TemplateSettable = true, Hidden = true)]
    public TelvaZo.Common.Enums.SliderSetterType SliderSetterType {
      get {
        return mSliderSetterType;
      }
      set {
        // Reassigning the same value returns early, so the status bar colour is adjusted only on a
        // real change.
        if (mSliderSetterType == value) {
          return;
        }
        mSliderSetterType = value;
        UpdateStatusBarBackColor();
      }
    }
    /// <summary>
    /// A plain auto-property with no change logic; every computed flag reads it fresh each time, so
    /// changing it instantly changes which settings are offered.
    /// </summary>
    [SettingInfo(DisplayName = "Control Type", Category = "Operation", Description = "Control's display type. UpDownSetter displays a form which allows the user to change the controlled property's value. Label is a read only control - only displays the controlled property's value. WindArrow is used when the controlled property's value represents a measurement of wind direction. In this case the control displays an arrow.", TemplateSettable = true)]
    public DoubleControlType ControlType { get; set; }
    /// <summary>
    /// Filtered on UpDownSetter only, although the slider types also offer MinValue and MaxValue.
    /// </summary>
    [SettingInfo(DisplayName = "Delta Value", Category = "Operation", Description = "Step for UpDownSetter's value selection. Values that can be selected on the UpDownSetter's form are in range from MinValue to MaxValue in DeltaValue intervals.", FilterPropertyName = "ControlType", FilterPropertyValue = DoubleControlType.UpDownSetter, TemplateSettable = true)]
    public double DeltaValue { get; set; }
    /// <summary>
    /// Nothing here checks that MaxValue is at least MinValue or that the range is a whole number
    /// of DeltaValue steps.
    /// </summary>
    [SettingInfo(DisplayName = "Max Value", Category = "Operation", Description = "Maximum value for UpDownSetter's value selection.", FilterPropertyName = "SettableMinMax", FilterPropertyValue = true, TemplateSettable = true)]
    public double MaxValue { get; set; }
    [SettingInfo(Hidden = true)]
    public bool SettableMinMax {
      get {
        // False for Label and AngleArrow, which hides MinValue and MaxValue for those types.
        return ControlType == DoubleControlType.UpDownSetter || ControlType == DoubleControlType.SliderSetter || ControlType == DoubleControlType.SliderForm;
      }
    }
    [SettingInfo(DisplayName = "Min Value", Category = "Operation", Description = "Minimum value for UpDownSetter's value selection.", FilterPropertyName = "SettableMinMax", FilterPropertyValue = true, TemplateSettable = true)]
    public double MinValue { get; set; }
    [SettingInfo(DisplayName = "Arrow Color", Category = "Operation", Description = "AngleArrow's color.", FilterPropertyName = "ControlType", FilterPropertyValue = DoubleControlType.AngleArrow, TemplateSettable = true)]
    public Color ArrowColor { get; set; }
    [SettingInfo(DisplayName = "Arrow Offset", Category = "Operation", Description = "AngleArrow's offset (in pixels) from the control border.", FilterPropertyName = "ControlType", FilterPropertyValue = DoubleControlType.AngleArrow, TemplateSettable = true)]
    public float ArrowOffset { get; set; }
    [SettingInfo(DisplayName = "End Arrow Width", Category = "Operation", Description = "AngleArrow tail's width (in pixels).", FilterPropertyName = "ControlType", FilterPropertyValue = DoubleControlType.AngleArrow, TemplateSettable = true)]
    public float EndArrowWidth { get; set; }
    [SettingInfo(DisplayName = "Inverse Arrow", Category = "Operation", Description = "AngleArrow's direction. If this value is false the arrow points in the direction of controlled property's value (with the wind). If this value is true the arrow points in the direction of 360-controlled property's value (towards the wind).", FilterPropertyName = "ControlType", FilterPropertyValue = DoubleControlType.AngleArrow, TemplateSettable = true)]
    public bool InverseArrow { get; set; }
    [SettingInfo(DisplayName = "Status Bar Min", Category = "\tStatus", Description = "Maximum status bar value.", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true, TemplateSettable = true, Hidden = true)]
    public double StatusBarMin { get; set; }
    [SettingInfo(DisplayName = "Status Bar Max", Category = "\tStatus", Description = "Minimum status bar value.", FilterPropertyName = "ShowStatusBarSettings", FilterPropertyValue = true, TemplateSettable = true, Hidden = true)]
    public double StatusBarMax { get; set; }
    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ButtonSettable {
      get {
        // SliderForm is left out here even though it has a settable range.
        return ControlType == DoubleControlType.UpDownSetter || ControlType == DoubleControlType.SliderSetter;
      }
    }
    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ButtonForm => true;
    [SettingInfo(Hidden = true)]
    public override bool ShowRoundSliderSetting {
      get {
        // Needs a slider ControlType and the Round slider type; ShowBarType below is its Linear
        // counterpart.
        return ShowStatusBarSettings && SliderSetterType == TelvaZo.Common.Enums.SliderSetterType.Round;
      }
    }
    [SettingInfo(Hidden = true)]
    public override bool ShowBarType {
      get {
        return ShowStatusBarSettings && SliderSetterType == TelvaZo.Common.Enums.SliderSetterType.Linear;
      }
    }
    /// <summary>
    /// Casts ctl straight to Double, so passing any other IThemeControl throws
    /// InvalidCastException. The image flag is used only by the base copy. SliderSetterType is
    /// assigned last, so its setter adjusts the StatusBarBackColor that is present after
    /// base.SetTemplate has run.
    /// </summary>
    public override void SetTemplate(IThemeControl ctl, bool image) {
      base.SetTemplate(ctl, image);
      var ctrl = (Double)ctl;
      ControlType = ctrl.ControlType;
      Unit = ctrl.Unit;
      DecimalPlaces = ctrl.DecimalPlaces;
      DeltaValue = ctrl.DeltaValue;
      MaxValue = ctrl.MaxValue;
      MinValue = ctrl.MinValue;
      ArrowColor = ctrl.ArrowColor;
      ArrowOffset = ctrl.ArrowOffset;
      EndArrowWidth = ctrl.EndArrowWidth;
      InverseArrow = ctrl.InverseArrow;
      StatusBarMin = ctrl.StatusBarMin;
      StatusBarMax = ctrl.StatusBarMax;
      ShowValue = ctrl.ShowValue;
      SliderSetterType = ctrl.SliderSetterType;
    }
    /// <summary>
    /// Keeps the round default colour tied to the round slider without touching a user colour.
    /// Switching to Round while StatusBarBackColor is Empty sets it to the 0xF5 grey. Switching to
    /// Linear while it still equals that grey sets it back to Empty. Any other colour, or any other
    /// slider type, leaves it as it is.
    /// </summary>
    private void UpdateStatusBarBackColor() {
      if (mSliderSetterType == TelvaZo.Common.Enums.SliderSetterType.Round) {
        if (StatusBarBackColor == Color.Empty) {
          StatusBarBackColor = DefaultRoundStatusBackColor;
        }
      } else if (mSliderSetterType == TelvaZo.Common.Enums.SliderSetterType.Linear) {
        if (StatusBarBackColor == DefaultRoundStatusBackColor) {
          StatusBarBackColor = Color.Empty;
        }
      }
    }
    private TelvaZo.Common.Enums.SliderSetterType mSliderSetterType;
    /// <summary>
    /// Shared by all instances and compared by equality in UpdateStatusBarBackColor to tell the
    /// automatic colour apart from one set by the user.
    /// </summary>
    private static readonly Color DefaultRoundStatusBackColor = Color.FromArgb(0xF5, 0xF5, 0xF5);
  }
}
