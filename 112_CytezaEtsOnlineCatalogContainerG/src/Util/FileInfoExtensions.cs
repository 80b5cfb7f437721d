/*
 * Compares file extensions with the dotless names of FileExtensions.
 */
using System;
using System.IO;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util
{
    public static class FileInfoExtensions
    {
        public static bool HasExtension(this FileInfo fileInfo, string extension)
        {
            // A substring test on the lowercased extension: 'xml' matches '.xml' and also '.xmlx',
            // and an uppercase argument never matches.
            return fileInfo.Extension.ToLower().Contains(extension);
        }

        public static bool HasExtension(string filePath, string extension)
        {
            try
            {
                // Exact and case-insensitive; a path that GetExtension rejects gives false.
                return StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(filePath).TrimStart('.'), extension) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string GetExtensionWithoutDot(this FileInfo fileInfo)
        {
            return fileInfo.Extension.ToLower().TrimStart('.');
        }
    }
}
