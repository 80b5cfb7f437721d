using System.Windows;
using System.Windows.Controls;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using Microsoft.Win32;

namespace Cyteza.Ets.Sdk.AddIns.AddInSideAdapters
{
    /// <summary>
    /// The add-in's dialogs, shown on the add-in side: modal to the program's main window
    /// (ModalScope.Application) or to the window that holds the add-in's panel (ModalScope.AddIn).
    /// </summary>
    public class DialogService : IDialogService
    {
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, ModalScope scope)
        {
            var owner = Owner(scope);
            return owner == null
                ? MessageBox.Show(messageBoxText, caption, button, icon)
                : MessageBox.Show(owner, messageBoxText, caption, button, icon);
        }

        public bool? ShowModal(CommonDialog dialog, ModalScope scope)
        {
            var owner = Owner(scope);
            return owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
        }

        public bool? ShowModal(Control dialog, ModalScope scope)
        {
            var window = dialog as Window ?? new Window { Content = dialog, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            window.Owner = Owner(scope);
            return window.ShowDialog();
        }

        private static Window Owner(ModalScope scope)
        {
            var application = Application.Current;
            if (application == null)
            {
                return null;
            }
            if (scope == ModalScope.AddIn)
            {
                foreach (Window window in application.Windows)
                {
                    if (window.IsActive)
                    {
                        return window;
                    }
                }
            }
            return application.MainWindow;
        }
    }
}
