/*
 * Keeps the one open project database: a file that holds the installation's blobs. Opening a
 * path loads its blobs into a fresh installation (an absent file gives an empty one), and every
 * blob written or deleted is written back to the file.
 */
using System.IO;

namespace Welsaria.Omega.Core.Model
{
    public static class DatabaseFactory
    {
        public static string CurrentPath { get; private set; }

        public static Installation OpenCurrentDatabase(string path)
        {
            CloseCurrentDatabase();
            var installation = new Installation { Name = Path.GetFileNameWithoutExtension(path) };
            if (File.Exists(path))
            {
                using (var reader = new BinaryReader(File.OpenRead(path)))
                {
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string name = reader.ReadString();
                        var data = reader.ReadBytes(reader.ReadInt32());
                        installation.SaveBlob(name, data);
                    }
                }
            }
            CurrentPath = path;
            Installation.Instance = installation;
            installation.IsDirty = false;
            return installation;
        }

        public static void CloseCurrentDatabase()
        {
            CurrentPath = null;
            Installation.Instance = null;
        }

        internal static void Write(Installation installation)
        {
            if (CurrentPath == null || installation != Installation.Instance)
                return;
            using (var writer = new BinaryWriter(File.Create(CurrentPath)))
            {
                writer.Write(installation.Blobs.Count);
                foreach (var blob in installation.Blobs)
                {
                    writer.Write(blob.Key);
                    writer.Write(blob.Value.Length);
                    writer.Write(blob.Value);
                }
            }
        }
    }
}
