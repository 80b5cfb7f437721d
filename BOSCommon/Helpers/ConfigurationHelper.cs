using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BOSCommon.Node.Common;

namespace BOSCommon.Helpers;

/// <summary>
/// Binary storage of configurations (exports, backups, the client programs' settings). SurrogateSelector lets the
/// formatter store objects of types that are not marked serializable by their public read/write properties.
/// </summary>
public static class ConfigurationHelper
{
    public static ISurrogateSelector SurrogateSelector { get; } = new PropertySurrogateSelector();

    /// <summary>Reads a configuration (a node tree) written with the selector; null when the stream holds none.</summary>
    public static NodeHost LoadFromStream(Stream stream, bool throwOnError)
    {
        try
        {
            var formatter = new BinaryFormatter { SurrogateSelector = SurrogateSelector, Context = new StreamingContext(StreamingContextStates.File) };
            return formatter.Deserialize(stream) as NodeHost;
        }
        catch (Exception) when (!throwOnError)
        {
            return null;
        }
    }

    /// <summary>A value as a binary configuration in base64 (null stays null), as trees and arguments travel between the configuration program and the server.</summary>
    public static string ToBase64(object value)
    {
        if (value == null) return null;
        using var stream = new MemoryStream();
        new BinaryFormatter { SurrogateSelector = SurrogateSelector }.Serialize(stream, value);
        return Convert.ToBase64String(stream.ToArray());
    }

    /// <summary>The value that ToBase64 wrote; null for no data.</summary>
    public static object FromBase64(string data)
    {
        if (string.IsNullOrEmpty(data)) return null;
        using var stream = new MemoryStream(Convert.FromBase64String(data));
        return new BinaryFormatter { SurrogateSelector = SurrogateSelector }.Deserialize(stream);
    }

    class PropertySurrogateSelector : SurrogateSelector
    {
        readonly PropertySurrogate mSurrogate = new();

        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            var surrogate = base.GetSurrogate(type, context, out selector);
            if (surrogate != null || type.IsSerializable || type.IsInterface || type.IsAbstract || typeof(Delegate).IsAssignableFrom(type))
                return surrogate;
            selector = this;
            return mSurrogate;
        }
    }

    class PropertySurrogate : ISerializationSurrogate
    {
        static IEnumerable<PropertyInfo> Properties(Type type) =>
            type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            foreach (var property in Properties(obj.GetType()))
                info.AddValue(property.Name, property.GetValue(obj), property.PropertyType);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            foreach (var property in Properties(obj.GetType()))
            {
                try
                {
                    property.SetValue(obj, info.GetValue(property.Name, property.PropertyType));
                }
                catch (SerializationException)
                {
                }
            }
            return obj;
        }
    }
}
