/*
 * DialogButtons picks which buttons a dialog offers, DialogButtonResult reports the button chosen,
 * and DialogIcon picks the icon.
 */
namespace JaldeMex.Omega.Common.Controls
{
    /// <summary>
    /// Enum to hold the result of the dialog showing
    /// </summary>
    public enum DialogButtonResult
    {
        /// <summary>
        /// Values are implicit from 0, so inserting or reordering members shifts the numbers of the
        /// members after them.
        /// </summary>
        Ok,
        Cancel,
        ButtonCancel = Cancel,
        Yes,
        No,
        Next,
        Close,
        Delete,
        OK = Ok,
    }

    /// <summary>
    /// Helper enum to select the kind of confirmation message
    /// </summary>
    public enum DialogButtons
    {
        None,
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        Close,
        Stop,
        OkDelete,
    }

    /// <summary>
    /// Helper enum to select the kind of confirmation message
    /// </summary>
    public enum DialogIcon
    {
        None,
        Checked,
        NonCriticalNotification,
        CriticalNotification,
        SafetyMessage
    }
}
