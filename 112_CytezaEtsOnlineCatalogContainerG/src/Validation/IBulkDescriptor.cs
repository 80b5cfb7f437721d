/*
 * Checks a source stream and converts the stream into a bulk upload description.
 */
using System.IO;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation
{
    public interface IBulkDescriptor
    {
        void Validate(Stream source);

        BulkUploadJson ToJson(Stream source);
    }
}
