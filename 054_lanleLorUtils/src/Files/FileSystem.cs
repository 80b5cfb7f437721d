using System.IO;

namespace lanleLor.Utils.Files
{
    /// <summary>
    /// The real file system.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public Stream OpenRead(string path) => File.OpenRead(path);
    }
}
