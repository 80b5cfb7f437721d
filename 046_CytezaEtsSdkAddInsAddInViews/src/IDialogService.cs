/*
 * Host service for showing a message box or a modal dialog, which can be either a Microsoft.Win32
 * CommonDialog or a WPF Control; every call takes a ModalScope argument.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IDialogService
    {
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, ModalScope scope);
        bool? ShowModal(CommonDialog dialog, ModalScope scope);
        bool? ShowModal(Control dialog, ModalScope scope);

    }
}
