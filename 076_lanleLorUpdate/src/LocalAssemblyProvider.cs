/*
 * Decides which assemblies listed in an update description must be downloaded by comparing them
 * with files under the configured destination folder, and finds the culture folders installed
 * beside the application. GetAssembliesToUpdate filters each description and asks
 * TryGetLocalAssembly to find and load a matching local file. It then compares file versions, or,
 * when nothing local is found, compares the running application's version text with the
 * description's. Configuration must be assigned with a non-empty DestinationLocation before
 * GetAssembliesToUpdate is called; the culture lookup does not use it.
 */
namespace lanleLor.Update
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;

    using lanleLor.Base.Logger;
    using lanleLor.Extensibility;
    using lanleLor.Base.ToBeReviewed;
    using lanleLor.Update.Interfaces;
    using lanleLor.Base.Interfaces;
    using lanleLor.Utils;

    /// <summary>
    /// Provides local assemblies where it is possible to upgrade local ones to newer version.
    /// </summary>
    public class LocalAssemblyProvider : ILocalAssemblyProvider
    {
        private readonly IAssemblyFilter _assemblyFilter;

        private readonly IPathUtils _pathUtils;

        private static readonly Logger Log = Logger.GetLogger();

        /// <summary>
        /// Matches culture folder names such as "en-US": two or three lowercase letters, a hyphen,
        /// then two or three uppercase letters. LookForCultureInfos adds the ^ and $ anchors so the
        /// whole name must match.
        /// </summary>
        private const string CultureInfoPattern = "[a-z]{2,3}-[A-Z]{2,3}";

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalAssemblyProvider"/> class.
        /// </summary>
        /// <param name="assemblyFilter">The assembly filter.</param>
        /// <param name="pathUtils">Path Utils</param>
        public LocalAssemblyProvider(IAssemblyFilter assemblyFilter, IPathUtils pathUtils)
        {
            _assemblyFilter = assemblyFilter;
            _pathUtils = pathUtils;
        }

        /// <summary>
        /// Gets the assemblies to update.
        /// </summary>
        /// <param name="assemblyDescriptions">
        /// The assembly Descriptions. Normally contains the elements of main Assemblies tag inside update description doc (updatedescription.xml).
        /// </param>
        /// <returns>
        /// List of assemblies which should be updated.
        /// </returns>
        public List<IAssemblyDescription> GetAssembliesToUpdate(IEnumerable<IAssemblyDescription> assemblyDescriptions)
        {
            // Checked up front because TryGetLocalAssembly builds every candidate path from
            // DestinationLocation.
            if (string.IsNullOrEmpty(Configuration.DestinationLocation))
            {
                throw new ArgumentException("DestinationLocation not set");
            }

            var assembliesToUpdate = new List<IAssemblyDescription>();

            foreach (var assemblyDescription in assemblyDescriptions)
            {
                if (!_assemblyFilter.ConsiderAssembly(assemblyDescription))
                {
                    continue;
                }

                // Files whose name begins with "lanleLor." are never returned, even when the
                // filter accepts them.
                if (assemblyDescription.File.StartsWith("lanleLor."))
                {
                    continue;
                }

                // A false result covers several cases: no file in the destination root or its
                // "binaries" subfolder, a name that resolves outside the destination, or a
                // black-listed name that exists locally. All of them fall through to the version
                // check below.
                if (!TryGetLocalAssembly(assemblyDescription, out var localAssembly))
                {
                    // With no local file, the description is added only when its version text
                    // sorts after the running application's version text in an ordinal,
                    // character-by-character string comparison.
                    if (string.Compare(lanleLor.Version.Version.VersionNumbers, assemblyDescription.Version.ToString(), StringComparison.Ordinal) < 0)
                    {
                        assemblyDescription.AssemblyState = AssemblyState.New;
                        assembliesToUpdate.Add(assemblyDescription);
                        Log.LogInfo("New assembly to be downloaded: {0} ({1})", assemblyDescription.File, assemblyDescription.Version);
                    }
                }
                else
                {
                    if (CompareAssembliesVersions(assemblyDescription, localAssembly))
                    {
                        assemblyDescription.AssemblyState = AssemblyState.New;
                        assembliesToUpdate.Add(assemblyDescription);
                        Log.LogInfo("Assembly to be updated: {0} ({1})", assemblyDescription.File, assemblyDescription.Version);
                    }
                }
            }

            return assembliesToUpdate;
        }

        /// <summary>
        /// Gets the update configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public IUpdateConfiguration Configuration { get; set; }

        /// <summary>
        /// Looks for culture infos in the given path / directory.
        /// </summary>
        /// <param name="directory">The directory.</param>
        public List<CultureInfo> LookForCultureInfos(string directory)
        {
            // Searches all subfolders recursively and keeps those whose whole name matches the
            // pattern. Distinct removes repeats when the same culture folder name occurs at
            // several depths.
            return Directory.EnumerateDirectories(directory, "*", SearchOption.AllDirectories)
                .Select(subDir => new DirectoryInfo(subDir))
                .Where(directoryInfo => Regex.IsMatch(directoryInfo.Name, "^" + CultureInfoPattern + "$"))
                .Select(directoryInfo => new CultureInfo(directoryInfo.Name))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Wraps LookForCultureInfos for the application directory and turns any exception from the
        /// directory search or culture creation into an empty list after a debug log.
        /// </summary>
        public List<CultureInfo> GetInstalledCultures()
        {
            try
            {
                var appPath = _pathUtils.GetApplicationDirectory();
                return LookForCultureInfos(appPath);
            }
            catch (Exception e)
            {
                Log.LogDebug(e, $"Failed to find installed cultrues. Reason: {e.Message}");
                return new List<CultureInfo>();
            }
        }

        private static bool CompareAssembliesVersions(IAssemblyDescription assemblyDescription, Assembly localAssembly)
        {
            try
            {
                var fileVersionFromLocalAssembly = VersionExtractor.ExtractFirstOccurrenceOfVersion(FileVersionInfo.GetVersionInfo(new Uri(localAssembly.GetName().CodeBase).LocalPath).FileVersion);
                var localAssemblyVersion = System.Version.Parse(fileVersionFromLocalAssembly);
                var updateVersion = System.Version.Parse(assemblyDescription.Version.ToString());

                return localAssemblyVersion.CompareTo(updateVersion) < 0;
            }
            catch (Exception e)
            {
                Log.LogDebug(e, $"Error when comparing {assemblyDescription.Name} with version {assemblyDescription.Version} to local assembly {localAssembly.FullName} with verison {FileVersionInfo.GetVersionInfo(localAssembly.GetName().CodeBase.Replace("file:///", string.Empty)).FileVersion}");

                return false;
            }
        }

        /// <summary>
        /// Looks first at DestinationLocation\File and then at DestinationLocation\binaries\File,
        /// loading the first one that exists into the current process with Assembly.LoadFrom.
        /// localAssembly stays null whenever false is returned.
        /// </summary>
        private bool TryGetLocalAssembly(IFileDescription fileDescription, out Assembly localAssembly)
        {
            localAssembly = null;
            var filePath = Path.Combine(Configuration.DestinationLocation, fileDescription.File);
            var binariesFilePath = Path.Combine(Configuration.DestinationLocation, "binaries", fileDescription.File);

            // Both candidate paths must resolve inside the destination, so a name such as
            // "..\x.dll" is rejected before any file is touched or loaded.
            if (!IsInsideDirectory(Configuration.DestinationLocation, filePath) ||
                !IsInsideDirectory(Configuration.DestinationLocation, binariesFilePath))
            {
                Log.LogDebug(null, $"Assembly file name {fileDescription.File} points outside of {Configuration.DestinationLocation}");
                return false;
            }

            if (File.Exists(filePath) || File.Exists(binariesFilePath))
            {
                // Black-listed names are reported as not found only when such a file exists
                // locally, so they are never loaded here.
                if (AssemblyClassificator.AssemblyLoaderBlackList.Contains(fileDescription.File))
                {
                    return false;
                }
            }

            if (File.Exists(filePath))
            {
                localAssembly = System.Reflection.Assembly.LoadFrom(filePath);
                Log.LogDebug(null, $"Assembly {fileDescription.File} exists in {filePath} with version {localAssembly.ImageRuntimeVersion}");
                return true;
            }

            if (File.Exists(binariesFilePath))
            {
                localAssembly = System.Reflection.Assembly.LoadFrom(binariesFilePath);
                Log.LogDebug(null, $"Assembly {fileDescription.File} exists in {binariesFilePath} with version {localAssembly.ImageRuntimeVersion}");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends exactly one separator to the normalized base so sibling folders do not match.
        /// Base "C:\app" becomes "C:\app\", which accepts "C:\app\a.dll" but rejects
        /// "C:\app2\a.dll". The prefix comparison ignores case.
        /// </summary>
        private static bool IsInsideDirectory(string baseDirectory, string path)
        {
            var fullBase = Path.GetFullPath(baseDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
    }
}
