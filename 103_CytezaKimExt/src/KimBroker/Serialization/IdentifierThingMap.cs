/*
 * Exposes a dictionary from identifier to a collection of things through the read-only dictionary
 * interface, while the indexer's setter and the protected map let owning code replace entries.
 * Values are the live collections, so callers can add to them, as KimBroker.Associate does.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using En5009062.Core;

namespace Cyteza.Kim.Ext.KimBroker.Serialization
{
    public class IdentifierThingMap: IReadOnlyDictionary<Identifier, ICollection<IThing>>{

        protected IDictionary<Identifier, ICollection<IThing>> InternalMap { get; }  = new Dictionary<Identifier, ICollection<IThing>>();
        public int Count => InternalMap.Count;

        public IEnumerable<Identifier> Keys => InternalMap.Keys;

        public IEnumerable<ICollection<IThing>> Values => InternalMap.Values;

        public ICollection<IThing> this[Identifier key]
        {
            get => InternalMap[key];
            // Setting replaces the whole collection for that key; getting a missing key throws
            // KeyNotFoundException, as Dictionary does.
            set => InternalMap[key] = value;
        }

        public IEnumerator<KeyValuePair<Identifier, ICollection<IThing>>> GetEnumerator()
        {
            return InternalMap.GetEnumerator();
        }
        
        public bool ContainsKey(Identifier key)
        {
            return InternalMap.ContainsKey(key);
        }

        public bool TryGetValue(Identifier key, out ICollection<IThing> value)
        {
            return InternalMap.TryGetValue(key, out value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
