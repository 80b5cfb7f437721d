using System.Collections.Generic;
using System.Collections.Immutable;

namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public interface IPredefinedKeysContainer
    {
        IReadOnlyDictionary<string, object> AdditionalValuesUntyped { get; }

        IReadOnlyDictionary<string, object> AllValuesUntyped { get; }

        ImmutableArray<string> PredefinedKeys { get; }
    }

    public interface IPredefinedKeysContainer<TValue> : IPredefinedKeysContainer
    {
        IReadOnlyDictionary<string, TValue> AdditionalValues { get; }

        IReadOnlyDictionary<string, TValue> AllValues { get; }

        TValue this[string key] { get; set; }
    }
}
