using System.IO;

namespace lanleLor.Utils.Files
{
    public static class LocalFileManager
    {
        /// <summary>
        /// Deletes the directory with everything in it; nothing happens when it does not exist.
        /// </summary>
        public static void RemoveDirectoryIfExist(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
