/*
 * The updater's messages, looked up by key and formatted with the given arguments.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Cyteza.Updater
{
    internal sealed class Resource
    {
        internal enum MessageKey
        {
            ManifestManagerMustBeValidId,
            ManifestManagerGetValidManifestsNullArgumentException,
            ManifestManagerValidationOfAssemblyManifestFailed,
            ManifestManagerFileSignatureFailed
        }

        private static readonly Dictionary<MessageKey, string> messages = new Dictionary<MessageKey, string>
        {
            { MessageKey.ManifestManagerMustBeValidId, "The application id must be a valid, non-empty id." },
            { MessageKey.ManifestManagerGetValidManifestsNullArgumentException, "The argument {0} must not be null." },
            { MessageKey.ManifestManagerValidationOfAssemblyManifestFailed, "The manifest {0} is not valid against the schema {1}." },
            { MessageKey.ManifestManagerFileSignatureFailed, "The signature of the file {0} is not valid." }
        };

        private static readonly Resource resourceManager = new Resource();

        internal static Resource ResourceManager
        {
            get { return resourceManager; }
        }

        internal string this[MessageKey key, params object[] args]
        {
            get { return string.Format(CultureInfo.CurrentCulture, messages[key], args); }
        }
    }
}
