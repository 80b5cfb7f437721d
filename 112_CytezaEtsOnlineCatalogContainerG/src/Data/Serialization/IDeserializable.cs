/*
 * Builds an object of type T from an element reader.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization
{
    public interface IDeserializable<out T>
    {
        T Deserialize(IDeserializerReader reader);
    }
}
