/*
 * Signals a write to a key reserved for a predefined property, carrying the key name in the
 * message, in KeyName and in Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cyteza.Ets.Telemetry.Abstractions.Exceptions
{
    public class ReservedKeyAccessException : Exception
    {
        /// <inheritdoc />
        public ReservedKeyAccessException(string keyName) : base(CreateMessage(keyName))
        {
            KeyName = keyName;
        }

        /// <inheritdoc />
        public ReservedKeyAccessException(string keyName, Exception innerException) : base(CreateMessage(keyName), innerException)
        {
            KeyName = keyName;
        }

        /// <inheritdoc />
        public ReservedKeyAccessException()
        {
        }

        /// <inheritdoc />
        public override IDictionary Data
        {
            get
            {
                // Built anew on each read, so entries added to it aren't kept; KeyName is null
                // after the parameterless constructor.
                return new Dictionary<string, string?>
                {
                    {nameof(KeyName), KeyName}
                };
            }
        }

        public string? KeyName { get; }

        private static string CreateMessage(string keyName) => $"Tried to access reserved key: {keyName}";
    }
}
