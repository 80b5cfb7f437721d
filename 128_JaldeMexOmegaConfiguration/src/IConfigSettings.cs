/*
 * Declares the settings contract that other code reads for folder paths, file names, extensions,
 * key strings, the floor limit and a default version. Three values can also be set: the working mode,
 * the product edition, whose enums are declared below, and whether usage tracking is on.
 */
using System;

namespace JaldeMex.Omega.Configuration
{
    public interface IConfigSettings
    {
        string ZipFileExtension { get; }

        string JaldeMexFolder { get; }



        string ProjectsFolder { get; }

        string BackupFolder { get; }

        string MetadataFileExtensionOmd { get; }

        string MetadataFileExtensionOpf { get; }

        string CountryCatalogFileName { get; }

        string PreferencesFileName { get; }

        string PreferencesUpdateFileName { get; }

        string UserProfileFileName { get; }

        string JalnetixLogFolderName { get; }

        string LogFileName { get; }



        /// <summary>
        /// A plain int, so this contract sets no range; the value comes from the implementation.
        /// </summary>
        int MaxFloors { get; }

        string CatalogVersionFileName { get; }

        string ConfigFolderName { get; }

        string GlobalAESKey { get; }

        string PasswordAESKey { get; }

        string UserDataFolder { get; }

        string ETSFolder { get; }

        string ETSLogFileName { get; }

        string SoftwareDocumentFolderPath { get; }

        string ThirdPartyDevicesFolderPath { get; }

        string ThirdPartyDevicesDraftFolderPath { get; }

        string OmegaProjectFolderPath { get; }

        string CatalogFolderPath { get; }

        string FirmwareImagesFolderPath { get; }

        string DevicesCatalogFolderPath { get; }

        string LoadsCatalogFolderPath { get; }

        string CountryCatalogFolderPath { get; }

        Version DefaultApplicationVersion { get; }

        bool IsIntegratorVersion { get; }

        /// <summary>
        /// The editions for installers; there is no C-Bus edition here, so it follows
        /// IsIntegratorVersion.
        /// </summary>
        bool IsCBusOrIntegratorVersion { get; }

        /// <summary>
        /// Whether the user agreed to usage tracking; off until set.
        /// </summary>
        bool IsTrackingEnabled { get; set; }

        /// <summary>
        /// ApplicationMode, SoftwareProduct and IsTrackingEnabled are the only members with setters, so
        /// through this interface callers can change only these three.
        /// </summary>
        ApplicationMode ApplicationMode { get; set; }

        SoftwareProduct SoftwareProduct { get; set; }

        string SoftwareProductName { get; }
    }

    /// <summary>
    /// Values are numbered from 0 in declaration order, so Lite is default(SoftwareProduct), and
    /// reordering would change the underlying numbers.
    /// </summary>
    public enum SoftwareProduct
    {
        Lite,
        Expert,
        Student
    }

    /// <summary>
    /// Normal is 0, so it is the value of any ApplicationMode left unset.
    /// </summary>
    public enum ApplicationMode
    {
        Normal,
        Draft,
        Designer,
        Configuration,
        ECMode,
    }
}
