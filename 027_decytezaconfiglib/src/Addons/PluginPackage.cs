/*
 * Represents an installed plugin and manages the library files its package declares. ReadInterface
 * parses the interface XML for class settings and the libs list. Each lib becomes a Dependency
 * kept both in this package's list and in a static list shared by all packages. Install copies the
 * package through the base class, then hands Config libraries that are new, or newer than an
 * already registered copy, to an external helper process. Remove deletes the package folders and
 * asks the same helper to remove libraries that no other package still names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

using de.cyteza.config_lib.Core;
using static de.cyteza.config_lib.Core.AssemblyValidator;

using Selsatia.Common.Core;
using Selsatia.Common.Core.Extension;


namespace de.cyteza.config_lib.Addons
{
    public class PluginPackage : Addon
    {
        private const string PrivilegedFileProcessor = "PrivilegedFileProcessor.exe";
        private static readonly string[] SatellitePluginAssemblies = new[] {"0-6", "1-9"};

        /// <summary>
        /// Shared by every instance. A library declared by several packages appears once per
        /// package, and those duplicates drive the version check on install and the keep-or-remove
        /// decision on removal.
        /// </summary>
        private static IList<Dependency> allDependencies = new List<Dependency>();
        private IList<Dependency> dependencies;

        private string className = string.Empty;
        private int maxInstance;
        private string addinId = string.Empty;

        public PluginPackage()
        {
            AddonType = AddonType.PlugIn;
        }

        /// <summary>
        /// A read-only wrapper over the live list, so later additions and removals show through it.
        /// </summary>
        public static ReadOnlyCollection<Dependency> AllDependencies
        {
            get { return new ReadOnlyCollection<Dependency>(allDependencies); }
        }

        public static IEnumerable<Dependency> ClientDependencies
        {
            // Deployment is treated as flags: an entry counts when its Client bit is set, alone or
            // with Config. The query runs again each time it is enumerated.
            get { return allDependencies.Where(d => ((byte)d.Deployment & (byte)Deployment.Client) != 0); }
        }

        public static IEnumerable<Dependency> ConfigDependencies
        {
            get { return allDependencies.Where(d => ((byte)d.Deployment & (byte)Deployment.Config) != 0); }
        }

        public string ClassName
        {
            get { return className; }
            private set { className = value; }
        }

        public int MaxInstance
        {
            get { return maxInstance; }
            private set { maxInstance = value; }
        }

        public string AddinId
        {
            get { return addinId; }
            private set { addinId = value; }
        }

        public override bool Install(string srcFile, string srcPath, string destData, string destSrc)
        {
            // Dependencies are installed only after the base copy succeeds. Failures there are
            // reported and logged but do not change the returned result.
            bool success = base.Install(srcFile, srcPath, destData, destSrc);
            if (success)
            {
                try
                {
                    InstallDependencies();
                }
                catch (Exception e)
                {
                    MessageBox.Show(
                        string.Format(CTranslate.Lng.Translate("#msg.system.copy.error"), e.Message),
                        CTranslate.Lng.Translate("#msg.error"));
                    CLog.Error.Log(e);
                }
            }

            return success;
        }

        public override void Remove()
        {
            string installedAssembly = Path.Combine(FilePath, "plugin_config.dll");
            if (File.Exists(installedAssembly))
            {
                File.Delete(installedAssembly);
            }
            Directory.Delete(FilePath, true);
            // Widget scripts live outside the package folder, under
            // BasePath/../scripts/widgets/InternalID, so they are deleted separately when present.
            string widgetsPath = Path.Combine(BasePath, "..", "scripts", "widgets", InternalID);
            if (Directory.Exists(widgetsPath))
            {
                Directory.Delete(widgetsPath, true);
            }
            // RemoveDependencies is async void, so Remove returns without waiting for the helper
            // or for this package's entries to leave the shared list.
            RemoveDependencies();
        }

        internal void CheckAssembly()
        {
            if (SatellitePluginAssemblies.Contains(InternalID))
            {
                return;
            }

            string installedAssembly = "plugin_config.dll";
            string assemblyPath = Path.Combine(FilePath, installedAssembly);
            Loader.LoadAssembly(assemblyPath, 4);

            installedAssembly = InternalID + "_client.dll";
            assemblyPath = Path.Combine(FilePath, installedAssembly);
            Loader.LoadAssembly(assemblyPath, 4);
        }

        private void InstallDependencies()
        {
            // The work runs on a pool thread, but GetResult blocks until it ends. Install
            // therefore waits, and any exception thrown inside, other than the IOException handled
            // by the helper runner, reaches Install's catch.
            Task.Run(() =>
            {
                if (dependencies.IsNotNullOrEmpty())
                {
                    // Only entries with the Config bit are handed to the helper; Client-only
                    // libraries are left alone.
                    var configDependencies = dependencies.Where(d => ((byte)d.Deployment & (byte)Deployment.Config) != 0);
                    if (configDependencies.IsNotNullOrEmpty())
                    {
                        IList<string> lst = new List<string>();
                        foreach (var dependency in configDependencies)
                        {
                            if (CheckDependency(dependency))
                            {
                                string dep = dependency.Name;
                                lst.Add(dep);
                            }
                        }
                        if (lst.IsNotEmpty())
                        {
                            string args = string.Format("/mode:Installation /target:\"{0}\" /source:\"{1}\"", CConfig.AppPath, Path.Combine(FilePath, Dependency.Directory));
                            // All names go into one quoted argument joined by the path separator,
                            // with quotes stripped so they cannot close it early; on Windows,
                            // a.dll and b.xml become "a.dll;b.xml".
                            args += (" \"" + string.Join(Path.PathSeparator.ToString(), lst).Replace("\"", string.Empty) + "\"");
                            ExecutePrivilegedFileProcessor(args);
                        }
                    }
                }
            }).GetAwaiter().GetResult();
        }

        private async void RemoveDependencies()
        {
            await Task.Run(() =>
            {
                if (dependencies.IsNotNullOrEmpty())
                {
                    var configDependencies = dependencies.Where(d => ((byte)d.Deployment & (byte)Deployment.Config) != 0);
                    if (configDependencies.IsNotNullOrEmpty())
                    {
                        IList<string> lst = new List<string>();
                        foreach (var dependency in configDependencies)
                        {
                            // Counted before this package's entries are removed below, so a count
                            // of one means only this package still declares the name; libraries
                            // shared with other packages stay installed.
                            if (allDependencies.Count(d => d.Name == dependency.Name) == 1)
                            // not needed any more
                            {
                                lst.Add(dependency.Name);
                            }
                        }
                        if (lst.IsNotEmpty())
                        {
                            string args = string.Format("/mode:Removal /target:\"{0}\"", CConfig.AppPath);
                            args += (" \"" + string.Join(Path.PathSeparator.ToString(), lst).Replace("\"", string.Empty) + "\"");
                            ExecutePrivilegedFileProcessor(args);
                        }
                    }

                    // List.Remove matches through Dependency.Equals on name, version and
                    // timestamp, and drops the first matching entry.
                    foreach (var dependency in dependencies)
                    {
                        allDependencies.Remove(dependency);
                    }
                }
            });
        }

        private static void ExecutePrivilegedFileProcessor(string args)
        {
            string fileName = Path.Combine(CConfig.AppPath, PrivilegedFileProcessor);
            if (File.Exists(fileName))
            {
                try
                {
                    using (var process = new Process())
                    {
                    process.StartInfo.FileName = fileName;
                    process.StartInfo.Arguments = args;
                    process.StartInfo.WorkingDirectory = Path.GetDirectoryName(fileName);
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.Start();
                    // Blocks until the helper exits. A nonzero exit code is only logged, and
                    // nothing happens at all when the executable is absent.
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        CLog.Error.Log(string.Format("Process [{0}] error [{1}] occured.", PrivilegedFileProcessor,
                                                     process.ExitCode));
                    }
                    }
                }
                catch (IOException exp)
                {
                    // Only IOException is caught here; other failures from starting the process
                    // propagate to the caller.
                    CLog.Error.Log(exp);
                }
            }
        }

        internal void ReadInterface(XmlReader xml)
        {
            xml.MoveToContent();
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                    var name = xml.Name;
                    switch (name)
                    {
                        case "libs":
                        // ReadSubtree confines AddDependencies to the libs element. Disposing it
                        // leaves the outer reader at the end of libs, so this loop does not see
                        // the lib children again.
                        using (var rel = xml.ReadSubtree())
                        {
                            AddDependencies(rel);
                        }
                        break;
                        
                        case "class":
                        ClassName = xml.GetAttribute("nsconfig");
                        string s_int = xml.GetAttribute("max_instance_count");
                        int i_int = 0;
                        // An absent or non-numeric max_instance_count keeps the previous
                        // MaxInstance, which starts at zero. Absent nsconfig or addinId attributes
                        // set null.
                        if (Int32.TryParse(s_int, out i_int))
                        {
                            MaxInstance = i_int;
                        }

                        addinId = xml.GetAttribute("addinId");

                        break;
                    }
                    continue;
                }
            }
        }

        private void AddDependencies(XmlReader xml)
        {
            // Created lazily, so a package without a libs element keeps a null list.
            if (dependencies == null)
            {
                dependencies = new List<Dependency>();
            }

            xml.MoveToContent();
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                    switch (xml.Name)
                    {
                        case Dependency.Directory:
                        Dependency dependency = new Dependency(InternalID, FilePath, xml);
                        dependencies.Add(dependency);
                        allDependencies.Add(dependency);
                        break;
                    }
                    break;
                }
            }
        }

        private bool CheckDependency(Dependency dependency)
        {
            bool v = false;
            if (allDependencies != null)
            {
                Dependency d = null;
                // The entry being checked is already in the shared list, so a count above one
                // means another package registered the same name. For example, if package A
                // registered x.dll 1.2.0 and this package brings x.dll 1.3.0, the count is two, d
                // is A's entry, and 1.3.0 > 1.2.0 allows installing.
                if (allDependencies.Count(d_ => d_.Name == dependency.Name) > 1)
                // Assembly was already registered, check version/timestamp
                {
                    // With three or more copies, only the first other entry in list order is
                    // compared.
                    d = allDependencies.First(d_ => !Object.ReferenceEquals(d_, dependency) && d_.Name == dependency.Name);
                    if (dependency.IsAssembly)
                    {
                        // compare version
                        v = dependency.Version > d.Version;
                    }
                    else
                    {
                        // compare timestamp
                        v = dependency.Timestamp > d.Timestamp;
                    }
                    // The comparison is strict, so an equal version or timestamp is not installed
                    // again.
                    if (!v)
                    {
                        CLog.Warn.Log(string.Format("Assembly [{0}] version [{1}] is less than or equal than the installed one [{2}]!", dependency.Name, dependency.Version, d.Version));
                    }
                    else
                    {
                        CLog.Msg.Log(dependency.ToString());
                    }
                }
                else
                // nothing found
                {
                    // The only registration is this entry itself, so it installs.
                    v = true;
                    CLog.Msg.Log(dependency.ToString());
                }
            }

            return v;
        }
    }
}
