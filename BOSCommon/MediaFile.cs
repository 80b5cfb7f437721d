namespace BOSCommon
{
    /// <summary>A node that stands for a file (or a folder) of the building's media folder.</summary>
    public interface IMediaFile
    {
        /// <summary>The file's (or folder's) path on the server.</summary>
        string Path { get; set; }

        /// <summary>Stores the file's content.</summary>
        void SetDataFile(Stream stream);

        /// <summary>The file's content (null when there is none).</summary>
        Stream GetDataFile();

        void DeleteDataFile();

        /// <summary>Moves the file after its node was moved under the node at this path.</summary>
        void MoveData(string newObjectPath);
    }

    /// <summary>The files behind file nodes: written, read and deleted by path.</summary>
    public static class NodeBaseData
    {
        public static void SetDataFile(string path, Stream stream)
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            using (var file = File.Create(path)) stream.CopyTo(file);
        }

        /// <summary>The file's content in memory (null when the file doesn't exist).</summary>
        public static Stream GetDataFile(string path) => File.Exists(path) ? new MemoryStream(File.ReadAllBytes(path)) : null;

        public static void DeleteDataFile(string path)
        {
            if (File.Exists(path)) File.Delete(path);
        }
    }
}
