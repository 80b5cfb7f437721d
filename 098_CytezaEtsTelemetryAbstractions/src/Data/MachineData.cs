/*
 * Holds a machine's identifier, OS language, memory figures and core count as named entries in the
 * shared key/value store of its base container, plus any extra caller-supplied entries. The
 * constructor writes each predefined value through a private setter and then adds the extras,
 * while the tuple conversion and Deconstruct map to and from the same six parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Cyteza.Ets.Telemetry.Abstractions.Attributes;

// ReSharper disable once CheckNamespace
namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public sealed class MachineData : PredefinedKeysContainer<object, MachineData>
    {
        public MachineData(Guid id, string osLanguage = null, ulong? physicalMemory = null, ulong? availableMemory = null, int? cpuCores = null, IEnumerable<KeyValuePair<string, object>> additionalSettings = null)
        {
            Id = id;
            // A null argument stores no entry at all, so the matching property later reads back as
            // null rather than holding a stored null.
            OsLanguage = osLanguage;
            PhysicalMemory = physicalMemory;
            AvailableMemory = availableMemory;
            CpuCores = cpuCores;
            // Runs after the predefined values are set; an extra whose key is one of the five
            // property names throws ReservedKeyAccessException, and a null collection adds
            // nothing.
            AddAllAdditionalValues(additionalSettings);
        }

        [PredefinedKey]
        public ulong? AvailableMemory
        {
            get => GetAs<ulong?>(nameof(AvailableMemory));
            private set => SetOrDeleteValue(nameof(AvailableMemory), value);
        }

        [PredefinedKey]
        public int? CpuCores
        {
            get => GetAs<int?>(nameof(CpuCores));
            private set => SetOrDeleteValue(nameof(CpuCores), value);
        }

        [PredefinedKey]
        public Guid Id
        {
            get => GetAs<Guid>(nameof(Id));
            private set => SetOrDeleteValue(nameof(Id), value);
        }

        [PredefinedKey]
        public string? OsLanguage
        {
            get => GetAs<string?>(nameof(OsLanguage));
            private set => SetOrDeleteValue(nameof(OsLanguage), value);
        }

        [PredefinedKey]
        public ulong? PhysicalMemory
        {
            get => GetAs<ulong?>(nameof(PhysicalMemory));
            private set => SetOrDeleteValue(nameof(PhysicalMemory), value);
        }

        public static implicit operator MachineData(in (Guid id, string osLanguage, ulong? physicalMemory, ulong? availableMemory, int? cpuCores, IEnumerable<KeyValuePair<string, object>> additionalSettings) tuple) => new MachineData(tuple.id, tuple.osLanguage, tuple.physicalMemory, tuple.availableMemory, tuple.cpuCores, tuple.additionalSettings);

        public void Deconstruct(out Guid id, out string? osLanguage, out ulong? physicalMemory, out ulong? availableMemory, out int? cpuCores, out ImmutableSortedDictionary<string, object> additionalSettings)
        {
            id = Id;
            osLanguage = OsLanguage;
            physicalMemory = PhysicalMemory;
            availableMemory = AvailableMemory;
            cpuCores = CpuCores;
            // Extras are every stored entry whose key is not a predefined property name, copied
            // into a new sorted snapshot, e.g. stored keys Id, CpuCores and "zone" give just
            // "zone".
            additionalSettings = InternalDictionary.Where(pair => PredefinedKeys.Contains(pair.Key) == false).ToImmutableSortedDictionary(pair => pair.Key, pair => pair.Value);
        }
    }
}
