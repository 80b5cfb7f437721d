/*
 * Declares entry points that read Excel, JSON or XML input streams and write a container to the
 * output stream, sending problems to a reporter.
 */
using System.IO;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator
{
    public interface IContainerGenerator
    {
        void GenerateFromExcel(Stream excelInputStream, Stream outStream, IValidationResultReporter validationResultReporter);

        void GenerateFromJson(Stream jsonInputStream, Stream outStream, IValidationResultReporter validationResultReporter);

        void GenerateFromXml(Stream xmlInputStream, Stream outStream, IValidationResultReporter validationReportReporter);
    }
}
