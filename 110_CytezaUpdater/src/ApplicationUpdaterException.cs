/*
 * Raised when an update cannot go on; State tells which step failed.
 */
using System;

namespace Cyteza.Updater
{
    public enum UpdateState
    {
        XMLFileSchemaNotValid,
        SignatureOfFileNotValid
    }

    [Serializable]
    public class ApplicationUpdaterException : Exception
    {
        public ApplicationUpdaterException(UpdateState state, string message)
            : base(message)
        {
            State = state;
        }

        public UpdateState State { get; private set; }
    }

    /// <summary>
    /// Raised when a configuration file fails its signature check.
    /// </summary>
    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException(string message)
            : base(message)
        {
        }
    }
}
