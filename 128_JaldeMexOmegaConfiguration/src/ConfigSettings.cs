/*
 * Supplies the application's fixed names and folder locations from a shared string table and joins
 * them to Windows special folders to build full paths. Per-user document paths sit under the
 * Personal folder. Per-machine catalog, firmware and country catalog paths sit under
 * CommonApplicationData through GetProgramDataFolder. User data sits under LocalApplicationData.
 * Several getters build on others: CatalogFolderPath feeds the device and load catalog paths, and
 * SoftwareDocumentFolderPath feeds the third-party device paths. The edition is held in a settable
 * field, and IsIntegratorVersion and SoftwareProductName are worked out from it on every read.
 */
using System;
using System.IO;

namespace JaldeMex.Omega.Configuration
{
	public class ConfigSettings : IConfigSettings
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
				return Resources.StringTable.GetString17();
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
				// Joined by plain concatenation, not Path.Combine, so no separator is inserted;
				// any separator the path needs must come from the table string itself.
				return folderPath + Resources.StringTable.GetString22();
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
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), this.JaldeMexFolder, Resources.StringTable.GetString26());
			}
		}

		public string ThirdPartyDevicesFolderPath
		{
			get
			{
				string folderPath = Path.Combine(this.SoftwareDocumentFolderPath, Resources.StringTable.GetString27());
				// The getter creates the folder when it is missing, so callers can write into the
				// returned path at once, but reading this property touches the disk.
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
				// Reading ThirdPartyDevicesFolderPath first creates the parent folder, so both
				// levels exist before this draft folder is checked and created.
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
				// When the documents path begins with the table prefix, a second table string is
				// put in front of the whole path before the folder names are added; otherwise the
				// path is used as Windows returns it.
				if (documentsPath.StartsWith(Resources.StringTable.GetString29()))
				{
					documentsPath = Resources.StringTable.GetString30() + documentsPath;
				}
				// Uses the same documents segment as SoftwareDocumentFolderPath, so projects sit
				// inside that tree, apart from any prefix added above.
				return Path.Combine(documentsPath, this.JaldeMexFolder, Resources.StringTable.GetString26(), this.ProjectsFolder);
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
				// Reuses the table entry behind ConfigFolderName, so the country catalog folder
				// carries the config folder name under the program data root.
				return Path.Combine(this.GetProgramDataFolder(), Resources.StringTable.GetString19());
			}
		}

		/// <summary>
		/// Root of every per-machine path in this class; it is concatenated rather than combined,
		/// so the table string must supply its own leading separator.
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
				// True only for Student and Expert; Lite and every other value give false.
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
				// Lite, Expert and Student each map to their own table string; any other
				// SoftwareProduct value throws NotImplementedException, so a new edition must be
				// handled here before its name is read.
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
		/// Backing fields with no initializer, so both start at the zero value of their enum until
		/// a caller sets them.
		/// </summary>
		private ApplicationMode applicationMode;

		private SoftwareProduct softwareProduct;
	}
}
