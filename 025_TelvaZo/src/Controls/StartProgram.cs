/*
 * Button that holds launch settings for each client platform: a Windows program with arguments and
 * a working directory, an Android program name or URL, an iOS URL and a browser URL. Each platform
 * group has its own enable setting. OnCreate disables every platform and sets the text settings it
 * assigns to empty strings.
 */
namespace TelvaZo.Controls
{
  [System.Serializable]
  [BOSCommon.Helpers.Namespace.ControlInfo(DisplayName = "Start Program", Info = "Starts a program on client device.", Icon = "RunProgram.svg", Parents = "BOSTheme.Controls.Frame, BOSTheme; BOSTheme.Nodes.PanelNode, BOSTheme")]
  public class StartProgram : TelvaZo.Common.ButtonBase, BOSCommon.Interfaces.IThemeControlOther, BOSCommon.Interfaces.IThemeControl, System.Runtime.Serialization.ISerializable
  {
    public StartProgram() { }

    public StartProgram(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
    {
    }
    protected override void OnCreate()
    {
      base.OnCreate();
      // Each platform starts disabled and must be enabled on its own.
      this.WinEnable = false;
      this.WinProgramName = "";
      this.WinProgramArguments = "";
      this.WinWorkingDirectory = "";
      // Android uses the AndroidProgStartEnable enum instead of a bool, starting at False.
      this.AndroidEnable = AndroidProgStartEnable.False;
      this.AndroidProgramName = "";
      this.IOSEnable = false;
      this.IOSUrl = "";
      this.BrowserEnable = false;
      this.BrowserUrl = "";
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override bool ButtonSettable
    {
      get
      {
        // Always reports the button as settable, whichever platforms are enabled.
        return true;
      }
    }

    [BOSCommon.Object.Attributes.SettingInfo(Hidden = true, ClientOnly = true)]
    public override string UIControlType
    {
      get
      {
        return "BOSTheme.Controls.StartProgramControl";
      }
    }

    /// <summary>
    /// The Category strings group these settings per platform in the settings editor.
    /// </summary>
    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Win Enable", Category = "bOS Client Windows", Description = "Enable this button on bOS Client for Windows.")]
    public bool WinEnable { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Win Program Name", Category = "bOS Client Windows", Description = "Name of the windows program to start.")]
    public string WinProgramName { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Win Program Arguments", Category = "bOS Client Windows", Description = "Arguments for the program.")]
    public string WinProgramArguments { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Win Working Directory", Category = "bOS Client Windows", Description = "Working directory.")]
    public string WinWorkingDirectory { get; set; }

    /// <summary>
    /// Unlike the other platforms, this enable setting is an enum and not a bool.
    /// </summary>
    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Android Enable", Category = "bOS Client Android", Description = "Enable this button on bOS Client for Android.")]
    public AndroidProgStartEnable AndroidEnable { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Android Program Name", Category = "bOS Client Android", Description = "Name of the android program to start.")]
    public string AndroidProgramName { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Android Url", Category = "bOS Client Android", Description = "Open URL in Android.")]
    public string AndroidUrl { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "IOS Enable", Category = "bOS Client iOS", Description = "Enable this button on bOS Client for iOS.")]
    public bool IOSEnable { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "IOS Url", Category = "bOS Client iOS", Description = "Open URL in iOS")]
    public string IOSUrl { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Browser Enable", Category = "bOS Client Web Browser", Description = "Enable this button on web browser.")]
    public bool BrowserEnable { get; set; }

    [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Browser Url", Category = "bOS Client Web Browser", Description = "Open URL in web wrowser.")]
    public string BrowserUrl { get; set; }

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
