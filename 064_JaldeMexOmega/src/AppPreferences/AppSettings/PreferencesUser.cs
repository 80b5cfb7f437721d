/*
 * Defines the group-address scheme choice and the per-user preference record. A new
 * PreferencesUser takes its defaults from the current cultures, the localized company name and the
 * platform configuration resolved through DIHelper. The copy constructor copies stored values
 * without going through that container. Some properties notify bindings on every set, some only on
 * a real change, and the rest never, so only the notifying ones refresh a bound view.
 */
using JaldeMex.Omega.AppPreferences.Resources;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Infrastructure;
using System;
using System.Globalization;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
  /// <summary>
  /// Unknown is -1 and is the starting value of GroupAddressScheme.
  /// </summary>
  public enum GroupAddressSchemeEnum
  {
    Unknown = -1,
    Incremental = 0,
    Structured = 1,
    Undefined = Unknown,
    None = 2,
  };
}

namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
  public class PreferencesUser : NotifyPropertyChangedBase
  {
    #region private fields

    private string userId;
    private string userName;
    private int lastConnexion;
    private int spares;
    private string language;
    private string catalog;
    private string companyName;
    private PreferencesUnusableGroupAddress unusableGroupAddress;
    private bool showAdminMode;
    private bool showTeacherMode;
    private bool hybridSimulatorEnabled;
    private bool garbageCollectorEnabled;
    private bool designDebugPanelEnabled;
    private string selectedGrpAddressScheme;
    private bool advancedParametersEnabled;
    private string refreshToken;
    private bool _remoteMaintenanceInterfaceEnabledMessageBox;
    private bool _remoteMaintenanceQuickStartGuide;

    #endregion private fields

    /// <summary>
    /// These plain setters raise no PropertyChanged, so a view bound to them does not refresh when
    /// they change.
    /// </summary>
    public string UserId { get => userId; set => userId = value; }
    public string UserName { get => userName; set => userName = value; }
    public int LastConnexion { get => lastConnexion; set => lastConnexion = value; }
    public int Spares { get => spares; set => spares = value; }
    public string SelectedGrpAddressScheme { get => selectedGrpAddressScheme; set => selectedGrpAddressScheme = value; }

    public bool AdvancedParametersEnabled { get => advancedParametersEnabled; set { advancedParametersEnabled = value; OnPropertyChanged(nameof(AdvancedParametersEnabled)); } }
    public string Language 
    { 
      get
      {
        // The type is written out in full because, inside this class, Language names this
        // property; a null or empty stored value reads as the default culture but is never written
        // back.
        return (string.IsNullOrEmpty(language)) ? JaldeMex.Omega.AppPreferences.AppSettings.Language.DefaultLanguage.ToCulture() : this.language; 
      }
      set => this.language = value; 
    }
    public string Catalog 
    { 
      get 
      {
        // An empty value reads as "ALL", the code of Region.Default.
        return (string.IsNullOrEmpty(catalog)) ? Region.Default.AsRegionCode.ToString() : catalog;
      } 
      set => catalog = value; 
    }
    public string CompanyName { get => companyName; set => companyName = value; }
    public PreferencesUnusableGroupAddress UnusableGroupAddress { get => unusableGroupAddress; set => unusableGroupAddress = value; }
    public bool ShowAdminMode { get => showAdminMode; set { showAdminMode = value; OnPropertyChanged(nameof(ShowAdminMode)); } }
    public bool ShowTeacherMode { get => showTeacherMode; set { showTeacherMode = value; OnPropertyChanged(nameof(ShowTeacherMode)); } }

    /// <summary>
    /// These three notify only on a real change, while AdvancedParametersEnabled and the two Show
    /// flags above notify on every set, even with an equal value.
    /// </summary>
    public bool HybridSimulatorEnabled { get => hybridSimulatorEnabled; set { if (hybridSimulatorEnabled != value) { hybridSimulatorEnabled = value; OnPropertyChanged(nameof(HybridSimulatorEnabled)); } } }

    public bool GarbageCollectorEnabled { get => garbageCollectorEnabled; set { if (garbageCollectorEnabled != value) { garbageCollectorEnabled = value; OnPropertyChanged(nameof(GarbageCollectorEnabled)); } } }

    public bool DesignDebugPanelEnabled { get => designDebugPanelEnabled; set { if (designDebugPanelEnabled != value) { designDebugPanelEnabled = value; OnPropertyChanged(nameof(DesignDebugPanelEnabled)); } } }

    public string RefreshToken { get => refreshToken; set => RaiseAndSetIfChanged(ref refreshToken, value, nameof(RefreshToken)); }
    public bool RemoteMaintenanceInterfaceEnabledMessageBox { get => _remoteMaintenanceInterfaceEnabledMessageBox; set => RaiseAndSetIfChanged(ref _remoteMaintenanceInterfaceEnabledMessageBox, value, nameof(RemoteMaintenanceInterfaceEnabledMessageBox)); }
    public bool RemoteMaintenanceQuickStartGuide { get => _remoteMaintenanceQuickStartGuide; set => RaiseAndSetIfChanged(ref _remoteMaintenanceQuickStartGuide, value, nameof(RemoteMaintenanceQuickStartGuide)); }

    /// <summary>
    /// A JSON null for this property is skipped on reading, leaving Unknown in place.
    /// </summary>
    [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public GroupAddressSchemeEnum GroupAddressScheme { get; set; } = GroupAddressSchemeEnum.Unknown;
    

    /// <summary>
    /// Default constructor
    /// </summary>
    public PreferencesUser()
		{
      // Its integrator flag sets the starting AdvancedParametersEnabled; fields are assigned
      // directly below, so no PropertyChanged fires during construction.
      IConfigSettings myPlatformAppSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
      this.userId = Guid.NewGuid().ToString();
      this.userName = "none";
			// Whole seconds since the Unix epoch in UTC; the cast drops the fraction.
			this.lastConnexion = (int)(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1))).TotalSeconds;
			this.spares = 0;
			// Language follows the UI culture while catalog follows the formatting culture, so
			// they can differ: UI en-US with format de-CH gives language "en-US" and catalog "CH",
			// and an unmapped culture gives "ALL".
			this.language = CultureInfo.CurrentUICulture.Name;
      this.catalog = Region.GetRegionFromCulture(CultureInfo.CurrentCulture.ToString()).AsRegionCode.ToString();
      this.unusableGroupAddress = new PreferencesUnusableGroupAddress();
      this.showAdminMode = false;
      this.showTeacherMode = false;
      this.companyName = Resources_Preferences.txtDefaultCompanyName;
      this.advancedParametersEnabled = myPlatformAppSettings.IsIntegratorVersion;
      this._remoteMaintenanceInterfaceEnabledMessageBox = true;
      this._remoteMaintenanceQuickStartGuide = true;
      
		}

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="preferenceUser"></param>
    public PreferencesUser(PreferencesUser preferenceUser)
    {
      // The mode flags, debug switches, SelectedGrpAddressScheme and both remote-maintenance flags
      // take the source's values.
      this.userId = preferenceUser.userId;
      this.userName = preferenceUser.userName;
      this.lastConnexion = preferenceUser.lastConnexion;
      this.spares = preferenceUser.spares;
      this.GroupAddressScheme = preferenceUser.GroupAddressScheme;
      // Private fields are read directly, so an empty language or catalog is copied as empty and
      // the getters' fallbacks still apply to the copy.
      this.language = preferenceUser.language;
      this.catalog = preferenceUser.catalog;
      // A new range object, so editing one user's range leaves the other's alone; a null range in
      // the source throws here.
      this.unusableGroupAddress = new PreferencesUnusableGroupAddress(preferenceUser.unusableGroupAddress);      
      // An empty company name is replaced by the localized default rather than copied.
      this.companyName = string.IsNullOrEmpty(preferenceUser.CompanyName) ? Resources_Preferences.txtDefaultCompanyName : preferenceUser.CompanyName;
      this.advancedParametersEnabled = preferenceUser.advancedParametersEnabled;
      this.refreshToken = preferenceUser.refreshToken;
      this.showAdminMode = preferenceUser.showAdminMode;
      this.showTeacherMode = preferenceUser.showTeacherMode;
      this.hybridSimulatorEnabled = preferenceUser.hybridSimulatorEnabled;
      this.garbageCollectorEnabled = preferenceUser.garbageCollectorEnabled;
      this.designDebugPanelEnabled = preferenceUser.designDebugPanelEnabled;
      this.selectedGrpAddressScheme = preferenceUser.selectedGrpAddressScheme;
      this._remoteMaintenanceInterfaceEnabledMessageBox = preferenceUser._remoteMaintenanceInterfaceEnabledMessageBox;
      this._remoteMaintenanceQuickStartGuide = preferenceUser._remoteMaintenanceQuickStartGuide;
    }
  }
}
