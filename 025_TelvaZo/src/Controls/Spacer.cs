/*
 * Layout filler that carries only a background color, which defaults to Empty, and exposes its
 * host through IThemeControl.
 */
namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Spacer", Info = "Spacer control fills an empty space inside a frame.", Icon = "Spacer.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  public class Spacer : TelvaZo.Common.ControlBase, BOSCommon.Interfaces.IThemeControlOther, BOSCommon.Interfaces.IThemeControl, System.Runtime.Serialization.ISerializable
  {
    public Spacer() { }

    public Spacer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      base.OnCreate();
      // Empty by default, so no background is set unless one is chosen.
      this.BackColor = BOSCommon.Drawing.Color.Empty;
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.SpacerControl";
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Back Color", Category = "\tAppearance", Description = "Control's background color.")]
    public BOSCommon.Drawing.Color BackColor { get; set; }

    /// <summary>
    /// IThemeControl.Host reads and writes the same Host as the class.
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
