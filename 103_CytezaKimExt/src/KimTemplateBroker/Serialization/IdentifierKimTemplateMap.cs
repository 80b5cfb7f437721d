/*
 * Maps each identifier to an ordered list of distinct templates, creating the list on first use.
 * The map can be read only as a read-only snapshot.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyteza.Kim.Kim.Predefined;

namespace Cyteza.Kim.Ext.KimTemplateBroker.Serialization
{
    internal class IdentifierKimTemplateMap
    {
        private readonly Dictionary<Identifier, List<IKimTemplate>> internalMap = new Dictionary<Identifier, List<IKimTemplate>>();

        /// <summary>
        /// A new dictionary is built on every get, so later Map calls add no keys to an earlier
        /// snapshot. The AsReadOnly wrappers still view the live lists, though, so new templates
        /// under an identifier already present show up.
        /// </summary>
        public IReadOnlyDictionary<Identifier, IReadOnlyCollection<IKimTemplate>> AllMappings => new ReadOnlyDictionary<Identifier, IReadOnlyCollection<IKimTemplate>>(
            internalMap.ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair  => (IReadOnlyCollection<IKimTemplate>) keyValuePair.Value.AsReadOnly()));

        public void Map(Identifier identifier, IKimTemplate kimTemplate)
        {
            if (!internalMap.TryGetValue(identifier, out var kimTemplates))
            {
                kimTemplates = new List<IKimTemplate>();
                internalMap[identifier] = kimTemplates;
            }
            // Contains uses the template's own equality, so mapping the same template twice under
            // one identifier keeps a single entry; the same template can still appear under
            // several identifiers.
            if (!kimTemplates.Contains(kimTemplate))
            {
                kimTemplates.Add(kimTemplate);
            }
        }
    }
}
