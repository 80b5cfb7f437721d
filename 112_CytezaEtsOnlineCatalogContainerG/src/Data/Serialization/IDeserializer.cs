/*
 * Reads a bulk upload description from an input stream.
 */
using System.IO;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization
{
    public interface IDeserializer
    {
        BulkUploadJson Deserialize(Stream inputStream);
    }
}
