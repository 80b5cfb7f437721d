/*
 * Defines a button-link control that gives itself an icon and a default 120 by 40 size when
 * created, and names the client control type used to show it.
 */
namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Panel Link", Info = "Control that links to another panel in current theme.", Icon = "PanelLink.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  public class PanelLink : TelvaZo.Common.ButtonLink
  {
    public PanelLink() { }

    /// <summary>
    /// Restores state entirely through the base class, since this type adds no fields.
    /// </summary>
    public PanelLink(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      // Runs first so the image and size set below replace any values the base assigns.
      base.OnCreate();
      this.Image = new BOSCommon.References.ImageReference("PanelLink.svg");
      this.Size = new BOSCommon.Drawing.Size(120, 40);
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.PanelLinkControl";
      }
    }
  }
}
