using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions.Attributes;

// ReSharper disable once CheckNamespace
namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public sealed class VersionData : PredefinedKeysContainer<string, VersionData>
    {
        public VersionData(string application, string adapter, IEnumerable<KeyValuePair<string, string>> additionalVersions = null)
        {
            Application = application;
            Adapter = adapter;
            AddAllAdditionalValues(additionalVersions);
        }

        [PredefinedKey]
        public string Adapter
        {
            get => GetAs<string>(nameof(Adapter));
            private set => SetOrDeleteValue(nameof(Adapter), value);
        }

        [PredefinedKey]
        public string Application
        {
            get => GetAs<string>(nameof(Application));
            private set => SetOrDeleteValue(nameof(Application), value);
        }
    }
}
