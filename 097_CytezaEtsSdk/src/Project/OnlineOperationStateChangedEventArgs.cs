/*
 * Event data for an online operation's state change, carrying the new state and an error message,
 * with a readable ToString.
 */
namespace Cyteza.Ets.Sdk.Project
{
    using Cyteza.Ets.Common.Types;

    public sealed class OnlineOperationStateChangedEventArgs : OnlineOperationEventArgs
    {
        public OnlineOperationState State;
        public string ErrorMessage;

        public override string ToString()
        {
            return string.Format("OnlineEvent - State Change to {0}, {1}", this.State, base.ToString());
        }
    }
}
