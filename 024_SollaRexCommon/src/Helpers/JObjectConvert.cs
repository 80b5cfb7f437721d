using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Helpers
{
    /// <summary>Turns the answer and state objects into JSON objects, leaving out members that are not set (null).</summary>
    public static class JObjectConvert
    {
        private static readonly JsonSerializer Serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };

        public static JObject GetJObject(object value)
        {
            return JObject.FromObject(value, Serializer);
        }
    }
}
