/*
 * Always-settable button bound to an object reference. On init it takes its image from the
 * referenced node object when that object is a DorroFen.User.
 */
namespace TelvaZo.Controls
{
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "User", Info = "", Icon = "ThemeClock.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  [System.Serializable]
  public class User : TelvaZo.Common.ButtonBase, TelvaZo.Common.IObjectControl
  {
    public User() { }

    public User(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    /// <summary>
    /// Always reports the button as settable.
    /// </summary>
    public override bool ButtonSettable
    {
      get
      {
        return true;
      }
    }

    protected override void OnCreate()
    {
      base.OnCreate();
      this.CMObject = new TelvaZo.References.ThemeObjectReference();
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.UserControl";
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Object", Description = "Object controlled by this user control.")]
    public TelvaZo.References.ThemeObjectReference CMObject { get; set; }

    protected override void OnInit()
    {
      base.OnInit();
      // A missing reference, host or node object, or a node object of another type, sets Image to
      // null and replaces any image held before.
      this.Image = (this.CMObject?.ReferencedHost?.NodeObject as DorroFen.User)?.Image;
    }

    /// <summary>
    /// IObjectControl.Host reads and writes the same Host as the class.
    /// </summary>
    BOSCommon.Node.Common.NodeHost TelvaZo.Common.IObjectControl.Host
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
