/*
 * Base for all detail records; carries the shared error kind and its criticality.
 */
namespace JaldeMex.Omega.Services.Commissioning
{
    public abstract class CommonErrorDetails
    {
        public DesignAndPanelError Error { get; set; }
    }
}
