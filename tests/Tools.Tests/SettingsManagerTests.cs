using System;
using System.IO;
using lanleLor.Configuration;
using Xunit;

// SettingsManager registers its provider in a process-wide collection: the tests that create one run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
namespace Tools.Tests
{
    public class SettingsManagerTests
    {
        private static SettingsManager NewSettings()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var app = Path.Combine(dir, "Application.exe");
            File.WriteAllText(app, string.Empty);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Application.exe.config"), app + ".config");
            return new SettingsManager(app);
        }

        [Fact]
        public void TypedValues_FallBackToDefaults_AndUnknownKeysAreRefused()
        {
            var settings = NewSettings();

            Assert.Equal(45, settings.GetValue<int>("Maximum connection time"));
            Assert.Equal(1088, settings.GetValue<int>("WindowWidth"));
            Assert.Equal(0, settings.GetValue<int>("DaliUnknown"));
            Assert.Throws<DefaultValueNotFoundException>(() => settings.GetValue<string>("No such key"));
        }
    }
}
