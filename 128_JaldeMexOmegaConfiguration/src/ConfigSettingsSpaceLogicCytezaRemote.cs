/*
 * Supplies the same set of names and paths as ConfigSettings, built the same way from the string
 * table and Windows special folders. It uses its own log file name, its own user data folder and
 * its own documents subfolder. That documents subfolder entry is also the one
 * CloudEnvironmentService places under the roaming application data folder, so the two trees share
 * a name but sit under different roots. Per-machine catalog and firmware paths are identical to
 * those of ConfigSettings.
 */
using System;
using System.IO;

namespace JaldeMex.Omega.Configuration
{
	public class ConfigSettingsSpaceLogicCytezaRemote : IConfigSettings
	{
		public string ZipFileExtension
		{
			get
			{
				return Resources.StringTable.GetString6();
			}
		}

		public string JaldeMexFolder
		{
			get
			{
				return Resources.StringTable.GetString7();
			}
		}

		public string ProjectsFolder
		{
			get
			{
				return Resources.StringTable.GetString8();
			}
		}

		public string BackupFolder
		{
			get
			{
				return Resources.StringTable.GetString9();
			}
		}

		public string MetadataFileExtensionOmd
		{
			get
			{
				return Resources.StringTable.GetString10();
			}
		}

		public string MetadataFileExtensionOpf
		{
			get
			{
				return Resources.StringTable.GetString11();
			}
		}

		public string CountryCatalogFileName
		{
			get
			{
				return Resources.StringTable.GetString12();
			}
		}

		public string PreferencesFileName
		{
			get
			{
				return Resources.StringTable.GetString13();
			}
		}

		public string PreferencesUpdateFileName
		{
			get
			{
				return Resources.StringTable.GetString14();
			}
		}

		public string UserProfileFileName
		{
			get
			{
				return Resources.StringTable.GetString15();
			}
		}

		public string JalnetixLogFolderName
		{
			get
			{
				return Resources.StringTable.GetString16();
			}
		}

		public string LogFileName
		{
			get
			{
				// Reads a different table entry from ConfigSettings, so this product writes to its
				// own log file name.
				return Resources.StringTable.GetString39();
			}
		}

		public int MaxFloors
		{
			get
			{
				return 10;
			}
		}

		public string CatalogVersionFileName
		{
			get
			{
				return Resources.StringTable.GetString18();
			}
		}

		public string ConfigFolderName
		{
			get
			{
				return Resources.StringTable.GetString19();
			}
		}

		public string GlobalAESKey
		{
			get
			{
				return Resources.StringTable.GetString20();
			}
		}

		public string PasswordAESKey
		{
			get
			{
				return Resources.StringTable.GetString21();
			}
		}

		public string UserDataFolder
		{
			get
			{
				string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				// Concatenated, not combined, onto the local application data folder; the table
				// string, which differs from the one ConfigSettings uses, must carry its own
				// separator.
				return folderPath + Resources.StringTable.GetString40();
			}
		}

		public string ETSFolder
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Resources.StringTable.GetString23(), Resources.StringTable.GetString24());
			}
		}

		public string ETSLogFileName
		{
			get
			{
				return Resources.StringTable.GetString25();
			}
		}

		public string SoftwareDocumentFolderPath
		{
			get
			{
				// The third segment differs from ConfigSettings, and this moves the documents tree
				// and, through it, the third-party device folders.
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), this.JaldeMexFolder, Resources.StringTable.GetString41());
			}
		}

		public string ThirdPartyDevicesFolderPath
		{
			get
			{
				string folderPath = Path.Combine(this.SoftwareDocumentFolderPath, Resources.StringTable.GetString27());
				// Creates the folder when it is missing, so reading the property can write to
				// disk.
				if (!Directory.Exists(folderPath))
				{
					Directory.CreateDirectory(folderPath);
				}
				return folderPath;
			}
		}

		public string ThirdPartyDevicesDraftFolderPath
		{
			get
			{
				// Going through ThirdPartyDevicesFolderPath creates the parent before the draft
				// folder is checked.
				string folderPath = Path.Combine(this.ThirdPartyDevicesFolderPath, Resources.StringTable.GetString28());
				if (!Directory.Exists(folderPath))
				{
					Directory.CreateDirectory(folderPath);
				}
				return folderPath;
			}
		}

		public string OmegaProjectFolderPath
		{
			get
			{
				string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				// If the documents path begins with the table prefix, another table string is
				// placed in front of it; the result then gets the same documents segment as
				// SoftwareDocumentFolderPath, followed by ProjectsFolder.
				if (documentsPath.StartsWith(Resources.StringTable.GetString29()))
				{
					documentsPath = Resources.StringTable.GetString30() + documentsPath;
				}
				return Path.Combine(documentsPath, this.JaldeMexFolder, Resources.StringTable.GetString41(), this.ProjectsFolder);
			}
		}

		public string CatalogFolderPath
		{
			get
			{
				return Path.Combine(this.GetProgramDataFolder(), Resources.StringTable.GetString31());
			}
		}

		public string FirmwareImagesFolderPath
		{
			get
			{
				return Path.Combine(this.GetProgramDataFolder(), Resources.StringTable.GetString32());
			}
		}

		public string DevicesCatalogFolderPath
		{
			get
			{
				return Path.Combine(this.CatalogFolderPath, Resources.StringTable.GetString33());
			}
		}

		public string LoadsCatalogFolderPath
		{
			get
			{
				return Path.Combine(this.CatalogFolderPath, Resources.StringTable.GetString34());
			}
		}

		public string CountryCatalogFolderPath
		{
			get
			{
				return Path.Combine(this.GetProgramDataFolder(), Resources.StringTable.GetString19());
			}
		}

		/// <summary>
		/// Shared per-machine root for the catalog, firmware and country catalog folders; it yields
		/// the same path as in ConfigSettings, so either class reads the same machine-wide
		/// catalogs.
		/// </summary>
		private string GetProgramDataFolder()
		{
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			return folderPath + Resources.StringTable.GetString35();
		}

		public Version DefaultApplicationVersion
		{
			get
			{
				return new Version(1, 0, 1, 0);
			}
		}

		public bool IsIntegratorVersion
		{
			get
			{
				// True only for Student and Expert.
				return this.SoftwareProduct == SoftwareProduct.Student || this.SoftwareProduct == SoftwareProduct.Expert;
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
				SoftwareProduct softwareProduct = this.SoftwareProduct;
				string result;
				// Lite, Expert and Student each map to one table string; any other edition value
				// throws NotImplementedException.
				if (softwareProduct != SoftwareProduct.Lite)
				{
					if (softwareProduct != SoftwareProduct.Expert)
					{
						if (softwareProduct != SoftwareProduct.Student)
						{
							throw new NotImplementedException();
						}
						result = Resources.StringTable.GetString38();
					}
					else
					{
						result = Resources.StringTable.GetString37();
					}
				}
				else
				{
					result = Resources.StringTable.GetString36();
				}
				return result;
			}
		}

		/// <summary>
		/// Backing fields for the two settable properties; both start at the zero value of their
		/// enum.
		/// </summary>
		private ApplicationMode applicationMode;

		private SoftwareProduct softwareProduct;
	}
}
