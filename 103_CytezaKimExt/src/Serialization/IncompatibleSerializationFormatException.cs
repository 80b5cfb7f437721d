/*
 * A FormatException for an unsupported serialization format version, with the rejected number kept
 * in SerializationFormatVersion and named in the message.
 */
using System;

namespace Cyteza.Kim.Ext.Serialization
{
    public class IncompatibleSerializationFormatException : FormatException
    {
        public IncompatibleSerializationFormatException(int serializationFormatVersion)
            : base($"Serialization Format Version {serializationFormatVersion} is not supported") =>
            SerializationFormatVersion = serializationFormatVersion;

        public int SerializationFormatVersion { get; }
    }
}
