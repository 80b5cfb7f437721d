/*
 * Button that runs a function of the controlled object with a stored parameter list. RepeatTimeout
 * clamps its values so a repeat interval is either 0 or at least 100 ms. OnInit passes the stored
 * parameters through the function reference and keeps the list it returns.
 */
using BOSCommon.Object.Attributes;
using System.Collections.Generic;

namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Run Function", Info = "Control for executing controlled object's functions. Can be configured to show a confirmation dialog before function execution.", Icon = "RunFunction.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  public class RunFunction : TelvaZo.Common.ButtonBase, TelvaZo.Common.IFunctionControl
  {
    public RunFunction() { }

    public RunFunction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    private int mRepeatTimeout;

    protected override void OnCreate()
    {
      base.OnCreate();
      this.Image = new BOSCommon.References.ImageReference("RunFunction.svg");
      // Set on the field directly, bypassing the clamping in the setter.
      this.mRepeatTimeout = 0;
      this.ObjectFunction = new TelvaZo.References.ThemeFunctionReference();
      this.Parameters = new List<object>();
    }

    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.RunFunctionControl";
      }
    }

    [SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ButtonSettable
    {
      get
      {
        return true;
      }
    }

    [SettingInfo(DisplayName = "Function", Description = "Object's function controlled by this user control.", TemplateIgnore = true, OldSerName = "CMObjectFunctionName")]
    public TelvaZo.References.ThemeFunctionReference ObjectFunction { get; set; }

    [SettingInfo(DisplayName = "Parameters", Editor = "Theme.TypeEditors.FunctionParametersTypeEditor")]
    public List<object> Parameters { get; set; }

    [SettingInfo(DisplayName = "Repeat Timeout", Category = "Repeat", Description = "Timeout in ms for repeated function call. Minimum value is 100 ms. Value 0 disables the repeated operation.", OldSerName = "mRepeatTimeout")]
    public int RepeatTimeout
    {
      get
      {
        return this.mRepeatTimeout;
      }
      set
      {
        // For example, 50 becomes 100, 0 or -5 become 0, and 250 stays 250.
        if (value > 0 && value < 100)
          this.mRepeatTimeout = 100;
        else if (value < 1)
          this.mRepeatTimeout = 0;
        else
          this.mRepeatTimeout = value;
      }
    }

    protected override void OnInit()
    {
      base.OnInit();
      // The stored list is replaced by whatever GetFunctionParameters returns for it.
      this.Parameters = this.ObjectFunction.GetFunctionParameters(this.Parameters);
    }

    /// <summary>
    /// IFunctionControl.Host reads and writes the inherited Host.
    /// </summary>
    BOSCommon.Node.Common.NodeHost TelvaZo.Common.IFunctionControl.Host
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
