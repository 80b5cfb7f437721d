using System;
using System.Collections.Generic;

namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public interface IMetadataCollection : IReadOnlyDictionary<string, object>, IEnumerable<IMetadata>, IEquatable<IMetadataCollection>
    {
        IMetadataCollection Set(IMetadata metadata);

        IMetadataCollection Set<TValue>(string key, TValue value);

        IMetadataCollection Set<TValue>(params (string key, TValue value)[] tuples);
    }

    public interface IMetadataCollection<TSelf> : IMetadataCollection
        where TSelf : IMetadataCollection<TSelf>
    {
        new TSelf Set(IMetadata metadata);

        new TSelf Set<TValue>(string key, TValue value);

        new TSelf Set<TValue>(params (string key, TValue value)[] tuples);
    }
}
