/*
 * Writes the broker's associations as JSON and reads them back. Each identifier is stored by its
 * Value and each template by its URN. On Load, each URN is looked up among the templates from an
 * ontology-built class manager and associated with the broker. CanParse accepts only text whose
 * top-level Version property equals "V1".
 */
using System.IO;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.KimClassesCore;
using Newtonsoft.Json;

namespace Cyteza.Kim.Ext.KimTemplateBroker.Serialization.V1
{
    public class KimTemplateBrokerSerializer : IKimTemplateBrokerSerializer
    {
        public void Write(IKimTemplateBroker broker, TextWriter writer)
        {
            // Only the identifier's Value and each template's URN are written, so Load must look
            // templates up by URN again.
            var associations = new KimTemplateAssociations(broker.Associations
                .Select(keyValuePair =>
                    new KimTemplateAssociation(keyValuePair.Key.Value,
                        keyValuePair.Value.Select(kimTemplate =>
                            kimTemplate.Urn.InvalidOperationWhenNull()).ToList().AsReadOnly())).ToList()
                .AsReadOnly());
            JsonSerializer.Create().Serialize(writer, associations);
        }

        public void Load(IKimTemplateBroker broker, string rawString)
        {
            using var jsonReader = new JsonTextReader(new StringReader(rawString));
            var kimTemplateAssociations = JsonSerializer.Create().Deserialize<KimTemplateAssociations>(jsonReader)
                .InvalidOperationWhenNull();
            // The template catalogue is rebuilt from the ontology on every Load call.
            var kimClassesManager = RuntimeKimClassManager.CreateFromOntology();
            var kimTemplates = kimClassesManager.GetTemplates();
            foreach (var kimTemplateAssociation in kimTemplateAssociations.Associations)
            {
                foreach (var kimTemplateUrn in kimTemplateAssociation.KimTemplateUrns)
                {
                    // Templates without a URN never match. An unknown URN throws, and associations
                    // added in earlier iterations stay in the broker.
                    if (!kimTemplates.TryGetSingle(kimTemplate =>
                        kimTemplate.Urn != null && kimTemplate.Urn.Equals(kimTemplateUrn), out var kimTemplate))
                    {
                        throw new System.InvalidOperationException(
                            $"No matching KIM template was found for URN {kimTemplateUrn}");
                    }

                    broker.Associate(new Identifier(kimTemplateAssociation.Identifier), kimTemplate);
                }
            }
        }

        public bool CanParse(string rawString)
        {
            using var jsonReader = new JsonTextReader(new StringReader(rawString));
            string version = null;
            while (jsonReader.Read())
            {
                // Only top-level properties of the root object are examined. For
                // {"Associations":[...],"Version":"V1"}, the start of the object is kept, the
                // Associations value is skipped whole, and the Version string is then read.
                if (jsonReader != null && jsonReader.TokenType == JsonToken.PropertyName && jsonReader.Value != null &&
                    jsonReader.Value.ToString() == nameof(KimTemplateAssociations.Version))
                {
                    version = jsonReader.ReadAsString();
                    break;
                }
                if (jsonReader.TokenType != JsonToken.StartObject)
                {
                    jsonReader.Skip();
                }
            }

            // nameof(V1) yields "V1", the namespace segment. A missing Version property or any
            // other value returns false.
            return version != null && version == nameof(V1);
        }
    }
}
