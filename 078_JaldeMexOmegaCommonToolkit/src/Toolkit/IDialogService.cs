/*
 * Shows a message or a control in a dialog and returns the button the user chose. The callers
 * come from several generations of this service and name the same arguments differently (title or
 * dialogTitle, buttons, button or dialogButtons, icon, messageIcon or dialogIcon): the alias
 * arguments are optional and, when given, take the place of the first-named ones.
 */
using System;

namespace JaldeMex.Omega.Common.Toolkit
{
    public interface IDialogService
    {
        /// <summary>
        /// Shows a message (text or a control) with the chosen buttons and icon.
        /// </summary>
        /// <param name="showButtons">False when the content brings its own buttons and closes the
        /// dialog itself through <see cref="ICloseDialogInvoker"/> (its view model is passed as
        /// dataContext).</param>
        UserInputResult ShowDialog(object message, bool isModal = true, string title = "",
            DialogServiceButtons buttons = DialogServiceButtons.OK, DialogServiceIcon icon = DialogServiceIcon.None,
            string smallMessage = "", string detailsText = "", string tips = null, bool showButtons = true,
            object dataContext = null, string checkBoxText = null, bool enableCheckBox = false,
            bool closePreviousDialogWindow = false, string dialogTitle = null, DialogServiceButtons? button = null,
            DialogServiceButtons? dialogButtons = null, DialogServiceIcon? messageIcon = null, DialogServiceIcon? dialogIcon = null);

        /// <summary>
        /// Shows a control bound to its view model.
        /// </summary>
        UserInputResult ShowDialog(object content, object viewModel, bool isModal, string title, string smallMessage = "", string message = "");

        /// <summary>
        /// Shows an error report: a window title, a header and the message under it.
        /// </summary>
        UserInputResult ShowDialog(string windowTitle, string message, bool isModal, string header);
    }

    /// <summary>
    /// Buttons of a dialog; flags, so OK | CANCEL equals OKCancel. Names of older callers are
    /// kept as aliases.
    /// </summary>
    [Flags]
    public enum DialogServiceButtons
    {
        Default = 0,
        OK = 1,
        CANCEL = 2,
        YES = 4,
        NO = 8,
        Close = 16,
        Ok = OK,
        Ok_OnlyButton = OK,
        OKCancel = OK | CANCEL,
        OkCancel = OKCancel,
        YesNo = YES | NO,
        Yes_No = YesNo,
        CloseButton = Close,
    }

    /// <summary>
    /// Icon of a dialog. Names of older callers are kept as aliases.
    /// </summary>
    public enum DialogServiceIcon
    {
        None,
        Information,
        Question,
        Warning,
        Error,
        Stop,
        Notify = Information,
        INFORMATION = Information,
        warning = Warning,
        Warning_Icon = Warning,
        Alert = Warning,
        Exclamation = Warning,
        Error_Icon = Error,
        ERROR = Error,
    }

    /// <summary>
    /// The button the user chose.
    /// </summary>
    public enum UserInputResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Ok = OK,
        NO = No,
    }
}
