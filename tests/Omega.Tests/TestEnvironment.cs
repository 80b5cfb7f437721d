using System;
using System.IO;
using JaldeMex.Omega.Configuration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Omega.Tests
{
    /// <summary>
    /// Points the per-user folders at a temporary directory and registers the settings, as the
    /// application's start does.
    /// </summary>
    internal static class TestEnvironment
    {
        private static bool ready;

        public static void Init()
        {
            if (ready) return;
            string root = Path.Combine(Path.GetTempPath(), "omega-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("HOME", root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            Directory.CreateDirectory(root);
            JaldeMex.Omega.Infrastructure.DIHelper.AddSingleton<IConfigSettings, ConfigSettings>();
            ready = true;
        }
    }
}
