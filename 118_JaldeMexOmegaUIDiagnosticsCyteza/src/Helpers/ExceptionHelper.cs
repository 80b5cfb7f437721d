/*
 * Turns a connection failure into a message, shows it in a modal error dialog and returns the same
 * text. Any ConnectorException also clears the selected interface. A USB-access failure with cause
 * BackendUnavailable, InterfaceLocked or AccessDenied is reported with the localized USB-locked
 * text instead of the exception message.
 */
using System;
using Cyteza.Falcon; // ConnectorException
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using JaldeMex.Omega.Services.Standalone;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers {
    internal class ExceptionHelper {
        public string HandleConnectionException(Exception e) {
            string cause = e.Message;

            var connectorException = e as ConnectorException;
            if (connectorException != null) {
                (DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper).SelectedInterface = null;
                cause = e.Message;
                // The source string must match exactly. Failures from other backends, or with
                // other causes, keep e.Message.
                if (connectorException.Source == "Cyteza.Falcon.UsbAccessWindows") {
                    switch (connectorException.Cause) {
                        case ConnectorExceptionCause.BackendUnavailable:
                        case ConnectorExceptionCause.InterfaceLocked:
                        case ConnectorExceptionCause.AccessDenied:
                            cause = Resources_Diagnostics.errUsbLocked;
                            break;
                    }
                }
            }
            var msg = string.Format(Resources_Diagnostics.errMsgError, cause);
            (DIHelper.GetRequiredService<IDialogService>() as IDialogService).ShowDialog(msg, true,
                                                                     Resources_Diagnostics.errTitleError, DialogServiceButtons.OK,
                                                                     DialogServiceIcon.Error);
            return msg;
        }
    }
}
