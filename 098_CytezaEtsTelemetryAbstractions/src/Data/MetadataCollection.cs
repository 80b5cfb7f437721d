/*
 * Keeps an immutable, key-sorted map from tag key to tag and exposes it read-only as both
 * key/value pairs and tags. Every Set call leaves the current instance untouched and returns a new
 * collection built from the updated map, with a later tag replacing an earlier one of the same
 * key. Equality compares entries in key order, with a slower value-only comparison for other
 * collection types, and the hash uses keys alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    /// <inheritdoc />
    public sealed class MetadataCollection : IMetadataCollection<MetadataCollection>
    {
        public MetadataCollection() : this(ImmutableSortedDictionary<string, IMetadata>.Empty)
        {
        }

        /// <summary>
        /// Null tags are dropped; when two tags share a key the later one wins, so ("a",1) then
        /// ("a",2) leaves "a" mapped to 2.
        /// </summary>
        public MetadataCollection(IEnumerable<IMetadata> tags)
            : this(ImmutableSortedDictionary<string, IMetadata>.Empty.SetItems(tags.Where(tag => tag != null).Select(tag => new KeyValuePair<string, IMetadata>(tag.Key, tag))))
        {
        }

        private MetadataCollection(ImmutableSortedDictionary<string, IMetadata> tags)
        {
            _internalDictionary = tags ?? throw new ArgumentNullException(nameof(tags));
        }

        /// <inheritdoc />
        public int Count => _internalDictionary.Count;

        /// <inheritdoc />
        public IEnumerable<string> Keys => _internalDictionary.Keys;

        /// <inheritdoc />
        public IEnumerable<object?> Values => _internalDictionary.Values.Select(tag => tag.ObjectValue);

        /// <inheritdoc />
        public object? this[string key] => _internalDictionary[key]?.ObjectValue;

        public static bool operator ==(MetadataCollection left, IMetadataCollection? right) => Equals(left, right);

        public static bool operator !=(MetadataCollection left, IMetadataCollection? right) => !Equals(left, right);

        /// <summary>
        /// Returns the stored map itself; being immutable, it gives callers no way to change this
        /// collection.
        /// </summary>
        public ImmutableSortedDictionary<string, IMetadata> AsImmutableSortedDictionary()
        {
            return _internalDictionary;
        }

        /// <inheritdoc />
        public bool ContainsKey(string key) => _internalDictionary.ContainsKey(key);

        /// <inheritdoc />
        public bool Equals(MetadataCollection? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Walks both sorted maps in step, so the result is true only for the same keys in the
            // same order with matching entries.
            return _internalDictionary.SequenceEqual(other._internalDictionary);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            switch (obj)
            {
                case MetadataCollection other:
                    return Equals(other);
                // Any other implementation is handled by the value-only comparison further down.
                case IMetadataCollection collection:
                    return Equals(collection);
                default:
                    return false;
            }
        }

        /// <inheritdoc />
        public bool Equals(IMetadataCollection? other)
        {
            if (other is MetadataCollection metadataCollection)
            {
                return Equals(metadataCollection);
            }

            if (other == null)
            {
                return false;
            }

            // Both sides are flattened to sorted key-to-ObjectValue maps before comparing, so tags
            // count as equal here by key and value alone; each element of other is cast to
            // IMetadata.
            return _internalDictionary
                       .ToImmutableSortedDictionary(pair => pair.Key, pair => pair.Value.ObjectValue)
                       .SequenceEqual(other.Cast<IMetadata>().ToImmutableSortedDictionary(tag => tag.Key, tag => tag.ObjectValue));
        }

        /// <inheritdoc />
        public override int GetHashCode() => _internalDictionary.Keys.Aggregate(17, (hash, key) => unchecked(hash * 31 + key.GetHashCode()));

        /// <inheritdoc />
        public MetadataCollection Set(IMetadata metadata)
        {
            return new MetadataCollection(_internalDictionary.SetItem(metadata.Key, metadata));
        }

        /// <inheritdoc />
        public MetadataCollection Set<TValue>(string key, TValue value)
        {
            // The Metadata constructor validates first, so a null or blank key, a null or
            // blank-string value, or a nested tag throws before anything is set.
            return Set(new Metadata<TValue>(key, value));
        }

        /// <inheritdoc />
        public MetadataCollection Set<TValue>(params (string key, TValue value)[] tuples)
        {
            // The projection is lazy and runs inside SetItems, so an invalid tuple throws from
            // there and no new collection is returned; duplicate keys in tuples resolve to the
            // last one.
            var enumerable = tuples.Select(tuple => new KeyValuePair<string, IMetadata>(tuple.key, new Metadata<TValue>(tuple.key, tuple.value)));

            return new MetadataCollection(_internalDictionary.SetItems(enumerable));
        }

        /// <inheritdoc />
        public bool TryGetValue(string key, out object value)
        {
            if (_internalDictionary.TryGetValue(key, out var rawValue))
            {
                value = rawValue.ObjectValue;
                return true;
            }

            // A missing key gives a null value and false; a key that is present yields the tag's
            // ObjectValue.
            value = default;
            return false;
        }

        /// <inheritdoc />
        IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator() =>
            _internalDictionary.Values.Select(tag => tag.ToKeyValuePair()).GetEnumerator();

        /// <inheritdoc />
        IEnumerator<IMetadata> IEnumerable<IMetadata>.GetEnumerator() => _internalDictionary.Values.GetEnumerator();

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator() => _internalDictionary.Values.GetEnumerator();

        /// <inheritdoc />
        IMetadataCollection IMetadataCollection.Set<TValue>(string key, TValue value) => Set(key, value);

        /// <inheritdoc />
        IMetadataCollection IMetadataCollection.Set(IMetadata metadata) => Set(metadata);

        /// <inheritdoc />
        IMetadataCollection IMetadataCollection.Set<TValue>(params (string key, TValue value)[] tuples) => Set(tuples);

        /// <summary>
        /// Sorted by key, which fixes the order of Keys, Values and enumeration.
        /// </summary>
        private readonly ImmutableSortedDictionary<string, IMetadata> _internalDictionary;
    }
}
