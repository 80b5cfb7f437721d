/*
 * Write-only converter that writes any sequence of metric records as a JSON array; reading throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyteza.Ets.Telemetry.Abstractions.Serializer.DataWrappers;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.Converters
{
    public class MetricDataEnumerableJsonConverter : JsonConverter<IEnumerable<IMetricData>>
    {
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(IEnumerable<IMetricData>).IsAssignableFrom(typeToConvert);
        }

        public override IEnumerable<IMetricData> Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            throw new NotSupportedException();
        }

        public override void Write(
            Utf8JsonWriter writer,
            IEnumerable<IMetricData> value,
            JsonSerializerOptions options)
        {
            writer.WriteStartArray();

            foreach (IMetricData item in value)
            {
                // Serializing as object uses each item's runtime type, so a CounterData writes
                // Count, a GaugeData Value and a TimerData Duration next to Metadata and Type, not
                // only the IMetricData members.
                JsonSerializer.Serialize<object>(writer, item, options);
            }

            writer.WriteEndArray();
        }
    }
}
