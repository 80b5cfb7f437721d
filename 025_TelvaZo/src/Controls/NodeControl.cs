/*
 * Embeds the control held by a linked node-control node. OnInit builds that inner control before
 * base init runs, taking the referenced node's first control from either the live node object or
 * its "Controls" setting. The inner control then gets this control's ID and size and is
 * initialised with this control's host and holder. SetText is a static helper that puts text on a
 * frame's title or on a button, and the explicit Host members map both interfaces onto the one
 * Host property.
 */
namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Node Control", Info = "Control displaying the linked Node Control.", Icon = "TextValue.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  public class NodeControl : TelvaZo.Common.ControlBase, TelvaZo.Common.IObjectControl, BOSCommon.Interfaces.IThemeControlAutomatic, BOSCommon.Interfaces.IThemeControl, System.Runtime.Serialization.ISerializable
  {
    public NodeControl() { }

    public NodeControl(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      base.OnCreate();
      this.CMObject = new TelvaZo.References.ThemeObjectReference();
      // A zero size means not set yet, so CreateControl adopts the inner control's size.
      this.Location = new BOSCommon.Drawing.Point(0, 0);
      this.Size = new BOSCommon.Drawing.Size(0, 0);
      this.Text = "";
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.NodeControl";
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Object", Description = "Object controlled by this user control.")]
    public TelvaZo.References.ThemeObjectReference CMObject { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true)]
    public string Text { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo]
    public override BOSCommon.Drawing.Size Size { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true)]
    public TelvaZo.Common.ControlBase Control { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Source", Editor = "Theme.TypeEditors.NodeControlLinkTypeEditor", TemplateIgnore = true)]
    public string EditSource
    {
      get
      {
        // Null when no object reference exists.
        return this.CMObject?.ObjectName;
      }
    }

    public string ControlName { get; set; }
    protected override void OnInit()
    {
      // Runs first, so Control is already built when base initialisation runs.
      this.CreateControl();
      base.OnInit();
    }

    private void CreateControl()
    {
      TelvaZo.Nodes.NodeControlNode nodeControlNode;
      // Only a referenced host whose node type matches this exact type string is used. Any other
      // reference leaves Control unset.
      if (this.CMObject?.ReferencedHost == null || this.CMObject.ReferencedHost.NodeObjectType != "TelvaZo.Nodes.NodeControlNode, TelvaZo")
        return;
      // With no Config, the control comes from the node object through GetObjectClone. Otherwise
      // it is read from the "Controls" setting. Either way, only the first control is used.
      if (this.Host.Config == null)
      {
        nodeControlNode = this.CMObject.ReferencedHost.NodeObject as TelvaZo.Nodes.NodeControlNode;
        if (nodeControlNode != null && nodeControlNode.Controls.Count > 0)
          this.Control = (TelvaZo.Common.ControlBase) BOSCommon.Helpers.ByteArrayUtil.GetObjectClone(nodeControlNode.Controls[0]);
      }
      else
      {
        // The cast throws when the setting holds another type. A null setting or an empty list
        // leaves Control unset.
        System.Collections.Generic.List<BOSCommon.Interfaces.IThemeControl> setting = (System.Collections.Generic.List<BOSCommon.Interfaces.IThemeControl>) this.CMObject.ReferencedHost.GetSetting("Controls");
        if (setting?.Count > 0)
          this.Control = (TelvaZo.Common.ControlBase) setting[0];
      }
      if (this.Control == null)
        return;
      // The inner control shares this control's ID.
      this.Control.ID = this.ID;
      // A 0x0 size takes the inner control's size. Any other size is pushed down to the inner
      // control on the next line.
      if (this.Size.Width == 0 && this.Size.Height == 0)
        this.Size = this.Control.Size;
      this.Control.Size = this.Size;
      this.Control.Init(this.Host, (BOSCommon.Node.Object.HostObject) this.Holder);
    }

    /// <summary>
    /// A frame with a title gets the text as its title. An untitled frame passes the text to its
    /// first child if that child is a ButtonBase. Other buttons get the text directly, and anything
    /// else is ignored.
    /// </summary>
    public static void SetText(BOSCommon.Interfaces.IThemeControl ctrl, string text)
    {
      TelvaZo.Controls.Frame frame = ctrl as TelvaZo.Controls.Frame;
      if (frame != null)
      {
        if (frame.TitleHeight > 0)
        {
          frame.Text = text;
        }
        else
        {
          if (frame.Controls.Count <= 0 || !(frame.Controls[0] is TelvaZo.Common.ButtonBase))
            return;
          ((TelvaZo.Common.ButtonBase) frame.Controls[0]).Text = text;
        }
      }
      else
      {
        if (!(ctrl is TelvaZo.Common.ButtonBase))
          return;
        ((TelvaZo.Common.ButtonBase) ctrl).Text = text;
      }
    }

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
