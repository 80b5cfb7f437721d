using System;
using System.IO;
using System.Reflection;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.AppSettings;
using JaldeMex.Omega.Services.Controllers;
using Xunit;

namespace OmegaServices.Tests
{
    /// <summary>
    /// Settings the user edits before they are saved: a controller login and the user-defined
    /// device packages.
    /// </summary>
    public class SettingsJobsTests
    {
        [Fact]
        public void ALoginWithoutNameOrPasswordIsNotValid()
        {
            Assert.False(new UserAccount { Password = "secret1", RepeatPassword = "secret1" }.IsDefinitionValid());
            Assert.False(new UserAccount { UserName = "operator" }.IsDefinitionValid());
            Assert.True(new UserAccount { UserName = "operator", Password = "secret1", RepeatPassword = "secret1" }.IsDefinitionValid());
        }

        [Fact]
        public void DeletingAUserDevicePackageLeavesThePackageOfALongerId()
        {
            string folder = Path.Combine(Path.GetTempPath(), "packages-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var settings = new ConfigSettingsDummy();
            typeof(ConfigSettingsDummy).GetField("zipFileExtension", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, ".zip");
            typeof(ConfigSettingsDummy).GetField("thirdPartyDevicesFolderPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, folder);
            DIHelper.AddSingleton<IConfigSettings>(settings);
            try
            {
                string other = Path.Combine(folder, "SW12.zip");
                File.WriteAllText(other, "[]");
                Assert.False(ThirdPartyCatalog.DeleteThirdPartyDevice("SW1"));
                Assert.True(File.Exists(other));

                string own = Path.Combine(folder, "SW1.zip");
                File.WriteAllText(own, "[]");
                Assert.True(ThirdPartyCatalog.DeleteThirdPartyDevice("SW1"));
                Assert.False(File.Exists(own));
                Assert.True(File.Exists(other));
            }
            finally
            {
                DIHelper.Remove<IConfigSettings>();
                Directory.Delete(folder, true);
            }
        }
    }
}
