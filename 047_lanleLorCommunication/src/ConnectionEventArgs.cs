using System;

namespace lanleLor.Communication
{
    public class ConnectionBrokenEventArgs : EventArgs
    {
        public ConnectionBrokenEventArgs(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; }
    }

    public class ConnectionProblemsEventArgs : EventArgs
    {
        public ConnectionProblemsEventArgs(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
