/*
 * Supplies the default telemetry settings. These are file locations for a machine-wide GUID file,
 * a per-user GUID file and a metrics directory, each built from a system special folder plus
 * BaseDirectoryName. It also holds JSON serializer settings and output naming formats. Many
 * members are virtual, so a subclass can move locations. Paths are computed on every read, so
 * later changes to BaseDirectoryName or the file names change every path that uses them.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyteza.Ets.Telemetry.Abstractions.Configuration;

namespace Cyteza.Ets.Telemetry.Impl.Core.Configuration
{
    public class DefaultMetricsConfiguration : ITelemetryConfiguration
    {
        /// <summary>
        /// Shared middle segment of all three locations; Path.Combine inserts the platform
        /// separator, giving CYTEZA\ETS6 on Windows and CYTEZA/ETS6 elsewhere.
        /// </summary>
        public string BaseDirectoryName { get; set; } = Path.Combine("CYTEZA", "ETS6");

        /// <summary>
        /// A machine-wide folder, so every user shares one machine GUID file, unlike the user GUID
        /// file under ApplicationData.
        /// </summary>
        public virtual Environment.SpecialFolder MachineGuidFileBaseDirectory
        {
            get
            {
                return Environment.SpecialFolder.CommonApplicationData;
            }
        }

        public virtual string MachineGuidFileBaseDirectoryPath
        {
            get
            {
                return Environment.GetFolderPath(MachineGuidFileBaseDirectory);
            }
        }

        /// <summary>
        /// With the defaults this resolves to
        /// &lt;CommonApplicationData&gt;/CYTEZA/ETS6/machine.guid.
        /// </summary>
        public virtual string MachineGuidFilePath
        {
            get
            {
                return Path.Combine(MachineGuidFileBaseDirectoryPath, MachineGuidFileRelativePath);
            }
        }

        public virtual string MachineGuidFileRelativePath
        {
            get
            {
                return Path.Combine(BaseDirectoryName, MachineGuidFileName);
            }
        }

        public virtual System.Environment.SpecialFolder MetricsBaseDirectory
        {
            get
            {
                return Environment.SpecialFolder.CommonApplicationData;
            }
        }

        public virtual string MetricsBaseDirectoryPath
        {
            get
            {
                return Environment.GetFolderPath(MetricsBaseDirectory);
            }
        }

        /// <summary>
        /// Not virtual, but it still follows overrides of MetricsBaseDirectory or
        /// MetricsBaseDirectoryPath; the defaults give
        /// &lt;CommonApplicationData&gt;/CYTEZA/ETS6/metrics.
        /// </summary>
        public string MetricsDirectoryPath
        {
            get
            {
                return Path.Combine(MetricsBaseDirectoryPath, BaseDirectoryName, MetricsDirectoryName);
            }
        }

        /// <summary>
        /// A per-user folder, so each user profile gets its own user.guid, resolving by default to
        /// &lt;ApplicationData&gt;/CYTEZA/ETS6/user.guid.
        /// </summary>
        public virtual Environment.SpecialFolder UserGuidFileBaseDirectory
        {
            get
            {
                return Environment.SpecialFolder.ApplicationData;
            }
        }

        public virtual string UserGuidFileBaseDirectoryPath
        {
            get
            {
                return Environment.GetFolderPath(UserGuidFileBaseDirectory);
            }
        }

        public virtual string UserGuidFilePath
        {
            get
            {
                return Path.Combine(UserGuidFileBaseDirectoryPath, UserGuidFileRelativePath);
            }
        }

        public virtual string UserGuidFileRelativePath
        {
            get
            {
                return Path.Combine(BaseDirectoryName, UserGuidFileName);
            }
        }

        public virtual string UserGuidFileName => "user.guid";

        public bool WriteIndented { get; set; }

        public TimeSpan DelayBetweenWrites { get; set; } = TimeSpan.FromMinutes(30.0);

        public JsonNamingPolicy DictionaryKeyNamingPolicy { get; set; } = JsonNamingPolicy.CamelCase;

        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Builds a new options object on every read, taking the current WriteIndented and both
        /// naming policies at that moment; edits made to a returned instance are not kept.
        /// </summary>
        public JsonSerializerOptions JsonSerializerOptions
        {
            get
            {
                return new JsonSerializerOptions()
                {
                    Converters = {
                       new Serializer.Converters.MetricDataEnumerableJsonConverter(),
                       new Serializer.Converters.LogDataEnumerableJsonConverter(),
                       new Serializer.Converters.PredefinedKeysContainerJsonConverter(),
                       new Serializer.Converters.MetadataJsonConverter(),
                       new Serializer.Converters.MetadataEnumerableJsonConverter(),
                       new JsonStringEnumConverter()
                    },
                    WriteIndented = WriteIndented,
                    PropertyNamingPolicy = PropertyNamingPolicy,
                    DictionaryKeyPolicy = DictionaryKeyNamingPolicy
                };
            }
        }

        public string MachineGuidFileName { get; set; } = "machine.guid";

        public string MetricsDirectoryName { get; set; } = "metrics";

        /// <summary>
        /// Composite format string with two placeholders, which callers fill in.
        /// </summary>
        public string FileNameTemplate { get; set; } = "{0}-{1}.json";

        /// <summary>
        /// T and Z are copied literally, and hyphens stand in for colons in the time part, since
        /// Windows does not allow colons in file names.
        /// </summary>
        public string TimeStampFormat { get; set; } = "yyyy-MM-ddTHH-mm-ssZ";

        public virtual string ServiceUrl => "http://localhost:8090/api/";

        public JsonNamingPolicy PropertyNamingPolicy { get; set; } = JsonNamingPolicy.CamelCase;
    }
}
