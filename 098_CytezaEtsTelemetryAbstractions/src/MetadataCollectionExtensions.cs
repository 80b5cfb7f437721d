using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class MetadataCollectionExtensions
    {
        /// <summary>
        /// Deconstructs the specified key.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void Deconstruct<T>(this IMetadata<T> metadata, out string key, out T value)
        {
            key = metadata.Key;
            value = metadata.Value;
        }

        /// <summary>
        /// Deconstructs the specified key.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public static void Deconstruct(this IMetadata metadata, out string key, out object value)
        {
            key = metadata.Key;
            value = metadata.ObjectValue;
        }

        /// <summary>
        /// To the key value pair.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        public static KeyValuePair<string, T> ToKeyValuePair<T>(this IMetadata<T> metadata)
        {
            return new KeyValuePair<string, T>(metadata.Key, metadata.Value);
        }

        /// <summary>
        /// To the key value pair.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        public static KeyValuePair<string, object> ToKeyValuePair(this IMetadata metadata)
        {
            return new KeyValuePair<string, object>(metadata.Key, metadata.ObjectValue);
        }

        /// <summary>
        /// To the metadata.
        /// </summary>
        /// <param name="tagTuple">The tag tuple.</param>
        public static IMetadata ToMetadata(this (string name, object value) tagTuple)
        {
            (string name, object value) = tagTuple;

            switch (value)
            {
                case string stringValue:
                    return new Metadata<string>(name, stringValue);

                case char charValue:
                    return new Metadata<char>(name, charValue);

                case double doubleValue:
                    return new Metadata<double>(name, doubleValue);

                case float floatValue:
                    return new Metadata<float>(name, floatValue);

                case ulong uint64Value:
                    return new Metadata<ulong>(name, uint64Value);

                case uint uint32Value:
                    return new Metadata<uint>(name, uint32Value);

                case ushort uint16Value:
                    return new Metadata<ushort>(name, uint16Value);

                case byte byteValue:
                    return new Metadata<byte>(name, byteValue);

                case byte[] byteArrayValue:
                    return new Metadata<byte[]>(name, byteArrayValue);

                case IEnumerable<byte> byteEnumerableValue:
                    byte[] byteArrayFromEnumerable = byteEnumerableValue.ToArray();
                    return new Metadata<byte[]>(name, byteArrayFromEnumerable);

                case long int64Value:
                    return new Metadata<long>(name, int64Value);

                case int int32Value:
                    return new Metadata<int>(name, int32Value);

                case short int16Value:
                    return new Metadata<short>(name, int16Value);

                case sbyte sbyteValue:
                    return new Metadata<sbyte>(name, sbyteValue);

                case bool boolValue:
                    return new Metadata<bool>(name, boolValue);

                case IMetadata metadataValue:
                    return metadataValue;

                default:
                    return new Metadata<object>(name, value);
            }
        }

        /// <summary>
        /// To the metadata collection.
        /// </summary>
        /// <param name="tags">The tags.</param>
        public static IMetadataCollection ToMetadataCollection(this IEnumerable<IMetadata> tags)
        {
            return tags is IMetadataCollection tagsCollection
                ? tagsCollection
                : new MetadataCollection(tags);
        }

        /// <summary>
        /// To the metadata enumerable.
        /// </summary>
        /// <param name="tags">The tags.</param>
        public static IEnumerable<IMetadata<T>> ToMetadataEnumerable<T>(this IEnumerable<KeyValuePair<string, T>> tags)
        {
            return tags.Select((pair) => new Metadata<T>(pair.Key, pair.Value));
        }

        /// <summary>
        /// To the metadata enumerable.
        /// </summary>
        /// <param name="tagTuples">The tag tuples.</param>
        public static IEnumerable<IMetadata> ToMetadataEnumerable(this IEnumerable<(string name, object value)> tagTuples)
        {
            foreach ((string name, object value) in tagTuples)
            {
                yield return ToMetadata((name, value));
            }
        }

        /// <summary>
        /// Determines whether the specified value is contained.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="key">The key.</param>
        /// <param name="expectedValue">The expected value.</param>
        /// <returns>True if the value was found.</returns>
        public static bool Contains<TValue>(this IMetadataCollection collection, string key, TValue expectedValue)
        {
            return collection.Contains((key, expectedValue));
        }

        /// <summary>
        /// Contains the key value.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="keyValue">The key value.</param>
        /// <returns>
        /// True if the value was found, false if not.
        /// </returns>
        public static bool Contains<TValue>(this IMetadataCollection collection, KeyValuePair<string, TValue> keyValue)
        {
            return collection.Contains((keyValue.Key, keyValue.Value));
        }

        /// <summary>
        /// Contains the key value tuple.
        /// </summary>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="keyValue">The value.</param>
        /// <returns>
        /// True if the value was found, false if not.
        /// </returns>
        public static bool Contains<TValue>(this IMetadataCollection collection, (string Key, TValue Value) keyValue)
        {
            return collection.TryGetValue(keyValue.Item1, out var searchValue) &&
                    Equals(searchValue, keyValue.Item2);
        }
    }
}
