/*
 * Shows modal windows, task-dialog message boxes and file and folder pickers on behalf of view
 * models, all parented to the window that holds a given DependencyObject. The Owner property
 * resolves and caches that window, and every Show method passes it as the dialog's parent.
 * ShowDialog and ShowMessageBox first check whether the caller is on the owner's dispatcher
 * thread; if not, they re-run themselves there through Dispatcher.Invoke and return that result.
 */
using Lorvinor.Recorder.RecorderUI.Properties;
using Ookii.Dialogs.Wpf;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using MessageBox = System.Windows.MessageBox;

namespace Lorvinor.Recorder.RecorderUI.Service
{
    internal class DialogService : IDialogService
    {
        /// <summary>
        /// Cached result of the Owner lookup; it stays null, and the lookup reruns on each access,
        /// until a window is found.
        /// </summary>
        private Window _owner;
        /// <summary>
        /// Element whose window is sought; it may be null, in which case the lookup falls through
        /// to the application's main window.
        /// </summary>
        private readonly DependencyObject _dependencyObject;

        public DialogService(DependencyObject owner)
        {
            _dependencyObject = owner;
        }

        public Window Owner // searches for the window this DependencyObject belongs to
        {
            get
            {
                if (_owner == null)
                {
                    // A DependencyObject may only be read on its own dispatcher thread, so a call
                    // from another thread re-enters this getter there and returns that answer.
                    if (_dependencyObject != null && !_dependencyObject.CheckAccess())
                        return _dependencyObject.Dispatcher.Invoke(() => Owner);
                    _owner = Window.GetWindow(_dependencyObject);
                    if (_owner == null)
                    {
                        // Walks up the visual tree when Window.GetWindow finds nothing, stopping
                        // at the first ancestor that is a Window, or at null when the tree runs
                        // out.
                        DependencyObject parent = _dependencyObject;
                        while (parent != null && !(parent is Window))
                        {
                            parent = VisualTreeHelper.GetParent(parent);
                        }
                        _owner = parent as Window;
                    }
                    if (_owner == null)
                    {
                        _owner = Application.Current.MainWindow;
                    }
                }
                return _owner;
            }
        }

        public bool? ShowDialog(object viewModel, Type dialogType)
        {
            // Owner is read twice here, but after the first successful lookup the second read
            // returns the cached window.
            if (Owner != null && !Owner.CheckAccess())
                return Owner.Dispatcher.Invoke(() => ShowDialog(viewModel, dialogType));

            // dialogType must be a Window subclass with a public parameterless constructor;
            // otherwise CreateInstance or the cast throws.
            var dialog = (Window)Activator.CreateInstance(dialogType);
            dialog.DataContext = viewModel;
            dialog.Owner = Owner;
            dialog.ShowInTaskbar = false;
            dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            return dialog.ShowDialog();
        }

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            if (Owner != null && !Owner.CheckAccess())
                return Owner.Dispatcher.Invoke(() => ShowMessageBox(message, button, icon, defaultResult));

            var dialog = new TaskDialog
            {
                Content = message,
                WindowTitle = Resources.MainWindow_Title,
                CenterParent = true,
            };

            // Marks a button as default only when defaultResult matches it. For example, YesNo
            // with defaultResult Cancel adds Yes and No, and neither is marked default.
            switch (button)
            {
                case MessageBoxButton.OKCancel:
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.Ok) { Default = defaultResult == MessageBoxResult.OK });
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.Cancel) { Default = defaultResult == MessageBoxResult.Cancel });
                    break;
                case MessageBoxButton.YesNo:
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.Yes) { Default = defaultResult == MessageBoxResult.Yes });
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.No) { Default = defaultResult == MessageBoxResult.No });
                    break;
                case MessageBoxButton.YesNoCancel:
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.Yes) { Default = defaultResult == MessageBoxResult.Yes });
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.No) { Default = defaultResult == MessageBoxResult.No });
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.Cancel) { Default = defaultResult == MessageBoxResult.Cancel });
                    break;
                case MessageBoxButton.OK:
                // Any unrecognised button set is treated as OK.
                default:
                    dialog.Buttons.Add(new TaskDialogButton(ButtonType.Ok) { Default = defaultResult == MessageBoxResult.OK });
                    break;
            }

            switch (icon)
            {
                case MessageBoxImage.Error: dialog.MainIcon = TaskDialogIcon.Error; break;
                case MessageBoxImage.Warning: dialog.MainIcon = TaskDialogIcon.Warning; break;
                case MessageBoxImage.Information: dialog.MainIcon = TaskDialogIcon.Information; break;
                // Every other image value, such as Question or None, maps to the Custom icon.
                default: dialog.MainIcon = TaskDialogIcon.Custom; break;
            }

            var taskDialogButton = dialog.ShowDialog(Owner);
            // A null result from TaskDialog.ShowDialog is reported as defaultResult.
            if (taskDialogButton == null)
            {
                return defaultResult;
            }

            switch (taskDialogButton.ButtonType)
            {
                case ButtonType.Ok:
                    return MessageBoxResult.OK;
                case ButtonType.Yes:
                    return MessageBoxResult.Yes;
                case ButtonType.No:
                    return MessageBoxResult.No;
                case ButtonType.Cancel:
                    return MessageBoxResult.Cancel;
                // A button type outside the four added above also reports defaultResult.
                default:
                    return defaultResult;
            }
        }

        public string ShowOpenFileDialog(string filter, string defaultExt)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = filter,
                DefaultExt = defaultExt ?? "",
            };
            var showDialog = openFileDialog.ShowDialog(Owner);
            // Cancelling or closing the dialog gives null rather than an empty name.
            return showDialog == true ? openFileDialog.FileName : null;
        }

        public string[] ShowOpenFilesDialog(string filter, string defaultExt)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = filter,
                DefaultExt = defaultExt ?? "",
                Multiselect = true,
            };
            var showDialog = openFileDialog.ShowDialog(Owner);
            // Returns every selected path, or null when the dialog is cancelled.
            return showDialog == true ? openFileDialog.FileNames : null;
        }

        public string ShowSaveFileDialog(string filter, string defaultName)
        {
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = filter,
                FileName = defaultName ?? "",
            };
            var showDialog = saveFileDialog.ShowDialog(Owner);
            return showDialog == true ? saveFileDialog.FileName : null;
        }

        public string ShowFolderBrowserDialog(string currentPath)
        {
            // Creates the requested folder first so that the path exists when it is passed as
            // SelectedPath. Any failure, such as an invalid path or denied access, is swallowed
            // and the dialog opens regardless.
            try
            {
                if (!string.IsNullOrEmpty(currentPath) && !Directory.Exists(currentPath))
                {
                    Directory.CreateDirectory(currentPath);
                }
            }
            catch (Exception)
            {
                // ignored
            }

            var folderBrowserDialog = new VistaFolderBrowserDialog
            {
                ShowNewFolderButton = true,
                RootFolder = Environment.SpecialFolder.Desktop,
                SelectedPath = currentPath
            };
            var showDialog = folderBrowserDialog.ShowDialog(Owner);
            // Returns the chosen folder, or null when the user cancels.
            return showDialog == true ? folderBrowserDialog.SelectedPath : null;
        }
    }
}
