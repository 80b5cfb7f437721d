/*
 * STAND-IN for fastJSON (a JSON serializer that no registry serves here). Only the calls the code
 * base makes: JSON.ToObject<T>(text), JSON.ToJSON(object, parameters) and the two JSONParameters
 * switches it sets. The work is done by Newtonsoft.Json: public fields and properties are written
 * and read; SerializeNullValues = false leaves null members out; UseExtensions writes the type name
 * of each object ("$type"), as fastJSON's extensions do.
 */
using Newtonsoft.Json;

namespace fastJSON
{
    public sealed class JSONParameters
    {
        public bool UseExtensions = true;
        public bool SerializeNullValues = true;
    }

    public static class JSON
    {
        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJSON(object obj, JSONParameters param)
        {
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = param.SerializeNullValues ? NullValueHandling.Include : NullValueHandling.Ignore,
                TypeNameHandling = param.UseExtensions ? TypeNameHandling.Objects : TypeNameHandling.None
            };
            return JsonConvert.SerializeObject(obj, settings);
        }
    }
}
