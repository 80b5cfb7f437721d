/*
 * Persists the chosen controller environment the same way the cloud service does: as JSON,
 * encrypted with GlobalAESKey, in a file under the roaming application data folder. Construction
 * resolves IConfigSettings from DIHelper and loads at once, so building the service may create the
 * folder and the file.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;

namespace JaldeMex.Omega.Configuration.ControllerEnvironment
{
	public sealed class ControllerEnvironmentService : IControllerEnvironmentService
	{
		public ControllerEnvironmentService()
		{
			this.configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
			this.LoadConfiguration();
		}

		public ControllerEnvironmentType Environment
		{
			get
			{
				return this.configuration.ControllerEnvironment;
			}
			set
			{
				this.configuration.ControllerEnvironment = value;
			}
		}

		public void LoadConfiguration()
		{
			this.configuration = new ControllerEnvironmentConfiguration();
			if (!File.Exists(ControllerEnvironmentService.configFilePath))
			{
				// When there is no file, the default Production value is written out immediately,
				// and the folder is created if needed.
				this.configuration.ControllerEnvironment = this.defaultEnvironment;
				this.SaveConfiguration();
				return;
			}
			using (StreamReader streamReader = new StreamReader(ControllerEnvironmentService.configFilePath))
			{
				string encryptedJson = streamReader.ReadToEnd();
				streamReader.Close();
				string json = AESEncrypteDecrypte.DecrypteStringWithPassword(encryptedJson, this.configSettings.GlobalAESKey);
				this.configuration = JsonConvert.DeserializeObject<ControllerEnvironmentConfiguration>(json);
				// Non-Production values read from disk are reset to Production and saved, so a
				// value set through Environment lasts only until the next load.
				if (this.configuration.ControllerEnvironment != ControllerEnvironmentType.Production)
				{
					this.configuration.ControllerEnvironment = this.defaultEnvironment;
					this.SaveConfiguration();
				}
			}
		}

		public void SaveConfiguration()
		{
			// Creates the folder path before writing, because StreamWriter does not create missing
			// directories.
			if (!Directory.Exists(ControllerEnvironmentService.configFolderPath))
			{
				Directory.CreateDirectory(ControllerEnvironmentService.configFolderPath);
			}
			string value = AESEncrypteDecrypte.EncrypteStringWithPassword(JsonConvert.SerializeObject(this.configuration), this.configSettings.GlobalAESKey);
			using (StreamWriter streamWriter = new StreamWriter(ControllerEnvironmentService.configFilePath))
			{
				streamWriter.WriteLine(value);
				streamWriter.Close();
			}
		}

		/// <summary>
		/// This path is three table segments deep, one deeper than the cloud service's folder. The
		/// static fields below depend on this field and appDataFolder being set first, which their
		/// declaration order ensures.
		/// </summary>
		private static readonly string configSubFolder = Path.Combine(Resources.StringTable.GetString7(), Resources.StringTable.GetString26(), Resources.StringTable.GetString43());

		private static readonly string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

		private static readonly string configFolderPath = Path.Combine(ControllerEnvironmentService.appDataFolder, ControllerEnvironmentService.configSubFolder);

		private static readonly string configFilePath = Path.Combine(ControllerEnvironmentService.appDataFolder, ControllerEnvironmentService.configSubFolder, Resources.StringTable.GetString44());

		private ControllerEnvironmentConfiguration configuration;

		private readonly ControllerEnvironmentType defaultEnvironment = ControllerEnvironmentType.Production;

		private readonly IConfigSettings configSettings;
	}
}
