using System.Reflection;

namespace Selsatia.Common.Core
{
    /// <summary>
    /// Version data of a program's assembly, as shown in its title bar.
    /// </summary>
    public class ProjectInfo
    {
        private readonly Assembly assembly;

        public ProjectInfo(Assembly assembly)
        {
            this.assembly = assembly;
        }

        /// <summary>
        /// Major.minor version of the assembly.
        /// </summary>
        public string Version
        {
            get { return assembly.GetName().Version.ToString(2); }
        }

        /// <summary>
        /// Informational version of the assembly, or <see cref="Version"/> when it has none.
        /// </summary>
        public string InfoVersion
        {
            get
            {
                var attributes = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
                if (attributes.Length == 0)
                    return Version;
                return ((AssemblyInformationalVersionAttribute)attributes[0]).InformationalVersion;
            }
        }
    }
}
