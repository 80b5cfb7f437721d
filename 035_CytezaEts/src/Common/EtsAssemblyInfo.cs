using System.Diagnostics;

namespace Cyteza.Ets.Common
{
    /// <summary>
    /// Provides easy access to the ETS assemblies and their metadata.
    /// </summary>
    public static class EtsAssemblyInfo
    {
        /// <summary>
        /// Gets the file versions info for ETS Common.
        /// </summary>
        public static FileVersionInfo AssemblyInfo => FileVersionInfo.GetVersionInfo(EtsAssemblyProvider.EtsAssembly.Location);
    }
}
