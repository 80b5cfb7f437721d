/*
 * Write-only JSON converter that turns any sequence of log entries into a JSON array; reading
 * throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyteza.Ets.Telemetry.Abstractions.Logging;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.Converters
{
    public class LogDataEnumerableJsonConverter : JsonConverter<IEnumerable<LogEntry>>
    {
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(IEnumerable<LogEntry>).IsAssignableFrom(typeToConvert);
        }

        public override IEnumerable<LogEntry> Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            throw new NotSupportedException();
        }

        public override void Write(
            Utf8JsonWriter writer,
            IEnumerable<LogEntry> value,
            JsonSerializerOptions options)
        {
            writer.WriteStartArray();

            foreach (LogEntry item in value)
            {
                // Serializing as object makes the serializer use each entry's runtime type, so
                // properties of derived entry types are written too; the same options are passed,
                // so other registered converters still apply.
                JsonSerializer.Serialize<object>(writer, item, options);
            }

            writer.WriteEndArray();
        }
    }
}
