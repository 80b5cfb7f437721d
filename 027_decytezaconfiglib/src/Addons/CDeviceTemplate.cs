/*
 * Describes a device-template addon: its slots, parameters, channels, functions, sub-template
 * names and display settings, held in lists the caller fills through the read-only list
 * properties. Installing runs the base Addon install and, on success, copies the template's
 * conversions.xml into a shared transform folder two levels above FilePath, prefixing the copy
 * with InternalID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace de.cyteza.config_lib.Addons
{
  public class CDeviceTemplate : Addon
  {
    /// <summary>
    /// Relative to FilePath, so the transform folder sits two directories above the template
    /// folder.
    /// </summary>
    private const string TransformDirectory = @"..\..\transform";
    private const string ConversionsFile = "conversions.xml";
    private List<CTemplateSlot> slots = new List<CTemplateSlot>();
    private List<CTemplateParameter> parameters = new List<CTemplateParameter>();
    private List<TemplateChannel> channels = new List<TemplateChannel>();
    private List<FunctionType> functions = new List<FunctionType>();

    private List<string> subTemplates = new List<string>();

    private string tplName = string.Empty;
    private string folderPath = string.Empty;
    private string functionKey;
    private string folderKey;
    private string defaultSymbol;
    private bool hasTimer;

    private TrackingType trackingType;

    /// <summary>
    /// Every template is registered as AddonType.Template and starts with tracking set to none.
    /// </summary>
    public CDeviceTemplate()
    {
      base.AddonType = AddonType.Template;
      this.TrackingType = TrackingType.none;
    }

    public List<CTemplateSlot> Slots
    {
      get { return this.slots; }
    }
    public List<CTemplateParameter> Parameters
    {
      get { return this.parameters; }
    }
    public List<TemplateChannel> Channels
    {
      get { return this.channels; }
    }

    public List<FunctionType> Functions
    {
      get { return this.functions; }
    }

    public string TplName
    {
      get { return this.tplName; }
      set { tplName = value; }
    }

    public bool HasTimer
    {
      get { return hasTimer; }
      set { this.hasTimer = value; }
    }

    /// <summary>
    /// True only when at least one sub-template name has been added to SubTemplates.
    /// </summary>
    public bool HasSubTpl
    {
      get { return subTemplates != null && subTemplates.Count > 0; }
    }

    public bool HasChannelDefinition
    {
      get { return channels != null && channels.Count > 0; }
    }

    public List<string> SubTemplates
    {
      get { return subTemplates; }
    }

    public string FunctionKey
    {
      get { return functionKey; }
      set { functionKey = value; }
    }

    public string FolderKey
    {
      get { return folderKey; }
      set { folderKey = value; }
    }

    public string FolderPath
    {
      get { return folderPath; }
      set { folderPath = value; }
    }

    public string DefaultSymbol
    {
      get { return defaultSymbol; }
      set { defaultSymbol = value; }
    }

    public TrackingType TrackingType
    {
       get { return trackingType; }
       set { trackingType = value; }
    }

    /// <summary>
    /// A failed copy is shown in a message box and logged but does not change the result; only the
    /// base install decides what is returned.
    /// </summary>
    public override bool Install(string srcFile, string srcPath, string destData, string destSrc)
    {
      bool success = base.Install(srcFile, srcPath, destData, destSrc);

      if (success)
      {
        try
        {
          string transformFile = Path.Combine(FilePath, ConversionsFile);

          if (File.Exists(transformFile))
          {
            // Overwrites any earlier copy for the same InternalID.
            string destfile = GetConversionsFile();

            // copy conversions file
            File.Copy(transformFile, destfile, true);
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(string.Format(CTranslate.Lng.Translate("#msg.system.copy.error"), ex.Message), CTranslate.Lng.Translate("#msg.error"));
          CLog.Error.Log(ex);
        }
      }

      return success;
    }

    /// <summary>
    /// Counts parameters whose isVisible flag is set; returns 0 when there are none.
    /// </summary>
    public int VisibleParamsCount()
    {
      int noVisible = 0;
      foreach (var item in this.Parameters)
      {
        if (item.isVisible)
        {
          noVisible++;
        }
      }
      return noVisible;
    }

    internal string GetConversionsFile()
    {
      // For FilePath C:\a\b\c and InternalID X this gives
      // C:\a\b\c\..\..\transform\X_conversions.xml, which resolves to C:\a\transform.
      return Path.Combine(Path.Combine(FilePath, TransformDirectory), this.InternalID + "_" + ConversionsFile); // e.g. ..\..\transform\{InternalID}_conversions.xml
    }
  }
}
