/*
 * Reads and writes a whole bulk upload as JSON with Json.NET, leaving the caller's stream open.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization {
    public class JsonSerializer : ISerializer, IDeserializer {
        private readonly Newtonsoft.Json.JsonSerializer _jsonSerializer = new Newtonsoft.Json.JsonSerializer();

        public JsonSerializer() {
            // Members holding their default value are left out on write and filled with defaults
            // on read.
            _jsonSerializer.DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate;
            // Null members are left out, which also drops Product's empty collections, because
            // those are stored as null.
            _jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
        }

        public BulkUploadJson Deserialize(Stream jsonStream) {
            // CloseInput is false, so disposing the reader leaves jsonStream open for the caller.
            using (var reader = new JsonTextReader(new StreamReader(jsonStream)) { CloseInput = false }) {
                return _jsonSerializer.Deserialize<BulkUploadJson>(reader);
            }
        }

        public void Serialize(BulkUploadJson bulkUploadJson, Stream outputStream) {
            if (bulkUploadJson == null) throw new ArgumentNullException();
            // AutoFlush pushes every write to outputStream, because the StreamWriter is never
            // disposed, and CloseOutput false keeps outputStream open.
            using (JsonWriter writer = new JsonTextWriter(new StreamWriter(outputStream) {
                AutoFlush = true
            }) { CloseOutput = false }) {
                _jsonSerializer.Serialize(writer, bulkUploadJson);
            }
        }
    }
}
