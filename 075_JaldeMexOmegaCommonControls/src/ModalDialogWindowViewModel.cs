/*
 * Data context for ModalDialogWindow, holding the title, message or hosted control, icon, details
 * and buttons. It also runs the close command bound to every button. That command can first ask
 * for confirmation in a nested Yes/No dialog. It then records the result and raises RequestClose,
 * which the window handles by closing itself. Most properties raise no change notification when
 * they are set.
 */
using JaldeMex.Omega.Common.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.Common.Controls
{
    public class ModalDialogWindowViewModel : NotifyPropertyChangedBase
    {
        #region Public properties

        public string Title { get; set; }
        public string Description { get; set; }

        public UserControl Content { get; set; }

        public bool WithHeader { get; set; }

        public BitmapImage Icon { get; set; }

        public string Details { get; private set; }

        public bool ShowIcon { get { return Icon != null; } }
        /// <summary>
        /// The description area shows only when there is no hosted control, so a hosted control
        /// replaces the message, icon and details.
        /// </summary>
        public bool ShowDescription => Content == null;

        private ICommand closeWindow;

        public ICommand CloseWindow
        {
            get
            {
                // Created on first read and reused afterwards; its parameter is the pressed
                // button, or null from the header close button, which passes no command parameter.
                return closeWindow ?? (closeWindow = new DelegateCommand<DialogButtonItem>(CloseWindowExecute));
            }
        }

        private DialogButtonResult dialogResult;
        public DialogButtonResult DialogResult
        {
            get { return dialogResult; }
        }

        public IEnumerable<DialogButtonItem> Buttons { get; set; }
        /// <summary>
        /// False when Buttons is empty, which collapses the button row.
        /// </summary>
        public bool NormalButtonAreaVisibility
        {
            get
            {
                return Buttons.Any();
            }
        }
        public string ConfirmationMessageBeforeClosing { get; }
        public string ConfirmationTitleMessageBeforeClose { get; }
        public bool CloseButtonEnabled { get; set; } = true;

        #endregion

        #region Construtor

        public ModalDialogWindowViewModel(object content, bool header = false, string title = "", string confirmationMessageBeforeClosing = "", string confirmationTitleMessageBeforeClose = "",
            string details = null)
        {
            // Content that is neither a UserControl nor a string is stored in neither property,
            // and the window then shows an empty description area.
            if (content is UserControl)
            {
                Content = (UserControl)content;
            }
            else if (content is string)
            {
                Description = (string)content;
            }

            Details = details;
            Title = title;
            WithHeader = header;
            // An empty string becomes null, which is the value CloseWindowExecute tests to skip
            // the confirmation.
            ConfirmationMessageBeforeClosing = confirmationMessageBeforeClosing == string.Empty ? null : confirmationMessageBeforeClosing;
            ConfirmationTitleMessageBeforeClose = confirmationTitleMessageBeforeClose == string.Empty ? null : confirmationTitleMessageBeforeClose;
        }

        #endregion
        #region Methods

        public event EventHandler RequestClose;

        private void CloseWindowExecute(DialogButtonItem item)
        {

            if (ConfirmationMessageBeforeClosing != null)
            {
                // The nested dialog has a header, Yes/No buttons and no confirmation of its own.
                // Any answer other than Yes, including Cancel from a failure, leaves this dialog
                // open.
                DialogButtonResult confirm = ModalDialogWindow.ShowModalDialog(ConfirmationMessageBeforeClosing, true,ConfirmationTitleMessageBeforeClose ,DialogButtons.YesNo, DialogIcon.SafetyMessage);
                if (confirm == DialogButtonResult.Yes)
                {
                    Close(item);
                }
            }
            else
            {
                Close(item);
            }
        }

        private void Close(DialogButtonItem item)
        {
            if (item != null)
            {
                dialogResult = item.Result;
            }
            else
            {
                // A null item comes from the header close button and is reported as Close.
                dialogResult = DialogButtonResult.Close;
            }

            RequestClose?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
