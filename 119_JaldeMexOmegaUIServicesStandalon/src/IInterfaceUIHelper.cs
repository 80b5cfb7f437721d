/*
 * Declares the contract used to open the interface selection dialog.
 */
namespace JaldeMex.Omega.UI.Services.Standalone
{
    public interface IInterfaceUIHelper
    {
        Omega.Common.Controls.DialogButtonResult ShowInterfaceSelectionModal();
    }
}
