/*
 * STAND-IN for Ookii.Dialogs.Wpf, which no registry here serves: the task dialog is shown as a
 * WPF message box with the same buttons and icon, the folder browser as the Windows Forms one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ookii.Dialogs.Wpf
{
    public enum ButtonType
    {
        Custom,
        Ok,
        Yes,
        No,
        Cancel,
        Retry,
        Close,
    }

    public enum TaskDialogIcon
    {
        Custom,
        Warning,
        Error,
        Information,
        Shield,
    }

    public class TaskDialogButton
    {
        public TaskDialogButton(ButtonType type)
        {
            ButtonType = type;
        }

        public ButtonType ButtonType { get; }

        public bool Default { get; set; }
    }

    public class TaskDialog
    {
        public string Content { get; set; }
        public string WindowTitle { get; set; }
        public bool CenterParent { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public Collection<TaskDialogButton> Buttons { get; } = new();

        /// <summary>Returns the button chosen, or null when the dialog was closed without one.</summary>
        public TaskDialogButton ShowDialog(Window owner = null)
        {
            bool has(ButtonType t) => Buttons.Any(b => b.ButtonType == t);
            var buttons = has(ButtonType.Yes) ? (has(ButtonType.Cancel) ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo)
                : has(ButtonType.Cancel) ? MessageBoxButton.OKCancel : MessageBoxButton.OK;
            var image = MainIcon switch
            {
                TaskDialogIcon.Error => MessageBoxImage.Error,
                TaskDialogIcon.Warning => MessageBoxImage.Warning,
                TaskDialogIcon.Information => MessageBoxImage.Information,
                _ => MessageBoxImage.None,
            };
            var defaultButton = Buttons.FirstOrDefault(b => b.Default)?.ButtonType switch
            {
                ButtonType.Yes => MessageBoxResult.Yes,
                ButtonType.No => MessageBoxResult.No,
                ButtonType.Cancel => MessageBoxResult.Cancel,
                ButtonType.Ok => MessageBoxResult.OK,
                _ => MessageBoxResult.None,
            };
            var result = owner != null
                ? MessageBox.Show(owner, Content, WindowTitle, buttons, image, defaultButton)
                : MessageBox.Show(Content, WindowTitle, buttons, image, defaultButton);
            var chosen = result switch
            {
                MessageBoxResult.OK => ButtonType.Ok,
                MessageBoxResult.Yes => ButtonType.Yes,
                MessageBoxResult.No => ButtonType.No,
                MessageBoxResult.Cancel => ButtonType.Cancel,
                _ => ButtonType.Custom,
            };
            return Buttons.FirstOrDefault(b => b.ButtonType == chosen);
        }
    }

    public class VistaFolderBrowserDialog
    {
        public bool ShowNewFolderButton { get; set; }
        public Environment.SpecialFolder RootFolder { get; set; }
        public string SelectedPath { get; set; }

        public bool? ShowDialog(Window owner = null)
        {
            using var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                ShowNewFolderButton = ShowNewFolderButton,
                RootFolder = RootFolder,
                SelectedPath = SelectedPath ?? "",
            };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return false;
            SelectedPath = dialog.SelectedPath;
            return true;
        }
    }
}
