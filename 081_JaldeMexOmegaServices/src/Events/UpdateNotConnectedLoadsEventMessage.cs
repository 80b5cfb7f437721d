/*
 * A data-free message; subscribers react only to its exact type.
 */
namespace JaldeMex.Omega.Services.Events
{
    public class UpdateNotConnectedLoadsEventMessage
    {
    }
}
