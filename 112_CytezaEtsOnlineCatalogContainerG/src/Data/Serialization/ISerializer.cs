/*
 * Extends deserialization with writing a bulk upload description to a stream.
 */
using System.IO;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization
{
    public interface ISerializer: IDeserializer
    {
        void Serialize(BulkUploadJson bulkUploadJson, Stream outputStream);
    }
}
