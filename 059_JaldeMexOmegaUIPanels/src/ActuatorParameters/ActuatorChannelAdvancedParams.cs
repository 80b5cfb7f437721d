/*
 * Wraps a channel container as an advanced-parameters entry and takes its sort order from the
 * channel's function when the entry is built.
 */
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.ActuatorParameters
{
    public class ActuatorChannelAdvancedParams : ProductAdvancedParameters
    {
        private ChannelContainer channel;
        public ChannelContainer Channel
        {
            get => channel;
            set
            {
                if (channel != value)
                {
                    channel = value;
                    OnPropertyChanged(nameof(Channel));
                }
            }
        }

        public ActuatorChannelAdvancedParams(ChannelContainer channel)
        {
            Channel = channel;
            // Order is copied only here, so assigning Channel later leaves it unchanged. A null
            // channel, Function or Function.Channel throws at this line.
            Order = channel.Function.Channel.Order;
        }
    }
}
