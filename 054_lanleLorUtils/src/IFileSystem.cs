using System.IO;

namespace lanleLor.Utils
{
    /// <summary>
    /// Access to the files, replaceable where the real file system is not wanted.
    /// </summary>
    public interface IFileSystem
    {
        Stream OpenRead(string path);
    }
}
