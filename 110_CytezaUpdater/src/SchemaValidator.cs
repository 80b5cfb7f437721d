/*
 * Validates an XML document given as text against one or more XSD schemas; every error and
 * warning is logged and makes Validate return false.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Cyteza.Updater
{
    public class SchemaValidator
    {
        private readonly string xml;
        private readonly Stream[] schemas;

        public SchemaValidator(string xml, Stream[] schemas)
        {
            this.xml = xml;
            this.schemas = schemas;
        }

        public bool Validate()
        {
            bool valid = true;
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
            foreach (Stream schema in schemas)
            {
                settings.Schemas.Add(null, XmlReader.Create(schema));
            }
            settings.ValidationEventHandler += (sender, args) =>
            {
                Logger.LogError(args.Message);
                valid = false;
            };
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                }
            }
            return valid;
        }
    }
}
