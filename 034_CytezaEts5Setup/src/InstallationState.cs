namespace Cyteza.Ets5.Setup
{
  public enum InstallationState
  {
    /// <summary>
    /// Waiting for the install launch condition state to be set.
    /// </summary>
    Initializing,

    /// <summary>
    /// Ready to install the bundle.
    /// </summary>
    DetectedAbsent,

    /// <summary>
    /// Ready to uninstall the bundle.
    /// </summary>
    DetectedPresent,

    /// <summary>
    /// Bundle has detected different version, need consent to proceed with an uninstall or install another version.
    /// </summary>
    DetectedDifferentVersion,

    /// <summary>
    /// Bundle is being applied.
    /// </summary>
    Applying,

    /// <summary>
    /// Bundle successfully applied,
    /// </summary>
    Applied,

    /// <summary>
    /// Bundle failed to be applied.
    /// </summary>
    Failed,

    /// <summary>
    /// Bundle needs a reboot.
    /// </summary>
    RebootRequired,

    /// <summary>
    /// Present but no license command.
    /// </summary>
    NoLicense,
  }
}
