/*
 * Holds a user's identifier and UI locale as predefined entries, plus optional string-valued
 * extras, on the same key/value container as the other data types; a tuple converts straight to an
 * instance.
 */
using System;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions.Attributes;

// ReSharper disable once CheckNamespace
namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public sealed class UserData : PredefinedKeysContainer<object, UserData>
    {
        public UserData(Guid id, string uiLocale, IEnumerable<KeyValuePair<string, string>>? additionalSettings = null)
        {
            Id = id;
            // A null locale stores no entry, and extras named Id or UiLocale throw
            // ReservedKeyAccessException.
            UiLocale = uiLocale;
            AddAllAdditionalValues(additionalSettings);
        }

        [PredefinedKey]
        public Guid Id
        {
            get => GetAs<Guid>(nameof(Id));
            private set => SetOrDeleteValue(nameof(Id), value);
        }

        [PredefinedKey]
        public string UiLocale
        {
            get => GetAs<string>(nameof(UiLocale));
            private set => SetOrDeleteValue(nameof(UiLocale), value);
        }

        public static implicit operator UserData(in (Guid id, string uiLocale, IEnumerable<KeyValuePair<string, string>>? additionalSettings) tuple) => new UserData(tuple.id, tuple.uiLocale, tuple.additionalSettings);
    }
}
