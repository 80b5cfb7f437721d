/*
 * Adds a percentage field; ToString puts it before the base description, for example "OnlineEvent
 * - Progress: 40%, Device: ...".
 */
namespace Cyteza.Ets.Sdk.Project
{
    using System;

    public sealed class OnlineOperationProgressChangedEventArgs : OnlineOperationEventArgs
    {
        public uint ProgressInPercent;

        public override string ToString()
        {
            return string.Format("OnlineEvent - Progress: {0}%, {1}", this.ProgressInPercent, base.ToString());
        }
    }
}
