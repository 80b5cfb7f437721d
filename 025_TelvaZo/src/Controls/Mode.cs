/*
 * Mode control bound to a value reference, with a list that pairs numeric values with display
 * texts. On init, when a host is set and the bound value is a BOSEnum, the list is rebuilt from
 * the enum's items. Existing entries are matched by value and take the enum's text, values with no
 * entry get a new one, and entries with no matching enum item are dropped. ReadOnly only decides
 * whether the button can set the value.
 */
namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Mode", Info = "Control for displaying and setting integer values. Can be configured as a Label, UpDownSetter, PercentSetter, EnumSetter or an EnumLabel.", Icon = "ThemeInteger.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  public class Mode : TelvaZo.Common.ButtonBase, TelvaZo.Common.IValueControl
  {
    public Mode() { }

    public Mode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      base.OnCreate();
      this.ObjectValue = new TelvaZo.References.ThemeValueReference();
      this.StatusValues = new System.Collections.Generic.List<TelvaZo.Helpers.ModeTextClass>();
      this.Image = new BOSCommon.References.ImageReference("Integer.svg");
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.ModeControl";
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Read Only", Category = "Operation", Description = "The control is read only.")]
    public bool ReadOnly { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Value", Description = "Object's value controlled by this user control.", OldSerName = "CMObjectPropertyName")]
    public TelvaZo.References.ThemeValueReference ObjectValue { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Status Values", Category = "\tStatus", Description = "Text descriptions corresponding to controlled property's values.", Editor = "Theme.TypeEditors.ModeTextClassTypeEditor", Translate = true, OldSerName = "ModeTextArray")]
    public System.Collections.Generic.List<TelvaZo.Helpers.ModeTextClass> StatusValues { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ButtonSettable
    {
      get
      {
        // The button can set the value unless ReadOnly is set.
        return !this.ReadOnly;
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

    protected override void OnInit()
    {
      base.OnInit();
      this.UpdateDescriptions();
    }

    /// <summary>
    /// The result follows the enum's item order. With stored values {0, 5} and enum items 0 "Off"
    /// and 1 "On": the 0 entry is reused with the text "Off", a new entry 1 "On" is added, and 5 is
    /// dropped.
    /// </summary>
    private void UpdateDescriptions()
    {
      // Without a host or an enum value, the stored list is left as it is.
      if (this.Host == null || !(this.ObjectValue.Value is BOSCommon.ValueTypes.BOSEnum))
        return;
      BOSCommon.ValueTypes.BOSEnum bosEnum = (BOSCommon.ValueTypes.BOSEnum) this.ObjectValue.Value;
      System.Collections.Generic.List<TelvaZo.Helpers.ModeTextClass> modeTextClassList = new System.Collections.Generic.List<TelvaZo.Helpers.ModeTextClass>();
      foreach (BOSCommon.ValueTypes.EnumItem enumItem in bosEnum.StatusValues)
      {
        bool isKnown = false;
        foreach (TelvaZo.Helpers.ModeTextClass modeText in this.StatusValues)
        {
          // A difference below double.Epsilon holds only for an exact match. When stored values
          // repeat, the first matching entry wins.
          if (System.Math.Abs(modeText.Value - enumItem.Value) < double.Epsilon)
          {
            // The enum text overwrites the stored text, so the text of a matched entry is replaced
            // on every init.
            modeText.Text = enumItem.Text;
            modeTextClassList.Add(modeText);
            isKnown = true;
            break;
          }
        }
        if (!isKnown)
        {
          TelvaZo.Helpers.ModeTextClass modeTextClass = new TelvaZo.Helpers.ModeTextClass() { Value = enumItem.Value, Text = enumItem.Text };
          modeTextClassList.Add(modeTextClass);
        }
      }
      // The whole list is replaced rather than edited in place.
      this.StatusValues = modeTextClassList;
    }
  }
}
