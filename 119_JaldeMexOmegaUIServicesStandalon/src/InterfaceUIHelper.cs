/*
 * Opens the interface selection modal over the connection interfaces supplied by the injected
 * IInterfaceHelper. When the user confirms, it writes the chosen interface back to that same
 * helper.
 */
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces;
using JaldeMex.Omega.UI.Services.Standalone.Resources;
using System;
using System.Windows;

namespace JaldeMex.Omega.UI.Services.Standalone
{
    public class InterfaceUIHelper : IInterfaceUIHelper
    {
        private readonly IInterfaceHelper _interfaceHelper;

        public InterfaceUIHelper(IInterfaceHelper interfaceHelper)
        {
            _interfaceHelper = interfaceHelper;
        }

        public DialogButtonResult ShowInterfaceSelectionModal()
        {
            InterfaceModal modal = new(_interfaceHelper.GetDisplayConnectionInterfaceManager());
            ModalDialogWindow modalDialog = new(modal, true, Resources_StandAlone.titleSelectInterface);

            // Any button click in the view model closes the window through OnRequestClose. The
            // result is read from the view model after ShowDialog returns, and only OK changes
            // SelectedInterface.
            modal.interfaceModalViewModel.OnButtonClicked += new EventHandler(modalDialog.OnRequestClose);
            modalDialog.ShowDialog(true);

            DialogButtonResult result = modal.interfaceModalViewModel.DialogResult;

            if (result == DialogButtonResult.Ok)
            {
                _interfaceHelper.SelectedInterface = modal.interfaceModalViewModel.SelectedInterface;
            }

            return result;
        }
    }
}
