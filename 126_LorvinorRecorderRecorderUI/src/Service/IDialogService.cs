/*
 * Services the view models ask for: dialogs (the window's DialogService implements them) and the
 * choice of the panel shown (the main window's view model).
 */
using System;
using System.Windows;

namespace Lorvinor.Recorder.RecorderUI.Service
{
    public interface IDialogService
    {
        bool? ShowDialog(object viewModel, Type dialogType);

        MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);

        string ShowOpenFileDialog(string filter, string defaultExt);

        string[] ShowOpenFilesDialog(string filter, string defaultExt = null);

        string ShowSaveFileDialog(string filter, string defaultName);

        string ShowFolderBrowserDialog(string currentPath = null);
    }

    public interface IActivePanelService
    {
        string ActivePanelName { get; set; }
    }
}
