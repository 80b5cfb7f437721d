/*
 * Event arguments that hand the single untyped result object of an executed command to handlers.
 */
using System;

namespace lanleLor.CommunicationModel
{
    internal class CommandExecutionResultEventArgs : EventArgs
    {
        internal CommandExecutionResultEventArgs(object value)
        {
            Value = value;
        }

        internal object Value { get; private set; }
    }
}
