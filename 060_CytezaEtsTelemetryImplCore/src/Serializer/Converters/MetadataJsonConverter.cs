/*
 * Writes one metadata item as a single JSON property: the key, renamed by the options'
 * DictionaryKeyPolicy, becomes the name, and the value is written with the matching JSON type.
 * Booleans, numbers and strings get direct writes; a byte or a byte sequence becomes Base64 text;
 * anything else goes to the serializer with the same options. The converter writes a property, not
 * a whole value, so it must run inside an object already opened by the caller. Reading throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyteza.Ets.Telemetry.Abstractions;
using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Impl.Core.Serializer.Converters
{
    public class MetadataJsonConverter : JsonConverter<IMetadata>
    {
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(IMetadata).IsAssignableFrom(typeToConvert);
        }

        public override IMetadata Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            throw new NotSupportedException();
        }

        public override void Write(Utf8JsonWriter writer, IMetadata value, JsonSerializerOptions options)
        {
            (string Key, object Value) = value;
            // DictionaryKeyPolicy is null unless set on the options, and this call then throws, so
            // the options must set a policy; with JsonNamingPolicy.CamelCase, key "SessionLength"
            // becomes "sessionLength".
            string propertyName = options.DictionaryKeyPolicy.ConvertName(Key);

            switch (Value)
            {
                case bool boolValue:
                    writer.WriteBoolean(propertyName, boolValue);

                    break;
                // A single byte is written as Base64 of a one-element array: 255 becomes "/w=="
                // rather than the number 255.
                case byte byteValue:
                    writer.WriteBase64String(
                        propertyName,
                        new ReadOnlySpan<byte>(new[] { byteValue }));

                    break;
                // This case comes before the numeric ones, so a byte[] becomes one Base64 string
                // instead of an array of numbers.
                case IEnumerable<byte> byteValues:
                    writer.WriteBase64String(
                        propertyName,
                        new ReadOnlySpan<byte>(byteValues.ToArray()));

                    break;
                case ushort uint16Value:
                    writer.WriteNumber(propertyName, uint16Value);

                    break;
                case uint uint32Value:
                    writer.WriteNumber(propertyName, uint32Value);

                    break;
                case ulong uint64Value:
                    writer.WriteNumber(propertyName, uint64Value);

                    break;
                case short int16Value:
                    writer.WriteNumber(propertyName, int16Value);

                    break;
                case int int32Value:
                    writer.WriteNumber(propertyName, int32Value);

                    break;
                case long int64Value:
                    writer.WriteNumber(propertyName, int64Value);

                    break;
                case float floatValue:
                    writer.WriteNumber(propertyName, floatValue);

                    break;
                case double doubleValue:
                    writer.WriteNumber(propertyName, doubleValue);

                    break;
                case decimal decimalValue:
                    writer.WriteNumber(propertyName, decimalValue);

                    break;
                case string stringValue:
                    writer.WriteString(propertyName, stringValue);

                    break;
                // Other types, including null, sbyte, char, DateTime and nested objects, are
                // written by the serializer with the same options, so any converter registered for
                // that type applies.
                default:
                    writer.WritePropertyName(propertyName);
                    JsonSerializer.Serialize(writer, Value, options);

                    break;
            }
        }
    }
}
