/*
 * Adds no data; ToString puts "OnlineEvent - ProgMode" in front of the base description.
 */
namespace Cyteza.Ets.Sdk.Project
{
    public sealed class OnlineOperationProgModeEventArgs : OnlineOperationEventArgs
    {
        public override string ToString()
        {
            return string.Format("OnlineEvent - ProgMode: {0}", base.ToString());
        }
    }
}
