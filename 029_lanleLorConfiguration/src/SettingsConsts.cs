/*
 * Holds the string keys under which settings are stored and looked up, and composite format
 * patterns for rich text file names.
 */
namespace lanleLor.Configuration
{
    /// <summary>
    /// Constants only; a key's text must match the name of a setting element for a lookup through
    /// SettingsManager to find it.
    /// </summary>
    public static class SettingsConsts
    {
        public const string BrandingKey = "Brand";
        public const string UpdateDescriptionFileKey = "Update description file";
        public const string UpdateSourceLocationKey = "Update source location";
        public const string FirmwareUpdateSourceLocationKey = "FirmwareUpdateSourceLocation";
        /// <summary>
        /// RestoreDefaultSettings compares against this same literal text, so a reset leaves the
        /// language value untouched.
        /// </summary>
        public const string LanguageKey = "Presentation language";
        public const string IpUpdateReminderDismissedKey = "IpUpdateReminderDismissed";
        public const string UpdateSourceLocationDRAVEVIOKey = "Update source location DRAVEVIO";
        public const string UpdateSourceLocationMELMENEXKey = "Update source location MELMENEX";
        public const string UpdateSourceLocationZalrizaKey = "Update source location Zalriza";
        public const string UpdateSourceLocationQuasarioKey = "Update source location Quasario";
        public const string UpdateSourceLocationOEMKey = "Update source location OEM";
        public const string FirmwareUpdateSourceLocationDRAVEVIOKey = "FirmwareUpdateSourceLocationDRAVEVIO";
        public const string FirmwareUpdateSourceLocationMELMENEXKey = "FirmwareUpdateSourceLocationMELMENEX";
        public const string FirmwareUpdateSourceLocationZalrizaKey = "FirmwareUpdateSourceLocationZalriza";
        public const string FirmwareUpdateSourceLocationMelvetoKey = "FirmwareUpdateSourceLocationMelveto";
        public const string FirmwareUpdateSourceLocationQuasarioKey = "FirmwareUpdateSourceLocationQuasario";
        public const string FirmwareUpdateSourceLocationOEMKey = "FirmwareUpdateSourceLocationOEM";
        public const string UpdateTempDirectoryNameKey = "Update temp directory name";
        public const string UpdaterFolderNameKey = "Updater directory name";
        /// <summary>
        /// Has the same text as TelegramsPerSecond, so both constants address one setting.
        /// </summary>
        public const string RefreshRateKey = "Telegrams per second";
        public const string WasRecentlyUpdatedKey = "Was recently updated";
        public const string WindowStateNameKey = "WindowState";
        public const string WindowTopNameKey = "WindowTop";
        public const string WindowLeftNameKey = "WindowLeft";
        public const string WindowHeightNameKey = "WindowHeight";
        public const string WindowWidthNameKey = "WindowWidth";
        public const string ZoomNameKey = "Zoom";
        /// <summary>
        /// The two placeholders are filled by string.Format; for example, arguments "a" and "b"
        /// give TermsOfUse_a_b.rtf.
        /// </summary>
        public const string LicenseFilePattern = "TermsOfUse_{0}_{1}.rtf";
        /// <summary>
        /// Uses a dot, not an underscore, before the first placeholder: arguments "a" and "b" give
        /// Overview.a_b.rtf.
        /// </summary>
        public const string OverviewFilePattern = "Overview.{0}_{1}.rtf";
        public const string ChangelogFilePattern = "ReleaseNotes_{0}_{1}.rtf";
        public const string TestKey = "TestKey";
        public const string MaximumConnectionTimeKey = "Maximum connection time";
        /// <summary>
        /// Same literal as the one RestoreDefaultSettings skips, so resetting defaults keeps this
        /// value.
        /// </summary>
        public const string ShowLicense = "Show licence";
        public const string MaximumLogSize = "Maximum log size";
        public const string FPK = "FPK";
        public const string TelegramsPerSecond = "Telegrams per second";
        public const string EnableMasterReset = "EnableMasterReset";
    }
}
