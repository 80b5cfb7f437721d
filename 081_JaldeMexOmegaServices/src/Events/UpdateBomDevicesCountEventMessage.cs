/*
 * An empty message type, used as a bare signal through the aggregator.
 */
namespace JaldeMex.Omega.Services.Events
{
    public class UpdateBomDevicesCountEventMessage
    {
    }
}
