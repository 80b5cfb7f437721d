using System.Collections.Generic;
using System.Globalization;
using lanleLor.Base.Interfaces;

namespace lanleLor.Update.Interfaces
{
    /// <summary>
    /// Provides assembly describtions. Checks the local files and provides the given assemblies with the local versions.
    /// </summary>
    public interface ILocalAssemblyProvider
    {
        /// <summary>
        /// Defines the config.
        /// </summary>
        IUpdateConfiguration Configuration { get; set; }
        
        /// <summary>
        /// Gets the assemblies from te host, which should be updated.
        /// </summary>
        /// <param name="assemblyDescriptions">The host assemblies.</param>
        /// <returns>The local assemblies</returns>
        List<IAssemblyDescription> GetAssembliesToUpdate(IEnumerable<IAssemblyDescription> assemblyDescriptions);

        /// <summary>
        /// Sorts all available cultures to the pre-defined config culture directory.
        /// </summary>
        List<CultureInfo> LookForCultureInfos(string directory);

        /// <summary>
        /// Returns all installed Resource Assemblies (not only lanleLor!)
        /// </summary>
        List<CultureInfo> GetInstalledCultures();
    }
}
