/*
 * Holds one user's preference values, with defaults taken from the current culture, the clock and
 * the build configuration, and can be cloned from another instance. Only the four mode flags raise
 * property-change notifications, so bound views refresh when those toggles change but not when the
 * name, language, catalog or company name is edited. Language and Catalog substitute defaults at
 * read time when their stored field is null or empty, so the stored field and the returned value
 * can differ.
 */
using System.Xml.Serialization;
using ets6.Engineering;
using Newtonsoft.Json;
using Zallanex;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.AppPreferences.Resources;
using JaldeMex.Omega.Configuration;
using System;
using System.Globalization;

namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
    public class PreferencesUser : NotifyPropertyChangedBase
    {
        #region Methods : Access Properties

        /// <summary>
        /// The parameterless constructor fills this with a fresh GUID string, while the copy
        /// constructor keeps the source's value, so a clone carries the same id.
        /// </summary>
        private string userId;


        private string userName;

        private int lastConnexion;


        private int spares;

        /// <summary>
        /// Stays Unknown until a scheme is assigned, and the copy constructor carries it over to
        /// clones.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GroupAddressSchemeEnum GroupAddressScheme { get; set; } = GroupAddressSchemeEnum.Unknown;

        private string language;

        private string catalog;

        private string companyName;

        private PreferencesUnusableGroupAddress unusableGroupAddress;

        private bool showAdminMode;


        private bool showTeacherMode;

        private bool daliFeatureEnabled;

        #endregion
        /// <summary>
        /// The GUID identifying the user
        /// This is an anonymous GUID, it has nothing to do with the user personal informations
        /// </summary>
       
        public string UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }
        /// <summary>
        /// User name, can be modified by the user, no matter if it is physically the same user
        /// </summary>
       
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }
        /// <summary>
        /// Time in seconds since 1970 of the last installer exec on this PC by this user
        /// </summary>
       
        public int LastConnexion
        {
            get { return this.lastConnexion; }
            set { this.lastConnexion = value; }
        }
        /// <summary>
        /// Just to be sure to avoid refactoring
        /// </summary>
        
        public int Spares
        {
            get { return this.spares; }
            set { this.spares = value; }
        }
        /// <summary>
        /// Last selected group address scheme
        /// </summary>
        public string SelectedGrpAddressScheme
        {
            get { return this.selectedGrpAddressScheme; }
            set { this.selectedGrpAddressScheme = value; }
        }
        private string selectedGrpAddressScheme;

        #region Advanced mode
        /// <summary>
        /// Show advanced settings for engineering
        /// </summary>
        public bool AdvancedParametersEnabled
        {
            get { return this.advancedParametersEnabled; }
            set
            {
                this.advancedParametersEnabled = value;
                // Raised on every set, even when the new value equals the old one.
                this.OnPropertyChanged("AdvancedParametersEnabled");
            }
        }
        private bool advancedParametersEnabled;
        #endregion

        #region Language - Culture - Catalog - Country

        /// <summary>
        /// User culture
        /// </summary>
        public string Language
        {
            get
            {
                // Null and empty are treated alike, and either returns the default language's
                // culture string while the field itself keeps what was set.
                return (language != null && !string.Empty.Equals(language)) ? language : (JaldeMex.Omega.AppPreferences.AppSettings.Language.DefaultLanguage.ToCulture());
            }
            set { this.language = value; }
        }
        /// <summary>
        /// User selecter portfolio
        /// </summary>
        public string Catalog
        {
            get
            {
                // Null or empty falls back to the code string of Country.All, so callers never
                // receive an empty catalog from this getter.
                return (catalog != null && !string.Empty.Equals(catalog)) ? catalog : (Country.All.ToCode().ToString());
            }
            set { this.catalog = value; }
        }

        #endregion

        #region – User’s company name

        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
            set
            {
                this.companyName = value;
            }
        }

        public PreferencesUnusableGroupAddress UnusableGroupAddress
        {
            get { return this.unusableGroupAddress; }
            set { this.unusableGroupAddress = value; }
        }
        #endregion

        #region Other Modes
        /// <summary>
        /// Show administrator mode
        /// </summary>
        public bool ShowAdminMode
        {
            get { return this.showAdminMode; }
            set
            {
                this.showAdminMode = value;
                this.OnPropertyChanged("ShowAdminMode");
            }
        }

        public bool ShowTeacherMode
        {
            get { return this.showTeacherMode; }
            set
            {
                this.showTeacherMode = value;
                this.OnPropertyChanged("ShowTeacherMode");
            }
        }

        public bool DaliFeatureEnabled
        {
            get { return daliFeatureEnabled; }
            set
            {
                // Unlike the other mode setters, this one notifies only on a real change, so
                // repeated sets of the same value stay silent.
                if (daliFeatureEnabled != value)
                {
                    daliFeatureEnabled = value;
                    OnPropertyChanged("DaliFeatureEnabled");
                }
            }
        }


        #endregion

        /// <summary>
        /// Builds the defaults for a user with no saved preferences.
        /// </summary>
        public PreferencesUser()
        {
            this.userId = Guid.NewGuid().ToString();
            this.userName = "none";
            // Whole seconds since 1970-01-01 UTC, truncated by the int cast, so a start at
            // 1970-01-02 00:00:30 UTC stores 86430.
            this.lastConnexion = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            this.spares = 0;
            this.language = CultureInfo.CurrentUICulture.Name;
            // The catalog comes from CurrentCulture, while the language comes from
            // CurrentUICulture, so the two can point at different regions.
            this.catalog = Country.GetCountryFromCulture(CultureInfo.CurrentCulture.ToString()).ToCode().ToString();
            this.unusableGroupAddress = new PreferencesUnusableGroupAddress();
            this.showAdminMode = false;
            this.showTeacherMode = false;
            this.companyName = Resources_Preferences.txtDefaultCompanyName;
            // Advanced settings start enabled exactly when the build is the integrator version.
            this.advancedParametersEnabled = ConfigSettings.IsIntegratorVersion;
            this.daliFeatureEnabled = false;
        }

        /// <summary>
        /// Reads the source's raw fields rather than its properties, so an empty language or
        /// catalog stays empty and keeps its read-time fallback; a null argument throws
        /// NullReferenceException at the first field read.
        /// </summary>
        public PreferencesUser(PreferencesUser preferenceUser)
        {
            this.userId = preferenceUser.userId;
            this.userName = preferenceUser.userName;
            this.lastConnexion = preferenceUser.lastConnexion;
            this.spares = preferenceUser.spares;
            this.GroupAddressScheme = preferenceUser.GroupAddressScheme;
            this.language = preferenceUser.language;
            this.catalog = preferenceUser.catalog;
            // A new PreferencesUnusableGroupAddress is built from the source's, so the clone holds
            // its own instance rather than the same reference.
            this.unusableGroupAddress = new PreferencesUnusableGroupAddress(preferenceUser.unusableGroupAddress);
            // A null or empty company name is replaced by the default resource text, so a clone
            // never carries an empty name.
            this.CompanyName = string.IsNullOrEmpty(preferenceUser.CompanyName) ? Resources_Preferences.txtDefaultCompanyName : preferenceUser.CompanyName;
            this.advancedParametersEnabled = preferenceUser.advancedParametersEnabled;
            this.daliFeatureEnabled = preferenceUser.daliFeatureEnabled;
            this.showAdminMode = preferenceUser.showAdminMode;
            this.showTeacherMode = preferenceUser.showTeacherMode;
            this.selectedGrpAddressScheme = preferenceUser.selectedGrpAddressScheme;
        }
    }
}
