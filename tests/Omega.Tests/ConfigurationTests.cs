using System.IO;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Configuration.ControllerEnvironment;
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
using Newtonsoft.Json;
using Xunit;

namespace Omega.Tests
{
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            TestEnvironment.Init();
        }

        [Fact]
        public void ControllerEnvironment_IsSavedEncryptedAndLoadedBack()
        {
            var service = new ControllerEnvironmentService();
            service.SaveConfiguration();
            var reloaded = new ControllerEnvironmentService();
            Assert.Equal(ControllerEnvironmentType.Production, reloaded.Environment);

            // A stored non-production environment is put back to Production and written again.
            var settings = (IConfigSettings)JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<IConfigSettings>();
            string file = FindSettingsFile(settings);
            string stored = AESEncrypteDecrypte.EncrypteStringWithPassword(
                JsonConvert.SerializeObject(new ControllerEnvironmentConfiguration { ControllerEnvironment = ControllerEnvironmentType.QA }), settings.GlobalAESKey);
            File.WriteAllText(file, stored);
            Assert.Equal(ControllerEnvironmentType.Production, new ControllerEnvironmentService().Environment);
            Assert.NotEqual(stored, File.ReadAllText(file).Trim());
        }

        [Fact]
        public void Variants_RemoteKeepsItsOwnUserFiles_EditionDecidesIntegratorVersion()
        {
            var settings = new ConfigSettings { SoftwareProduct = SoftwareProduct.Lite };
            var remote = new ConfigSettingsSpaceLogicCytezaRemote();
            Assert.NotEqual(settings.LogFileName, remote.LogFileName);
            Assert.NotEqual(settings.UserDataFolder, remote.UserDataFolder);
            Assert.NotEqual(settings.SoftwareDocumentFolderPath, remote.SoftwareDocumentFolderPath);
            Assert.Equal(settings.CatalogFolderPath, remote.CatalogFolderPath);

            Assert.False(settings.IsIntegratorVersion);
            settings.SoftwareProduct = SoftwareProduct.Student;
            Assert.True(settings.IsIntegratorVersion);
            settings.SoftwareProduct = (SoftwareProduct)7;
            Assert.Throws<System.NotImplementedException>(() => settings.SoftwareProductName);
        }

        private static string FindSettingsFile(IConfigSettings settings)
        {
            string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            return Directory.GetFiles(appData, "String44", SearchOption.AllDirectories)[0];
        }
    }
}
