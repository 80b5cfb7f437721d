/*
 * Takes a parsed bulk upload description, writes the packed container to the output stream and
 * sends problems to the reporter.
 */
using System.IO;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public interface IContainerPacker
    {
        void PackContainer(BulkUploadJson bulkUploadJson, Stream outStream, IValidationResultReporter validationResultReporter);
    }
}
