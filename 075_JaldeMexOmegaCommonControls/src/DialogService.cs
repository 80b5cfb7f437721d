/*
 * The application's dialog service: shows messages and controls in a ModalDialogWindow and turns
 * the pressed button into a UserInputResult. The alias arguments of IDialogService, when given,
 * take the place of the first-named ones.
 */
using System.Linq;
using System.Windows;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls
{
    public class DialogService : IDialogService
    {
        public UserInputResult ShowDialog(object message, bool isModal = true, string title = "",
            DialogServiceButtons buttons = DialogServiceButtons.OK, DialogServiceIcon icon = DialogServiceIcon.None,
            string smallMessage = "", string detailsText = "", string tips = null, bool showButtons = true,
            object dataContext = null, string checkBoxText = null, bool enableCheckBox = false,
            bool closePreviousDialogWindow = false, string dialogTitle = null, DialogServiceButtons? button = null,
            DialogServiceButtons? dialogButtons = null, DialogServiceIcon? messageIcon = null, DialogServiceIcon? dialogIcon = null)
        {
            title = dialogTitle ?? title;
            buttons = dialogButtons ?? button ?? buttons;
            icon = dialogIcon ?? messageIcon ?? icon;

            if (closePreviousDialogWindow)
            {
                foreach (var previous in Application.Current.Windows.OfType<ModalDialogWindow>().ToList())
                    previous.Close();
            }

            // Texts under a text message (the small message, then the tips) are shown below it.
            if (message is string text)
                message = string.Join("\n\n", new[] { text, smallMessage, tips }.Where(t => !string.IsNullOrEmpty(t)));

            var window = new ModalDialogWindow(message, !string.IsNullOrEmpty(title), title,
                showButtons ? ToDialogButtons(buttons) : DialogButtons.None, ToDialogIcon(icon), details: string.IsNullOrEmpty(detailsText) ? null : detailsText);
            Attach(window, message, dataContext);
            return ToUserInputResult(window.ShowDialog(isModal));
        }

        /// <summary>
        /// The control brings its own buttons; its view model closes the window.
        /// </summary>
        public UserInputResult ShowDialog(object content, object viewModel, bool isModal, string title, string smallMessage = "", string message = "") =>
            ShowDialog(content, isModal, title, showButtons: false, dataContext: viewModel);

        public UserInputResult ShowDialog(string windowTitle, string message, bool isModal, string header) =>
            ToUserInputResult(ModalDialogWindow.ShowModalDialog(windowTitle, message, !string.IsNullOrEmpty(header), header,
                DialogButtons.Ok, DialogIcon.CriticalNotification));

        private static void Attach(ModalDialogWindow window, object content, object dataContext)
        {
            if (dataContext == null)
                return;
            if (content is FrameworkElement element)
                element.DataContext = dataContext;
            if (dataContext is ICloseDialogInvoker invoker)
                invoker.CloseDialog = window.Close;
        }

        private static DialogButtons ToDialogButtons(DialogServiceButtons buttons)
        {
            if (buttons.HasFlag(DialogServiceButtons.YES) && buttons.HasFlag(DialogServiceButtons.NO))
                return buttons.HasFlag(DialogServiceButtons.CANCEL) ? DialogButtons.YesNoCancel : DialogButtons.YesNo;
            if (buttons.HasFlag(DialogServiceButtons.CANCEL))
                return DialogButtons.OkCancel;
            if (buttons.HasFlag(DialogServiceButtons.Close))
                return DialogButtons.Close;
            return DialogButtons.Ok;
        }

        private static DialogIcon ToDialogIcon(DialogServiceIcon icon)
        {
            switch (icon)
            {
                case DialogServiceIcon.Information:
                case DialogServiceIcon.Question:
                    return DialogIcon.NonCriticalNotification;
                case DialogServiceIcon.Warning:
                    return DialogIcon.SafetyMessage;
                case DialogServiceIcon.Error:
                case DialogServiceIcon.Stop:
                    return DialogIcon.CriticalNotification;
                default:
                    return DialogIcon.None;
            }
        }

        private static UserInputResult ToUserInputResult(DialogButtonResult result)
        {
            switch (result)
            {
                case DialogButtonResult.Yes:
                    return UserInputResult.Yes;
                case DialogButtonResult.No:
                    return UserInputResult.No;
                case DialogButtonResult.Cancel:
                case DialogButtonResult.Close:
                    return UserInputResult.Cancel;
                default:
                    return UserInputResult.OK;
            }
        }
    }
}
