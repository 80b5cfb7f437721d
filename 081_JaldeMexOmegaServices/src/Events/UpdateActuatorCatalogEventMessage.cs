/*
 * Carries no data; its type alone is the signal to subscribers.
 */
namespace JaldeMex.Omega.Services.Events
{
    public class UpdateActuatorCatalogEventMessage
    {
    }
}
