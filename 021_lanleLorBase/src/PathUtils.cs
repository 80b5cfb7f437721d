/*
 * Resolves the application, log and firmware folders, all relative to the directory that holds the
 * assembly containing PathUtils.
 */
using System.IO;
using System.Reflection;
using lanleLor.Base.Interfaces;

namespace lanleLor.Base
{
    public class PathUtils : IPathUtils
    {
        public string GetApplicationDirectory()
        {
            return GetBaseDllDirectory();
        }

        public string GetLogsDirectory()
        {
            return Path.Combine(GetBaseDllDirectory(), "Logs");
        }

        /// <summary>
        /// Gets firmwares directory.
        /// </summary>
        public string GetFirmwaresDirectory()
        {
            return Path.Combine(GetBaseDllDirectory(), "firmware");
        }

        private string GetBaseDllDirectory()
        {
            var path = Assembly.GetExecutingAssembly().CodeBase.Replace(@"file:///", string.Empty);
            return Path.GetDirectoryName(path);
        }
    }
}
