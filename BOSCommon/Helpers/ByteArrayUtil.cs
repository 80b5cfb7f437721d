using System.Runtime.Serialization.Formatters.Binary;

namespace BOSCommon.Helpers;

public static class ByteArrayUtil
{
    /// <summary>A deep copy of an object through binary serialization (editors work on a copy until OK).</summary>
    public static object GetObjectClone(object value)
    {
        if (value == null)
            return null;
        var formatter = new BinaryFormatter { SurrogateSelector = ConfigurationHelper.SurrogateSelector };
        using var stream = new MemoryStream();
        formatter.Serialize(stream, value);
        stream.Position = 0;
        return formatter.Deserialize(stream);
    }
}
