/*
 * Opens a named manifest resource stream from the given assembly, or returns null if the name is
 * absent.
 */
using System.IO;
using System.Reflection;

namespace Pellabex.Utils
{
    public static class EmbededResourceUtil
    {
        public static Stream GetStream(string fileName, Assembly assembly)
        {
            return assembly.GetManifestResourceStream(fileName);
        }
    }
}
