/*
 * Event data for update progress: an integer progress value, a message and how long the current
 * step has taken, all fixed at construction.
 */
using System;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    public class UpdateProgressEventArgs : EventArgs
    {
        public UpdateProgressEventArgs(int progress, string message, TimeSpan currentStepDuration)
        {
            Progress = progress;
            Message = message;
            CurrentStepDuration = currentStepDuration;
        }

        public int Progress { get; }
        public string Message { get; }

        public TimeSpan CurrentStepDuration { get; }
    }
}
