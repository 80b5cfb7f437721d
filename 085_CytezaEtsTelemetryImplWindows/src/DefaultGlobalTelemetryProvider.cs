/*
 * Gathers telemetry context on Windows: a persistent machine id with hardware details, a
 * persistent user id with regional settings, and application, library and OS versions.
 * InitializeAsync starts three loaders, keeps their tasks in a list readable through
 * LoadInfoTasks, and returns at once. Machine, User and Versions therefore hold placeholder values
 * until the matching task finishes. The ids are Guids read from, or written to, files under the
 * shared and per-user application data folders. Hardware and OS details come from WMI queries, and
 * some of those queries swallow failures so the affected data stays empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Services;

namespace Cyteza.Ets.Telemetry.Impl.Windows
{
    public class DefaultGlobalTelemetryProvider : IGlobalTelemetryProvider
    {
        private readonly IGlobalTelemetryConfiguration _configuration;

        /// <summary>
        /// Each InitializeAsync call appends three more tasks rather than replacing earlier ones.
        /// </summary>
        private readonly IList<Task> _loadInfoTasks;

        /// <summary>
        /// The empty Guid is the "not loaded yet" marker that LoadMachineDataAsync checks before
        /// doing any work.
        /// </summary>
        public MachineData Machine { get; private set; } = new MachineData(Guid.Empty, string.Empty, null, null, null, null);

        /// <inheritdoc />
        public Guid SessionId { get; set; } = Guid.NewGuid();

        /// <inheritdoc />
        public UserData User { get; private set; } = new UserData(Guid.Empty, string.Empty, null);

        /// <inheritdoc />
        public VersionData Versions { get; private set; } =
            new VersionData("6.0.0", "0.0.1", null);

        public DefaultGlobalTelemetryProvider(IGlobalTelemetryConfiguration configuration)
        {
            _configuration = configuration;
            _loadInfoTasks = new List<Task>();
        }

        /// <summary>
        /// Exposes the live list, so callers that need populated data wait on these tasks after
        /// InitializeAsync.
        /// </summary>
        public IEnumerable<Task> LoadInfoTasks => _loadInfoTasks;

        /// <inheritdoc />
        public Task InitializeAsync()
        {
            // Each loader runs synchronously up to its first incomplete await, so file and WMI
            // work can already happen here. Exceptions thrown inside the async loaders end up in
            // the stored tasks rather than being thrown from this method.
            _loadInfoTasks.Add(LoadUserDataAsync());

            _loadInfoTasks.Add(LoadMachineDataAsync());

            _loadInfoTasks.Add(LoadVersionsAsync());

            // The returned task does not cover the loaders; only LoadInfoTasks reflects their
            // completion.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Produces six pairs: hdCount, hdInfos, driveCount, driveInfos, videoControllerCount and
        /// videoControllerInfos. Each count sits next to a list of per-item dictionaries.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> GetAdditionalMachineInfo()
        {
            var info = new List<KeyValuePair<string, object>>(GetHardDiskInfo());
            info.AddRange(GetLogicalDrives());
            info.AddRange(GetVideoControllerInfo());

            return info;
        }

        /// <summary>
        /// This is an iterator, so the eight values are read from the current thread's culture when
        /// the sequence is enumerated, not when LoadUserDataAsync runs.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> GetAdditionalSettings()
        {
            yield return new KeyValuePair<string, string>("shortDateFormat", DateTimeFormatInfo.CurrentInfo.ShortDatePattern);
            yield return new KeyValuePair<string, string>("longDateFormat", DateTimeFormatInfo.CurrentInfo.LongDatePattern);
            yield return new KeyValuePair<string, string>("shortTimeFormat", DateTimeFormatInfo.CurrentInfo.ShortTimePattern);
            yield return new KeyValuePair<string, string>("longTimeFormat", DateTimeFormatInfo.CurrentInfo.LongTimePattern);
            yield return new KeyValuePair<string, string>("thousandSeparator", NumberFormatInfo.CurrentInfo.NumberGroupSeparator);
            yield return new KeyValuePair<string, string>("decimalSeparator", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            yield return new KeyValuePair<string, string>("dateSeparator", DateTimeFormatInfo.CurrentInfo.DateSeparator);
            yield return new KeyValuePair<string, string>("timeSeparator", DateTimeFormatInfo.CurrentInfo.TimeSeparator);
        }

        private static int GetCpuCount()
        {
            // We hardly imagine a scenario where this will change while the app is running.
            return Environment.ProcessorCount;
        }

        /// <summary>
        /// The ".net" entry is always yielded first. When GetOsInfo returns null, the sequence ends
        /// after that single pair.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> GetEnvironmentVersions()
        {
            // https://docs.microsoft.com/en-us/windows/win32/cimwin32prov/win32-operatingsystem

            yield return new KeyValuePair<string, string>(".net", RuntimeInformation.FrameworkDescription);

            var info = GetOsInfo();
            if (info == null) { yield break; }

            // Sets e.g. "10.0.123" and "Microsoft Windows 10 [...]"
            yield return new KeyValuePair<string, string>("windows", info.Version);
            // The friendly name already has the version appended by GetOsInfo.
            yield return new KeyValuePair<string, string>("windowsFriendlyName", info.FriendlyName);
        }

        /// <summary>
        /// Queries MSFT_PhysicalDisk in the storage namespace. If connecting or querying throws a
        /// ManagementException, the result is hdCount 0 with an empty list.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> GetHardDiskInfo()
        {
            // Please go to https://docs.microsoft.com/en-us/previous-versions/windows/desktop/stormgmt/msft-physicaldisk?redirectedfrom=MSDN for detailed infos
            var infos = new List<Dictionary<string, object>>();

            var count = 0;
            // The "." host selects the local computer. The scope is connected before it is
            // assigned to the searcher.
            var scope = new ManagementScope(@"\\.\root\microsoft\windows\storage");
            using (var mos = new ManagementObjectSearcher("SELECT FriendlyName,Size,BusType,MediaType FROM MSFT_PhysicalDisk"))
            {
                try
                {
                scope.Connect();
                mos.Scope = scope;
                foreach (ManagementObject hd in mos.Get())
                {
                    try
                    {
                        count++;
                        var hdInfo = new Dictionary<string, object>
                        {
                            {"hdId", hd["FriendlyName"]}, {"hdSize", hd["Size"]}, {"hdBusType", hd["BusType"]}, {"hdMediaType", hd["MediaType"]}
                        };

                        infos.Add(hdInfo);
                    }
                    catch (Exception)
                    {
                    }
                }
                }
                catch (ManagementException)
                {
                }
            }

            // The values in each disk dictionary are raw WMI property values, without any
            // conversion.
            return new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("hdCount", count), new KeyValuePair<string, object>("hdInfos", infos) };
        }

        private static IEnumerable<KeyValuePair<string, object>> GetLogicalDrives()
        {
            var infos = new List<Dictionary<string, object>>();
            // Only fixed drives that report ready are considered, so removable, network and empty
            // optical drives are excluded.
            var drives = DriveInfo.GetDrives()
                .Where(d => d.DriveType == DriveType.Fixed && d.IsReady);
            var count = 0;
            foreach (var driveInfo in drives)
            {
                var info = new Dictionary<string, object>();
                try
                {
                    info.Add("label", driveInfo.Name);
                    info.Add("totalSize", driveInfo.TotalSize);
                    info.Add("AvailableSize", driveInfo.AvailableFreeSpace);
                    // The count is increased only after both sizes were read, so a drive that
                    // throws is neither counted nor listed.
                    count++;

                    infos.Add(info);
                }
                catch (Exception)
                {
                    //ignore the drive if some problem occurred while retrieving the infos
                }
            }

            return new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("driveCount", count),
                new KeyValuePair<string, object>("driveInfos", infos)
            };
        }

        /// <summary>
        /// Returns null when the query yields no instance or when anything throws, and
        /// GetEnvironmentVersions checks for that null.
        /// </summary>
        private static WindowsInfo GetOsInfo()
        {
            try
            {
                using (var mos = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_OperatingSystem"))
                {
                    var moc = mos.Get();
                    // Retrieve the first instance. Win32_OperatingSystem should get the instance of OS only.

                    var firstMoEnumerator = moc.GetEnumerator();
                    if (!firstMoEnumerator.MoveNext()) { return default; }

                    var firstMo = firstMoEnumerator.Current;

                    var version = Convert.ToString(firstMo["Version"]);
                    var friendlyName = Convert.ToString(firstMo["Caption"]);

                    // For example, a Caption "X" with Version "10.0.1" gives FriendlyName "X
                    // 10.0.1".
                    return new WindowsInfo { Version = version, FriendlyName = friendlyName + " " + version };
                }
            }
            catch (Exception)
            {
                return default;
            }
        }

        private static string GetVersionFromAssembly(Assembly assembly)
        {
            // Assembly.GetEntryAssembly can return null, for instance when the process is hosted
            // by unmanaged code, and then this fallback string is used.
            if (assembly == null) { return "0.0.0.0"; }

            return assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// AdapterRAM is recorded only when WMI returns it as a boxed uint; otherwise the entry
        /// holds just the description, which may be null.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> GetVideoControllerInfo()
        {
            var infos = new List<Dictionary<string, object>>();
            using (var mos = new ManagementObjectSearcher("SELECT Description,AdapterRAM FROM Win32_VideoController"))
            {
                var count = 0;
                foreach (ManagementObject videoController in mos.Get())
                {
                    count++;
                    var info = new Dictionary<string, object> { { "controllerDescription", videoController["Description"]?.ToString() } };

                    if (videoController["AdapterRAM"] is uint ram)
                    {
                        info.Add("controllerRam", ram);
                    }

                    infos.Add(info);
                }

                return new List<KeyValuePair<string, object>>
                {
                    new KeyValuePair<string, object>("videoControllerCount", count),
                    new KeyValuePair<string, object>("videoControllerInfos", infos)
                };
            }
        }

        /// <summary>
        /// Only the first line is read. Returning null for a blank or non-Guid line lets the caller
        /// write a fresh id in its place.
        /// </summary>
        private static async Task<Guid?> LoadGuidFromFileAsync(string path)
        {
            string firstLine;

            using (var reader = File.OpenText(path))
            {
                firstLine = await reader.ReadLineAsync().ConfigureAwait(false);
            }

            if (!string.IsNullOrWhiteSpace(firstLine) && Guid.TryParse(firstLine, out var id))
            {
                return id;
            }

            return default;
        }

        /// <summary>
        /// WMI reports both properties in kilobytes, hence the multiplication. For example,
        /// 8,388,608 KB becomes 8,589,934,592 bytes. Returns null when no instance carries the
        /// value as a ulong.
        /// </summary>
        private static ulong? QueryMemory(MemoryType memoryType)
        {
            // Only AvailableMemory maps to free memory; any other value queries the total.
            var query = memoryType == MemoryType.AvailableMemory ? "FreePhysicalMemory" : "TotalVisibleMemorySize";

            using (var mos = new ManagementObjectSearcher("SELECT " + query + " FROM Win32_OperatingSystem"))
            {
                // Retrieve the first instance. Win32_OperatingSystem should get the instance of OS only.
                foreach (var mo in mos.Get())
                {
                    if (mo[query] is ulong memory)
                    {
                        return memory * 1024;
                    }
                }
            }

            return default;
        }

        private static async Task<Guid> WriteNewGuidToFileAsync(string path)
        {
            var id = Guid.NewGuid();

            // Creates any missing parent folders, then CreateText truncates an existing file, so
            // an unparsable id file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(path) ?? throw new Exception("Path info not present"));
            using (var writer = File.CreateText(path))
            {
                await writer.WriteLineAsync(id.ToString()).ConfigureAwait(false);
            }

            return id;
        }

        private async Task<Guid> CreateOrLoadGuidFromFileAsync(string path)
        {
            // A blank path is rejected before touching the file system.
            if (string.IsNullOrWhiteSpace(path)) { throw new ArgumentException("empty path not valid", nameof(path)); }

            if (!File.Exists(path))
            {
                return await WriteNewGuidToFileAsync(path).ConfigureAwait(false);
            }

            // The write runs only when loading returned null. The id therefore stays stable across
            // runs as long as the file keeps a valid Guid on its first line.
            return await LoadGuidFromFileAsync(path).ConfigureAwait(false) ?? await WriteNewGuidToFileAsync(path).ConfigureAwait(false);
        }

        private enum MemoryType
        {
            PhysicalMemory,
            AvailableMemory
        }

        private async Task LoadMachineDataAsync()
        {
            if (Machine.Id == Guid.Empty)
            {
                // The configured relative path is placed under the machine-wide data folder, so
                // all users share one machine id. A rooted configured path would make Path.Combine
                // ignore the folder.
                var machineInfoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _configuration.MachineGuidFilePath);

                var totalMemory = QueryMemory(MemoryType.PhysicalMemory);
                var availableMemory = QueryMemory(MemoryType.AvailableMemory);
                var cpuCount = GetCpuCount();
                // Uses the language the OS was installed with, whereas LoadUserDataAsync uses the
                // user's current UI language.
                var osLanguage = CultureInfo.InstalledUICulture.IetfLanguageTag;
                var id = await CreateOrLoadGuidFromFileAsync(machineInfoPath).ConfigureAwait(false);

                // Machine is replaced in one assignment, so readers see either the placeholder or
                // the complete data.
                Machine = new MachineData(id, osLanguage, totalMemory, availableMemory, cpuCount, GetAdditionalMachineInfo());
            }
        }

        private async Task LoadUserDataAsync()
        {
            if (User.Id == Guid.Empty)
            {
                // Uses the per-user roaming folder, so each Windows user gets a separate id.
                var userInfoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _configuration.UserGuidFilePath);

                var id = await CreateOrLoadGuidFromFileAsync(userInfoPath).ConfigureAwait(false);

                // <see href="https://docs.microsoft.com/en-us/dotnet/api/system.globalization.cultureinfo.currentculture">CultureInfo.CurrentUICulture</see>
                var language = CultureInfo.CurrentUICulture.IetfLanguageTag;
                // The settings sequence is lazy and is read whenever UserData enumerates it.
                User = new UserData(id, language, GetAdditionalSettings());
            }
        }

        private Task LoadVersionsAsync()
        {
            // Entry assembly is the host application; executing assembly is this telemetry
            // library.
            var applicationVersion = GetVersionFromAssembly(Assembly.GetEntryAssembly());
            var adapterVersion = GetVersionFromAssembly(Assembly.GetExecutingAssembly());
            var environmentVersions = GetEnvironmentVersions();

            Versions = new VersionData(applicationVersion, adapterVersion, Versions.AdditionalValues.Concat(environmentVersions));

            // All work here is synchronous, so the returned task is already complete.
            return Task.CompletedTask;
        }
    }

    // GetVersionEx not used, https://docs.microsoft.com/en-us/windows/win32/api/winnt/ni-winnt-osversioninfoexa
    public class WindowsInfo
    {
        public WindowsInfo()
        {
        }

        /// <summary>
        /// The internal setters mean only this assembly fills the values, as GetOsInfo does.
        /// </summary>
        public string Version { get; internal set; }

        public string FriendlyName { get; internal set; }
    }
}
