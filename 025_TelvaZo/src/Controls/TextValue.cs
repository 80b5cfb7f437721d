/*
 * Shows the controlled property's value as text, with an optional translated unit. ButtonSettable
 * returns EnableEdit, so the value can be set only when EnableEdit is on.
 */
namespace TelvaZo.Controls
{
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Text Value", Info = "Control for displaying controlled property's as text.", Icon = "TextValue.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  [System.Serializable]
  public class TextValue : TelvaZo.Common.ButtonValueNoStat
  {
    public TextValue() { }

    public TextValue(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      base.OnCreate();
      this.Image = new BOSCommon.References.ImageReference("TextValue.svg");
      // The unit starts as an empty string rather than null.
      this.Unit = string.Empty;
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
    public override bool ButtonSettable
    {
      get
      {
        // Settable only when EnableEdit is true, which is false unless it has been set.
        return this.EnableEdit;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.TextValueControl";
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Unit", Category = "\tAppearance", Description = "Controlled property's physical unit if the controlled property's value represents a physical measurement.", Translate = true)]
    public string Unit { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Enable Edit", Category = "Operation")]
    public bool EnableEdit { get; set; }
  }
}
