/*
 * Stores the selected controller server environment as a JSON document, encrypted with the global
 * AES key from the config settings, under the user's roaming application data folder. The
 * constructor loads the file at once, so Environment always reads from a loaded configuration
 * object. Setting Environment changes only the in-memory value until SaveConfiguration is called.
 * If the file is missing it is created with Production, and any stored value other than Production
 * is replaced by Production and written back.
 */
using System.IO;
using Newtonsoft.Json;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
using JaldeMex.Omega.Services.ControllerEnvironment.Config;

namespace JaldeMex.Omega.Services.ControllerEnvironment.Service
{
    public sealed class ControllerEnvironmentService : IControllerEnvironmentService
    {
        private static readonly string ActionsFolder = Path.Combine("JaldeMex", "jalneTix", "data");
        private static readonly string UserDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
        private static readonly string DataFolderFullPath = Path.Combine(UserDataFolder, ActionsFolder);
        /// <summary>
        /// ConfigFileName is a const, so it already holds its value when this static field is
        /// initialized, even though it is declared below.
        /// </summary>
        private static readonly string ConfigFileFullPath = Path.Combine(UserDataFolder, ActionsFolder, ConfigFileName);
        private const string ConfigFileName = "ControllerEnvironmentConfig.json";

        private ControllerEnvironmentConfiguration controllerEnvironmentConfig;

        private readonly ControllerEnvironmentType defaultValue = ControllerEnvironmentType.Production;

        public ControllerEnvironmentType Environment
        {
            get { return controllerEnvironmentConfig.ControllerEnvironment; }
            set { controllerEnvironmentConfig.ControllerEnvironment = value; }
        }
        private readonly IConfigSettings _configSettings;

        public ControllerEnvironmentService()
        {
            _configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            LoadConfiguration();
        }

        public void LoadConfiguration()
        {
            // A fresh object is created first so that the missing-file branch has an instance to
            // fill and save.
            controllerEnvironmentConfig = new ControllerEnvironmentConfiguration();

            if (!File.Exists(ConfigFileFullPath))
            {
                controllerEnvironmentConfig.ControllerEnvironment = defaultValue;
                SaveConfiguration();
            }
            else
            {
                using (var sr = new StreamReader(ConfigFileFullPath))
                {
                    var jsonContent = sr.ReadToEnd();
                    sr.Close();
                    var decryptedContent = AESEncrypteDecrypte.DecrypteStringWithPassword(jsonContent, _configSettings.GlobalAESKey);
                    controllerEnvironmentConfig = JsonConvert.DeserializeObject<ControllerEnvironmentConfiguration>(decryptedContent);
                    if (controllerEnvironmentConfig.ControllerEnvironment != ControllerEnvironmentType.Production)
                    {
                        controllerEnvironmentConfig.ControllerEnvironment = defaultValue;
                        SaveConfiguration();
                    }
                }
            }
        }

        public void SaveConfiguration()
        {
            // Creates the data folder on the first save so that the StreamWriter can open the
            // file. That StreamWriter overwrites any existing file instead of appending to it.
            if (!Directory.Exists(DataFolderFullPath))
            {
                Directory.CreateDirectory(DataFolderFullPath);
            }
            var jsonContent = JsonConvert.SerializeObject(controllerEnvironmentConfig);
            var encryptedContent = AESEncrypteDecrypte.EncrypteStringWithPassword(jsonContent, _configSettings.GlobalAESKey);
            using (var sw = new StreamWriter(ConfigFileFullPath))
            {
                sw.WriteLine(encryptedContent);
                sw.Close();
            }
        }
    }
}
