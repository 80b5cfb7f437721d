using System;
using System.IO;
using Cyteza.Ets.PluginInstaller;
using Xunit;

namespace Catalogue.Tests
{
    public class PluginInstallerTests
    {
        // Runs the installer's Main as `-path <file>` and returns the exit code it sets.
        private static int Install(string path)
        {
            typeof(PluginInstallerMessage).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "-path", path } });
            return Environment.ExitCode;
        }

        [Fact]
        public void PathInstallsAnAssemblyOnce_AndReportsAMissingFile()
        {
            var plugin = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll");
            File.Copy(typeof(PluginInstallerTests).Assembly.Location, plugin);
            var installed = Path.Combine(Cyteza.Ets.Compatibility.PluginInstaller.PlugInDirectory, Path.GetFileName(plugin));
            try
            {
                Assert.Equal(0, Install(plugin));
                Assert.True(File.Exists(installed));
                Assert.Equal(1, Install(plugin));
                Assert.Equal(unchecked((int)0x80070002), Install(plugin + ".missing"));
            }
            finally
            {
                Environment.ExitCode = 0;
                File.Delete(installed);
                File.Delete(plugin);
            }
        }
    }
}
