/*
 * Turns one bulk-upload description, read from a spreadsheet, JSON or XML stream, into a
 * BulkUploadJson object and hands it, with the output stream and the caller's reporter, to the
 * container packer, which validates it and writes the zip. Only the parsing step differs between
 * the three entry points; everything after it is shared. JSON and XML parse failures are recorded
 * in the reporter and raised as ValidationException, so callers get one exception type for
 * unreadable input.
 */
using System.IO;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using Newtonsoft.Json;
using System.Xml;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator
{
    public class ContainerGenerator : IContainerGenerator
    {
        private readonly IBulkDescriptor _layout;
        private readonly ISerializer _jsonSerializer;
        private readonly IContainerPacker _containerPacker;
        private readonly IDeserializer _xmlDeserializer;

        public ContainerGenerator(IBulkDescriptor layout, ISerializer jsonSerializer, IContainerPacker containerPacker, IDeserializer xmlDeserializer)
        {
            _layout = layout;
            _jsonSerializer = jsonSerializer;
            _containerPacker = containerPacker;
            _xmlDeserializer = xmlDeserializer;
        }

        public void GenerateFromExcel(Stream excelInputStream, Stream outStream, IValidationResultReporter validationResultReporter)
        {
            // The spreadsheet is checked against the layout first and then converted from the same
            // stream; nothing is caught here, so any exception reaches the caller unchanged.
            _layout.Validate(excelInputStream);
            _containerPacker.PackContainer(_layout.ToJson(excelInputStream), outStream, validationResultReporter);
        }

        public void GenerateFromJson(Stream jsonInputStream, Stream outStream, IValidationResultReporter validationResultReporter)
        {
            try
            {
                var bulkUploadJson = _jsonSerializer.Deserialize(jsonInputStream);
                _containerPacker.PackContainer(bulkUploadJson, outStream, validationResultReporter);
            }
            catch (JsonSerializationException x)
            {
                // Only JSON deserialization errors become report entries here; a
                // ValidationException thrown by the packer passes through untouched.
                validationResultReporter.Error(x.Message);

                throw new ValidationException(validationResultReporter);
            }
        }

        public void GenerateFromXml(Stream xmlInputStream, Stream outStream, IValidationResultReporter validationReportReporter)
        {
            try
            {
                var bulkUploadJson = _xmlDeserializer.Deserialize(xmlInputStream);
                _containerPacker.PackContainer(bulkUploadJson, outStream, validationReportReporter);
            }
            catch (XmlException x)
            {
                validationReportReporter.Error(x.Message);

                throw new ValidationException(validationReportReporter);
            }
        }
    }
}
