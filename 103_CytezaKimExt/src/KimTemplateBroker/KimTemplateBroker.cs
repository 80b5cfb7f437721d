/*
 * Holds template associations per identifier and saves or restores them through a fixed list of
 * serializers. Associate adds to the shared map, and Associations exposes it for the serializer's
 * Write. Load reads the whole text, picks a serializer that accepts it, and that serializer calls
 * back into Associate for each resolved template. Loading adds to the existing associations and
 * does not clear them.
 */
using System.Collections.Generic;
using System.IO;
using Cyteza.Kim.Common;
using Cyteza.Kim.Ext.KimTemplateBroker.Serialization;
using Cyteza.Kim.Ext.KimTemplateBroker.Serialization.V1;
using Cyteza.Kim.Kim.Predefined;

namespace Cyteza.Kim.Ext.KimTemplateBroker
{
    public class KimTemplateBroker : IKimTemplateBroker
    {
        private readonly IdentifierKimTemplateMap identifierKimTemplateMapping = new IdentifierKimTemplateMap();

        /// <summary>
        /// The list is static, so every broker instance uses it; Write takes the first entry
        /// without checking CanParse, while Load takes the first entry whose CanParse accepts the
        /// text.
        /// </summary>
        private static readonly ICollection<IKimTemplateBrokerSerializer> Serializers =
            new List<IKimTemplateBrokerSerializer>
            {
                new KimTemplateBrokerSerializer()
            };

        public IReadOnlyDictionary<Identifier, IReadOnlyCollection<IKimTemplate>> Associations => identifierKimTemplateMapping.AllMappings;

        public void Associate(Identifier identifier, IKimTemplate kimTemplate)
        {
            identifierKimTemplateMapping.Map(identifier, kimTemplate);
        }

        public void Write(TextWriter textWriter)
        {
            if (!Serializers.TryGetFirst(out var serializer))
            {
                throw new System.InvalidOperationException($"No {nameof(IKimTemplateBrokerSerializer)} found.");
            }
            serializer.Write(this, textWriter);
        }

        public void Load(TextReader textReader)
        {
            // The text is read into one string because CanParse and then Load each need the full
            // content, and a TextReader cannot be rewound.
            var rawString = textReader.ReadToEnd();
            if (!Serializers.TryGetFirst(kimTemplateBrokerSerializer => kimTemplateBrokerSerializer.CanParse(rawString), out var serializer))
            {
                throw new System.InvalidOperationException($"No {nameof(IKimTemplateBrokerSerializer)} found.");
            }
            serializer.Load(this, rawString);
        }
    }
}
