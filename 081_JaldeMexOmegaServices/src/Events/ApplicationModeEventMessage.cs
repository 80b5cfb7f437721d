/*
 * A message type that carries an application mode to subscribers.
 */
using JaldeMex.Omega.Configuration;

namespace JaldeMex.Omega.Services.Events
{
    public class ApplicationModeEventMessage
    {
        public ApplicationMode Mode { get; set; }
    }
}
