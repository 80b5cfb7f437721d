/*
 * Write-only converter that writes a predefined-keys container as a plain JSON object built from
 * its untyped key-value map; reading throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.Converters
{
    public class PredefinedKeysContainerJsonConverter : JsonConverter<IPredefinedKeysContainer>
    {
        /// <inheritdoc />
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(IPredefinedKeysContainer).IsAssignableFrom(typeToConvert);
        }

        /// <inheritdoc />
        public override IPredefinedKeysContainer Read(
            ref Utf8JsonReader reader,
            Type typeToConvert,
            JsonSerializerOptions options)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public override void Write(
            Utf8JsonWriter writer,
            IPredefinedKeysContainer value,
            JsonSerializerOptions options)
        {
            // Only AllValuesUntyped is written, so no other container member appears in the JSON;
            // keys go through the options' DictionaryKeyPolicy and each object value is serialized
            // by its runtime type.
            JsonSerializer.Serialize<IReadOnlyDictionary<string, object>>(writer, value.AllValuesUntyped, options);
        }
    }
}
