using System;
using System.IO;
using lanleLor.Configuration;
using Xunit;

namespace Tools.Tests
{
    public class BrandingConfiguratorTests
    {
        private static readonly string SampleConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Application.exe.config");

        // The program edits Application.exe(.config) in its own folder.
        private static string PrepareApplication()
        {
            var dir = Path.GetDirectoryName(typeof(BrandingConfigurator.Helpers).Assembly.Location);
            var app = Path.Combine(dir, "Application.exe");
            File.WriteAllText(app, string.Empty);
            File.Copy(SampleConfig, app + ".config", true);
            return app;
        }

        private static int Run(params string[] args)
        {
            return (int)typeof(BrandingConfigurator.Helpers).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void Branding_SetsTheBrandResetsTheLanguageAndEncryptsTheSecrets()
        {
            var app = PrepareApplication();

            Assert.Equal(0, Run("MELMENEX"));

            var settings = new SettingsManager(app);
            Assert.Equal("MELMENEX", settings.GetValue<string>("Brand"));
            Assert.Equal(string.Empty, settings.GetValue<string>("Presentation language"));
            Assert.Equal("secret-key", settings.GetValue<string>("FPK", true));
            Assert.DoesNotContain("secret-key", File.ReadAllText(app + ".config"));

            // A second branding finds nothing left to encrypt and keeps the protected values.
            Assert.Equal(0, Run("OEM"));
            Assert.Equal("OEM", new SettingsManager(app).GetValue<string>("Brand"));
            Assert.Equal("secret-key", new SettingsManager(app).GetValue<string>("FPK", true));
        }

        [Theory]
        [InlineData]
        [InlineData("Acme")]
        public void WrongCall_IsRefusedAndLeavesTheConfigUntouched(params string[] args)
        {
            var app = PrepareApplication();

            Assert.Equal(-1, Run(args));
            Assert.Equal(File.ReadAllText(SampleConfig), File.ReadAllText(app + ".config"));
        }
    }
}
