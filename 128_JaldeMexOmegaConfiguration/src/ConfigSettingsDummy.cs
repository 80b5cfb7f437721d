/*
 * Implements IConfigSettings as a plain holder: every getter returns a private field, and nothing
 * here reads the string table, the file system or Windows special folders. Only ApplicationMode
 * and SoftwareProduct have setters, so those two are the only values a caller can change.
 */
using System;

namespace JaldeMex.Omega.Configuration
{
	public class ConfigSettingsDummy : IConfigSettings
	{
		public string ZipFileExtension
		{
			get
			{
				return this.zipFileExtension;
			}
		}

		public string JaldeMexFolder
		{
			get
			{
				return this.jaldeMexFolder;
			}
		}

		public string ProjectsFolder
		{
			get
			{
				return this.projectsFolder;
			}
		}

		public string BackupFolder
		{
			get
			{
				return this.backupFolder;
			}
		}

		public string MetadataFileExtensionOmd
		{
			get
			{
				return this.metadataFileExtensionOmd;
			}
		}

		public string MetadataFileExtensionOpf
		{
			get
			{
				return this.metadataFileExtensionOpf;
			}
		}

		public string CountryCatalogFileName
		{
			get
			{
				return this.countryCatalogFileName;
			}
		}

		public string PreferencesFileName
		{
			get
			{
				return this.preferencesFileName;
			}
		}

		public string PreferencesUpdateFileName
		{
			get
			{
				return this.preferencesUpdateFileName;
			}
		}

		public string UserProfileFileName
		{
			get
			{
				return this.userProfileFileName;
			}
		}

		public string JalnetixLogFolderName
		{
			get
			{
				return this.jalnetixLogFolderName;
			}
		}

		public string LogFileName
		{
			get
			{
				return this.logFileName;
			}
		}

		public int MaxFloors
		{
			get
			{
				// The field is never assigned in this class, so this returns 0 rather than the 10
				// that ConfigSettings reports.
				return this.maxFloors;
			}
		}

		public string CatalogVersionFileName
		{
			get
			{
				return this.catalogVersionFileName;
			}
		}

		public string ConfigFolderName
		{
			get
			{
				return this.configFolderName;
			}
		}

		public string GlobalAESKey
		{
			get
			{
				// Returns null like every string property here, because the readonly backing field
				// is never assigned; the environment services pass this key to their AES helpers
				// when this class is the one injected.
				return this.globalAESKey;
			}
		}

		public string PasswordAESKey
		{
			get
			{
				return this.passwordAESKey;
			}
		}

		public string UserDataFolder
		{
			get
			{
				return this.userDataFolder;
			}
		}

		public string ETSFolder
		{
			get
			{
				return this.etsFolder;
			}
		}

		public string ETSLogFileName
		{
			get
			{
				return this.etsLogFileName;
			}
		}

		public string SoftwareDocumentFolderPath
		{
			get
			{
				return this.softwareDocumentFolderPath;
			}
		}

		public string ThirdPartyDevicesFolderPath
		{
			get
			{
				// Only returns the field; unlike ConfigSettings, no folder is created on read.
				return this.thirdPartyDevicesFolderPath;
			}
		}

		public string ThirdPartyDevicesDraftFolderPath
		{
			get
			{
				return this.thirdPartyDevicesDraftFolderPath;
			}
		}

		public string OmegaProjectFolderPath
		{
			get
			{
				return this.omegaProjectFolderPath;
			}
		}

		public string CatalogFolderPath
		{
			get
			{
				return this.catalogFolderPath;
			}
		}

		public string FirmwareImagesFolderPath
		{
			get
			{
				return this.firmwareImagesFolderPath;
			}
		}

		public string DevicesCatalogFolderPath
		{
			get
			{
				return this.devicesCatalogFolderPath;
			}
		}

		public string LoadsCatalogFolderPath
		{
			get
			{
				return this.loadsCatalogFolderPath;
			}
		}

		public string CountryCatalogFolderPath
		{
			get
			{
				return this.countryCatalogFolderPath;
			}
		}

		public Version DefaultApplicationVersion
		{
			get
			{
				// Null, since the field is never set, so a caller reading Major or comparing
				// versions gets no value to work with.
				return this.defaultApplicationVersion;
			}
		}

		public bool IsIntegratorVersion
		{
			get
			{
				// A stored flag, not derived from SoftwareProduct, so it stays false whatever
				// edition is set.
				return this.isIntegratorVersion;
			}
		}

		public bool IsCBusOrIntegratorVersion
		{
			get
			{
				return this.IsIntegratorVersion;
			}
		}

		public bool IsTrackingEnabled { get; set; }

		public ApplicationMode ApplicationMode
		{
			get
			{
				return this.applicationMode;
			}
			set
			{
				this.applicationMode = value;
			}
		}

		public SoftwareProduct SoftwareProduct
		{
			get
			{
				return this.softwareProduct;
			}
			set
			{
				this.softwareProduct = value;
			}
		}

		public string SoftwareProductName
		{
			get
			{
				// Also a stored field that ignores SoftwareProduct: it returns null for every
				// edition and never throws, unlike ConfigSettings.
				return this.softwareProductName;
			}
		}

		/// <summary>
		/// Readonly with no initializer and no constructor in the class, so each keeps its default
		/// value: null for the strings and the Version, 0 for maxFloors and false for
		/// isIntegratorVersion.
		/// </summary>
		private readonly string zipFileExtension;

		private readonly string jaldeMexFolder;

		private readonly string projectsFolder;

		private readonly string backupFolder;

		private readonly string metadataFileExtensionOmd;

		private readonly string metadataFileExtensionOpf;

		private readonly string countryCatalogFileName;

		private readonly string preferencesFileName;

		private readonly string preferencesUpdateFileName;

		private readonly string userProfileFileName;

		private readonly string jalnetixLogFolderName;

		private readonly string logFileName;

		private readonly int maxFloors;

		private readonly string catalogVersionFileName;

		private readonly string configFolderName;

		private readonly string globalAESKey;

		private readonly string passwordAESKey;

		private readonly string userDataFolder;

		private readonly string etsFolder;

		private readonly string etsLogFileName;

		private readonly string softwareDocumentFolderPath;

		private readonly string thirdPartyDevicesFolderPath;

		private readonly string thirdPartyDevicesDraftFolderPath;

		private readonly string omegaProjectFolderPath;

		private readonly string catalogFolderPath;

		private readonly string firmwareImagesFolderPath;

		private readonly string devicesCatalogFolderPath;

		private readonly string loadsCatalogFolderPath;

		private readonly string countryCatalogFolderPath;

		private readonly Version defaultApplicationVersion;

		private readonly bool isIntegratorVersion;

		/// <summary>
		/// The only writable state in the class; it starts at the zero value of the enum.
		/// </summary>
		private ApplicationMode applicationMode;

		private SoftwareProduct softwareProduct;

		private readonly string softwareProductName;
	}
}
