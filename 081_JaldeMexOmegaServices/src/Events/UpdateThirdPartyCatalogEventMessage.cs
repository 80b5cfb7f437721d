/*
 * Has no fields; publishing it only triggers subscribers of this exact type.
 */
namespace JaldeMex.Omega.Services.Events
{
    public class UpdateThirdPartyCatalogEventMessage
    {
    }
}
