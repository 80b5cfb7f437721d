/*
 * A recorder configuration: the sources (bus interfaces) to record, the sinks to write to and an
 * optional project metadata file. Saved as JSON; each source and sink names its kind in "Type"
 * ("Cyteza" source; "RollingFile", "Database", "Syslog", "Console", "Pipe" sinks). A file that
 * cannot be read as a configuration gives a RecorderConfigurationException that says why.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Lorvinor.Recorder.Core.MetaData;
using Lorvinor.Recorder.Engine.MetaData;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Engine.Sources;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Lorvinor.Recorder.Engine
{
    public class RecorderConfigurationException : Exception
    {
        public RecorderConfigurationException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public class RecorderConfiguration
    {
        public List<SourceConfiguration> Sources { get; set; } = new();

        public List<SinkConfiguration> Sinks { get; set; } = new();

        /// <summary>Project metadata file (names, datapoint types); relative to the configuration file.</summary>
        public string MetaData { get; set; }

        /// <summary>The file this configuration was loaded from or saved to.</summary>
        [JsonIgnore]
        public string FileName { get; private set; }

        private static JsonSerializerSettings SerializerSettings => new()
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
            Converters =
            {
                new StringEnumConverter(),
                new KindConverter<SourceConfiguration>("SourceConfiguration"),
                new KindConverter<SinkConfiguration>("SinkConfiguration"),
                new KindConverter<RollingStrategyConfiguration>("Configuration"),
            },
        };

        public static async Task<RecorderConfiguration> LoadAsync(string fileName)
        {
            string json;
            using (var reader = new StreamReader(fileName, Encoding.UTF8))
                json = await reader.ReadToEndAsync();
            RecorderConfiguration config;
            try
            {
                config = JsonConvert.DeserializeObject<RecorderConfiguration>(json, SerializerSettings);
            }
            catch (JsonException ex)
            {
                throw new RecorderConfigurationException($"Invalid recorder configuration {fileName}: {ex.Message}", ex);
            }
            if (config == null)
                throw new RecorderConfigurationException($"Invalid recorder configuration {fileName}: empty");
            config.Sources ??= new();
            config.Sinks ??= new();
            config.FileName = Path.GetFullPath(fileName);
            config.Validate();
            return config;
        }

        public async Task SaveAsync(string fileName)
        {
            string json = JsonConvert.SerializeObject(this, SerializerSettings);
            using (var writer = new StreamWriter(fileName, false, new UTF8Encoding(false)))
                await writer.WriteAsync(json);
            FileName = Path.GetFullPath(fileName);
        }

        /// <summary>Throws a RecorderConfigurationException for a source or sink that cannot work as configured.</summary>
        public void Validate()
        {
            foreach (var group in Sources.GroupBy(s => s.Id).Where(g => g.Count() > 1))
                throw new RecorderConfigurationException($"Source id '{group.Key}' is used more than once");
            foreach (var source in Sources.Where(s => s.IsEnabled))
                source.Validate();
            foreach (var sink in Sinks.Where(s => s.IsEnabled))
                sink.Validate();
        }

        /// <summary>The project information of the metadata file, or an empty one when there is none.</summary>
        public IProjectInformation GetMetaData()
        {
            if (string.IsNullOrEmpty(MetaData))
                return new ProjectInformation();
            string path = MetaData;
            if (!Path.IsPathRooted(path) && FileName != null)
                path = Path.Combine(Path.GetDirectoryName(FileName)!, path);
            return ProjectInformation.Load(path);
        }

        /// <summary>
        /// Reads and writes a family of classes by a "Type" member holding the class name less its suffix
        /// (CytezaSourceConfiguration is "Cyteza").
        /// </summary>
        private sealed class KindConverter<TBase> : JsonConverter
        {
            private readonly string _suffix;
            private readonly Dictionary<string, Type> _kinds;
            [ThreadStatic] private static bool _writing;

            public KindConverter(string suffix)
            {
                _suffix = suffix;
                _kinds = typeof(TBase).Assembly.GetTypes()
                    .Where(t => typeof(TBase).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith(suffix))
                    .ToDictionary(KindOf, StringComparer.OrdinalIgnoreCase);
            }

            private string KindOf(Type t) => t.Name.Substring(0, t.Name.Length - _suffix.Length);

            public override bool CanConvert(Type objectType) => typeof(TBase).IsAssignableFrom(objectType);

            public override bool CanWrite => !_writing;

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                    return null;
                var obj = JObject.Load(reader);
                string kind = (string)obj["Type"];
                if (kind == null || !_kinds.TryGetValue(kind, out var type))
                    throw new JsonSerializationException($"Unknown {typeof(TBase).Name} type '{kind}' at {obj.Path} (known: {string.Join(", ", _kinds.Keys)})");
                obj.Remove("Type");
                var result = Activator.CreateInstance(type);
                serializer.Populate(obj.CreateReader(), result);
                return result;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                JObject obj;
                _writing = true;
                try
                {
                    obj = JObject.FromObject(value, serializer);
                }
                finally
                {
                    _writing = false;
                }
                obj.AddFirst(new JProperty("Type", KindOf(value.GetType())));
                obj.WriteTo(writer);
            }
        }
    }
}
