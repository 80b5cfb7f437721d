/*
 * Static text button: Text defaults to "Text", StatusText is a separate setting, and ButtonForm is
 * always true. The IThemeControl Host maps to the class's own Host.
 */
namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Text Label", Info = "Control for displaying static text. The text is independent of any system variables.", Icon = "TextValue.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  public class TextLabel : TelvaZo.Common.ButtonBase, BOSCommon.Interfaces.IThemeControlOther, BOSCommon.Interfaces.IThemeControl, System.Runtime.Serialization.ISerializable
  {
    public TextLabel() { }

    public TextLabel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      base.OnCreate();
      // Default caption for a new label.
      this.Text = "Text";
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
        return "BOSTheme.Controls.TextLabelControl";
      }
    }

    /// <summary>
    /// Kept apart from Text. OnCreate leaves it unset.
    /// </summary>
    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Status Text", Category = "\t\t\t\tAppearance", Description = "Control's status text.")]
    public string StatusText { get; set; }

    /// <summary>
    /// Reads and writes the same Host as the class.
    /// </summary>
    BOSCommon.Node.Common.NodeHost BOSCommon.Interfaces.IThemeControl.Host
    {
      get
      {
        return this.Host;
      }
      set
      {
        this.Host = value;
      }
    }
  }
}
