using Newtonsoft.Json;

namespace BOSCommon.Helpers;

public static class Serialization
{
    /// <summary>The JSON serializer the clients use for the cloud API, the server protocol and web messages.</summary>
    public static class JSSer
    {
        static readonly JsonSerializerSettings Settings = new() { TypeNameHandling = TypeNameHandling.None };

        public static string Serialize(object value) => JsonConvert.SerializeObject(value, Settings);

        public static object Deserialize(string json, Type type) => JsonConvert.DeserializeObject(json, type, Settings);

        public static T Deserialize<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);
    }
}
