/*
 * File-backed storage for the connections XML: a connections.xml in the application's base
 * directory, opened for reading or recreated for writing; the path is computed once per process.
 */
using System.IO;
using lanleLor.Communication.Interfaces;

namespace lanleLor.Communication.Impl
{
    public class ConfiguredConnectionsStorage : IConfiguredConnectionsStorage
    {
        private const string FileName = "connections.xml";
        private static readonly string ConfigFilePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, FileName);

        public bool CheckIfStorageExists()
        {
            return File.Exists(ConfigFilePath);
        }

        public Stream GetInputStream()
        {
            return File.OpenRead(ConfigFilePath);
        }

        public Stream GetOutputStream()
        {
            // FileMode.Create truncates an existing file or makes a new one.
            return File.Open(ConfigFilePath, FileMode.Create, FileAccess.Write);
        }
    }
}
