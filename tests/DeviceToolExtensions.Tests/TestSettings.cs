using System;
using System.IO;
using lanleLor.Configuration;

namespace DeviceToolExtensions.Tests
{
    /// <summary>The tool's settings file for a test: a copy of Data/Application.exe.config with the brand set.</summary>
    internal static class TestSettings
    {
        public static SettingsManager Create(string brand = "")
        {
            var directory = Path.Combine(Path.GetTempPath(), "devicetool-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            var application = Path.Combine(directory, "Application.exe");
            File.WriteAllText(application, string.Empty);
            File.WriteAllText(application + ".config",
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Application.exe.config"))
                    .Replace("name=\"Brand\" value=\"\"", $"name=\"Brand\" value=\"{brand}\""));
            return new SettingsManager(application);
        }
    }
}
