/*
 * Write-only converter that writes a sequence of metadata items as one JSON object rather than an
 * array; reading throws NotSupportedException.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.Converters
{
    public class MetadataEnumerableJsonConverter : JsonConverter<IEnumerable<IMetadata>>
    {
        public override bool CanConvert(System.Type typeToConvert)
        {
            return typeof(IEnumerable<IMetadata>).IsAssignableFrom(typeToConvert);
        }

        public override IEnumerable<IMetadata> Read(
            ref Utf8JsonReader reader,
            System.Type typeToConvert,
            JsonSerializerOptions options)
        {
            throw new System.NotSupportedException();
        }

        public override void Write(
            Utf8JsonWriter writer,
            IEnumerable<IMetadata> value,
            JsonSerializerOptions options)
        {
            writer.WriteStartObject();

            foreach (IMetadata item in value)
            {
                // Each item must write exactly one property name and value, as
                // MetadataJsonConverter does, or the object is malformed; two items with the same
                // key give duplicate property names.
                JsonSerializer.Serialize<object>(writer, item, options);
            }

            writer.WriteEndObject();
        }
    }
}
