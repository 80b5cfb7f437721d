/*
 * Keeps the one open project database: a file that holds the installation's model (domains,
 * devices, links, scenes, group addresses, as JSON) and its blobs. Opening a path loads both into
 * a fresh installation (an absent file gives an empty one); every blob written or deleted, and
 * every Installation.Save, writes the file back.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace Welsaria.Omega.Core.Model
{
    public static class DatabaseFactory
    {
        private const string ModelBlobName = "$model";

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
                        if (name == ModelBlobName)
                            installation = InstallationSerializer.Read(Encoding.UTF8.GetString(data), installation);
                        else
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
            var model = Encoding.UTF8.GetBytes(InstallationSerializer.Write(installation));
            using (var writer = new BinaryWriter(File.Create(CurrentPath)))
            {
                writer.Write(installation.Blobs.Count + 1);
                writer.Write(ModelBlobName);
                writer.Write(model.Length);
                writer.Write(model);
                foreach (var blob in installation.Blobs.Where(b => b.Key != ModelBlobName))
                {
                    writer.Write(blob.Key);
                    writer.Write(blob.Value.Length);
                    writer.Write(blob.Value);
                }
            }
        }
    }
}
