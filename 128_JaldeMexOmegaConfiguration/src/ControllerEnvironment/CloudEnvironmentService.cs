/*
 * Keeps the chosen cloud environment as JSON in a file under the roaming application data folder,
 * encrypted with GlobalAESKey from the injected IConfigSettings. The constructor resolves the
 * settings and then loads, so the file is read or created as soon as the service is built. Setting
 * Environment changes only the in-memory configuration until SaveConfiguration runs.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;

namespace JaldeMex.Omega.Configuration.ControllerEnvironment
{
	public sealed class CloudEnvironmentService : ICloudEnvironmentService
	{
		public CloudEnvironmentService()
		{
			this.configSettings = JaldeMex.Omega.Infrastructure.DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
			this.LoadConfiguration();
		}

		public CloudEnvironmentType Environment
		{
			get
			{
				return this.configuration.CloudEnvironment;
			}
			set
			{
				this.configuration.CloudEnvironment = value;
			}
		}

		public void LoadConfiguration()
		{
			this.configuration = new CloudEnvironmentConfiguration();
			// A missing file is created at once, holding the default, Production.
			if (!File.Exists(CloudEnvironmentService.configFilePath))
			{
				this.configuration.CloudEnvironment = this.defaultEnvironment;
				this.SaveConfiguration();
				return;
			}
			using (StreamReader streamReader = new StreamReader(CloudEnvironmentService.configFilePath))
			{
				string encryptedJson = streamReader.ReadToEnd();
				streamReader.Close();
				string json = JaldeMex.Omega.Modules.AESEncrypteDecrypte.AESEncrypteDecrypte.DecrypteStringWithPassword(encryptedJson, this.configSettings.GlobalAESKey);
				this.configuration = JsonConvert.DeserializeObject<CloudEnvironmentConfiguration>(json);
				// Any stored value other than Production is replaced by the default and written
				// back, so after loading, Environment is always Production.
				if (this.configuration.CloudEnvironment != CloudEnvironmentType.Production)
				{
					this.configuration.CloudEnvironment = this.defaultEnvironment;
					this.SaveConfiguration();
				}
			}
		}

		public void SaveConfiguration()
		{
			if (!Directory.Exists(CloudEnvironmentService.configFolderPath))
			{
				Directory.CreateDirectory(CloudEnvironmentService.configFolderPath);
			}
			string value = JaldeMex.Omega.Modules.AESEncrypteDecrypte.AESEncrypteDecrypte.EncrypteStringWithPassword(JsonConvert.SerializeObject(this.configuration), this.configSettings.GlobalAESKey);
			// StreamWriter overwrites any existing file, and WriteLine adds a line break after the
			// ciphertext, which ReadToEnd returns on the next load.
			using (StreamWriter streamWriter = new StreamWriter(CloudEnvironmentService.configFilePath))
			{
				streamWriter.WriteLine(value);
				streamWriter.Close();
			}
		}

		/// <summary>
		/// Static initializers run in declaration order, so configSubFolder and appDataFolder must
		/// stay above the two paths built from them.
		/// </summary>
		private static readonly string configSubFolder = Path.Combine(Resources.StringTable.GetString7(), Resources.StringTable.GetString41());

		private static readonly string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

		private static readonly string configFolderPath = Path.Combine(CloudEnvironmentService.appDataFolder, CloudEnvironmentService.configSubFolder);

		private static readonly string configFilePath = Path.Combine(CloudEnvironmentService.appDataFolder, CloudEnvironmentService.configSubFolder, Resources.StringTable.GetString42());

		private CloudEnvironmentConfiguration configuration;

		private readonly CloudEnvironmentType defaultEnvironment = CloudEnvironmentType.Production;

		private readonly IConfigSettings configSettings;
	}
}
