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
        public void Encryption_RoundTripsAndRefusesForeignText()
        {
            string secret = AESEncrypteDecrypte.EncrypteStringWithPassword("{\"a\":1}", "key");
            Assert.Equal("{\"a\":1}", AESEncrypteDecrypte.DecrypteStringWithPassword(secret + "\r\n", "key"));
            Assert.ThrowsAny<System.Exception>(() => AESEncrypteDecrypte.DecrypteStringWithPassword("plain text", "key"));
            Assert.ThrowsAny<System.Exception>(() => AESEncrypteDecrypte.DecrypteStringWithPassword(secret, "other key"));
        }

        [Fact]
        public void Edition_DecidesIntegratorVersionAndName()
        {
            var settings = new ConfigSettings { SoftwareProduct = SoftwareProduct.Lite };
            Assert.False(settings.IsIntegratorVersion);
            settings.SoftwareProduct = SoftwareProduct.Student;
            Assert.True(settings.IsIntegratorVersion);
            settings.SoftwareProduct = (SoftwareProduct)7;
            Assert.Throws<System.NotImplementedException>(() => settings.SoftwareProductName);
            Assert.Null(new ConfigSettingsDummy().SoftwareProductName);
        }

        private static string FindSettingsFile(IConfigSettings settings)
        {
            string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            return Directory.GetFiles(appData, "String44", SearchOption.AllDirectories)[0];
        }
    }
}
