/*
 * Json.NET converter that writes an IPAddress as its text form and reads it back with
 * IPAddress.Parse. A null or non-string token makes reading throw.
 */
using System;
using System.Net;
using Newtonsoft.Json;

namespace Dravevio.DiscoveryLibrary
{
    internal class IPAddressConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(IPAddress);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return IPAddress.Parse((string)reader.Value);
        }
    }
}
