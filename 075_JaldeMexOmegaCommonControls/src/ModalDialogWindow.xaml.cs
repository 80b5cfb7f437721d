/*
 * Borderless window that shows either a text message with an optional icon and details, or a
 * hosted user control, above a row of result buttons built from a button set. The constructor
 * creates a ModalDialogWindowViewModel as the data context. Every button, and the header close
 * button, runs the view model's close command. That command raises RequestClose, and
 * ReleaseResources then copies the result into Result, unhooks events and closes the window. While
 * the window is shown modally, a DialogAdorner dims the owner's content. An optional
 * ValidationContext enables or disables all buttons together.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Resources_Controls = JaldeMex.Omega.Common.Controls.Resources.Resources_Controls;

namespace JaldeMex.Omega.Common.Controls
{
    /// <summary>
    /// Interaction logic for ModalDialogWindow.xaml
    /// </summary>
    public partial class ModalDialogWindow
    {
        #region Logging

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        /// <summary>
        /// Keeps its default until ReleaseResources copies the view model's result, so a dialog
        /// shown without blocking, or closed without the close command, reports that default.
        /// </summary>
        public DialogButtonResult Result { get; private set; }

        /// <summary>
        /// Write-only; the handler reads viewModel.Buttons, so assign it after construction.
        /// </summary>
        public ValidationContext ValidationContext
        {
            set
            {
                validationContext = value;
                validationContext.PropertyChanged += ValidationContext_PropertyChanged;
            }
        }

        private bool _disableAltF4;
        private ValidationContext validationContext;
        /// <summary>
        /// Public, and set to null once the window has released its resources.
        /// </summary>
        public ModalDialogWindowViewModel viewModel;

        public ModalDialogWindow(object content, bool withHeader, string title, DialogButtons buttons = DialogButtons.None, DialogIcon icon = DialogIcon.None,
            string confirmMsg = "", string confirmTitle = "", bool closeButtonEnabled = true, bool escapeKeyEnabled = true, bool disableAltF4 = false,
            string details = null)
        {
            InitializeComponent();
            // The owner is whichever open window is active and visible; when there is none, Owner
            // stays null and ShowDialog falls back to the main window.
            Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(window => window.IsActive && window.IsVisible);
            _disableAltF4 = disableAltF4;

            viewModel = new ModalDialogWindowViewModel(content, withHeader, title, confirmMsg, confirmTitle, details);
            DataContext = viewModel;

            // Only text content gets an icon and a 700-pixel width cap, so long messages wrap
            // instead of widening the window.
            if (content is string)
            {
                Name = "DialogWindowMessage";
                var image = AddIcon(icon);
                viewModel.Icon = image;
                GridContent.MaxWidth = 700;
            }
            else if (content is FrameworkElement fe)
            {
                // A hosted element passes its own name on to the window, with a fallback when it
                // has none.
                Name = !string.IsNullOrEmpty(fe.Name) ? fe.Name : "DialogWindow";
            }

            viewModel.CloseButtonEnabled = closeButtonEnabled;
            // DialogButtons.None yields an empty list, which hides the button row through
            // NormalButtonAreaVisibility.
            viewModel.Buttons = AddButton(buttons, escapeKeyEnabled);
            // Closing through any button or the header close button ends here, through the view
            // model's RequestClose.
            viewModel.RequestClose += OnRequestClose;
            Header.MouseLeftButtonDown += Header_MouseLeftButtonDown;
            // Unloaded catches closes that bypass the command, such as Alt+F4 when it is allowed,
            // so resources are still released.
            Unloaded += ModalDialogWindow_Unloaded;
            KeyDown += ModalDialogWindow_KeyDown;

            // Without a header, the title bar stays transparent, so the white close glyph would
            // not show on the white background; a darker brush from the resources is used instead.
            if (!withHeader)
            {
                CloseButton.Foreground = (System.Windows.Media.Brush)TryFindResource("SEColor_DarkGrey");
            }
        }

        private void ModalDialogWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt key combinations arrive as Key.System, with the real key in SystemKey; marking
            // Alt+F4 handled keeps the window open when that is disabled.
            if (e.Key == Key.System && e.SystemKey == Key.F4 && _disableAltF4)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Lets the borderless window be moved by dragging its header.
        /// </summary>
        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Blocks and returns the pressed button's result by default; with isModal false it returns
        /// at once, before any button can be pressed.
        /// </summary>
        public DialogButtonResult  ShowDialog(bool isModal = true)
        {
            try
            {
                if (isModal)
                {
                    // Without an active owner, the main window is dimmed instead, and the dialog
                    // gets its own taskbar entry.
                    var parent = Owner ?? Application.Current.MainWindow;
                    if(Owner == null)
                        ShowInTaskbar = true;

                    // The parent's content must be a FrameworkElement; otherwise the cast throws,
                    // and the catch logs it and returns Cancel.
                    FrameworkElement adornedElement = (FrameworkElement)parent.Content;
                    var adornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(adornedElement);
                    var dialogAdorner = new DialogAdorner(adornedElement);

                    // The dimming adorner stays in place for exactly as long as the blocking call
                    // below runs.
                    adornerLayer.Add(dialogAdorner);

                    // base is required here: an unqualified ShowDialog() would bind to this
                    // class's overload and call itself.
                    try
                    {
                        base.ShowDialog();
                    }
                    finally
                    {
                        adornerLayer.Remove(dialogAdorner);
                    }
                }
                else
                {
                    Show();
                }

                return Result;
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                // Any failure while showing is reported to the caller as Cancel rather than
                // thrown.
                return DialogButtonResult.Cancel;
            }
        }

        /// <summary>
        /// Builds a modal dialog, shows it with the owner dimmed, and returns the pressed button's
        /// result, or Cancel if anything throws. It defaults to a single OK button.
        /// </summary>
        public static DialogButtonResult ShowModalDialog(object content, bool withHeader = false, string title = "", DialogButtons buttons = DialogButtons.Ok,
            DialogIcon icon = DialogIcon.None, string confirmMsg = "", string confirmTitle = "", string details = null)
        {
            try
            {
                var modalDialogWindow = new ModalDialogWindow(content, withHeader, title, buttons, icon, confirmMsg, confirmTitle, details: details);

                // Binds to this class's ShowDialog(bool) overload: its optional parameter makes it
                // applicable, and a derived member takes precedence over Window.ShowDialog.
                modalDialogWindow.ShowDialog();

                return modalDialogWindow.Result;
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                return DialogButtonResult.Cancel;
            }
        }

        /// <summary>
        /// Shows a text message centred on screen, with a window title, a taskbar entry and a 500
        /// by 500 size limit; exceptions are not caught here.
        /// </summary>
        public static DialogButtonResult ShowModalDialog(string windowTitle, string description, bool withHeader = false, string title = "", DialogButtons buttons = DialogButtons.Ok,
            DialogIcon icon = DialogIcon.None)
        {
            // Hidden keeps the close glyph's space in the header. The cast further down calls
            // Window.ShowDialog directly, so this variant does not dim the owner.
            var modalDialogWindow = new ModalDialogWindow(description, withHeader, title, buttons, icon)
            {
                Title = windowTitle,
                CloseButton = { Visibility = Visibility.Hidden },
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                MaxHeight = 500,
                MaxWidth = 500,
                ShowInTaskbar = true,
            };
            ((Window)modalDialogWindow).ShowDialog();

            return modalDialogWindow.Result;
        }

        /// <summary>
        /// Builds the image shown for the given dialog icon
        /// </summary>
        /// <param name="iconChoice">Icon to display</param>
        public static BitmapImage AddIcon(DialogIcon iconChoice)
        {
            // Stays null for None or any unknown value, which makes ShowIcon false and hides the
            // image.
            BitmapImage bitmap = null;
            switch (iconChoice)
            {
                case DialogIcon.Checked:
                    {
                        // Get the correct pack for the Icon.Checked
                        bitmap = new BitmapImage();
                        // BeginInit and EndInit bracket the source assignment, so the image loads
                        // once, with its pack URI already set.
                        bitmap.BeginInit();
                        bitmap.UriSource =
                            new Uri(
                                "pack://application:,,,/JaldeMex.jalneTix.Common.Controls;component/Resources/Images/IconChecked.jpg");
                        bitmap.EndInit();
                        break;
                    }
                case DialogIcon.CriticalNotification:
                    {
                        // Get the correct pack for the CriticalNotification
                        bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.UriSource =
                            new Uri(
                                "pack://application:,,,/JaldeMex.jalneTix.Common.Controls;component/Resources/Images/IconCritical.jpg");
                        bitmap.EndInit();
                        break;
                    }
                case DialogIcon.NonCriticalNotification:
                    {
                        // Get the correct pack for the NonCriticalNotification
                        bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.UriSource =
                            new Uri(
                                "pack://application:,,,/JaldeMex.jalneTix.Common.Controls;component/Resources/Images/IconNonCritical.jpg");
                        bitmap.EndInit();
                        break;
                    }
                case DialogIcon.SafetyMessage:
                    {
                        // Get the correct pack for the SafetyMessage
                        bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.UriSource =
                            new Uri(
                                "pack://application:,,,/JaldeMex.jalneTix.Common.Controls;component/Resources/Images/IconSafety.jpg");
                        bitmap.EndInit();
                        break;
                    }
                case DialogIcon.None:
                default:
                    {
                        break;
                    }
            }
            return bitmap;
        }

        /// <summary>
        /// Builds the list of buttons for the given button set
        /// </summary>
        /// <param name="buttons">Button set to display</param>
        /// <param name="escapeKeyEnabled">Whether the escape key triggers the cancel button</param>
        public static List<DialogButtonItem> AddButton(DialogButtons buttons, bool escapeKeyEnabled)
        {
            // Builds a fresh list on each call; None and unknown sets yield no buttons.
            List<DialogButtonItem> listButtons = new List<DialogButtonItem>();
            switch (buttons)
            {
                case DialogButtons.Ok:
                    {
                        listButtons.Add(new DialogButtonItem { Name = "ButtonOk", Caption = Resources_Controls.btnOk, Result = DialogButtonResult.Ok, IsDefault = true });
                        break;
                    }
                case DialogButtons.OkCancel:
                    {
                        listButtons.Add(new DialogButtonItem { Name = "ButtonOk", Caption = Resources_Controls.btnOk, Result = DialogButtonResult.Ok, IsDefault = true });
                        // IsCancel follows escapeKeyEnabled, so Escape presses this button only
                        // when that is allowed.
                        listButtons.Add(new DialogButtonItem { Name = "ButtonCancel", Caption = Resources_Controls.btnCancel, Result = DialogButtonResult.Cancel, IsCancel = escapeKeyEnabled });
                        break;
                    }
                case DialogButtons.YesNo:
                    {
                        listButtons.Add(new DialogButtonItem { Name = "ButtonYes", Caption = Resources_Controls.btnYes, Result = DialogButtonResult.Yes, IsDefault = true });
                        listButtons.Add(new DialogButtonItem { Name = "ButtonNo", Caption = Resources_Controls.btnNo, Result = DialogButtonResult.No, IsCancel = escapeKeyEnabled });
                        break;
                    }
                case DialogButtons.YesNoCancel:
                    {
                        listButtons.Add(new DialogButtonItem { Name = "ButtonYes", Caption = Resources_Controls.btnYes, Result = DialogButtonResult.Yes, IsDefault = true });
                        // No stays a plain button here, because Cancel takes the Escape role.
                        listButtons.Add(new DialogButtonItem { Name = "ButtonNo", Caption = Resources_Controls.btnNo, Result = DialogButtonResult.No });
                        listButtons.Add(new DialogButtonItem { Name = "ButtonCancel", Caption = Resources_Controls.btnCancel, Result = DialogButtonResult.Cancel, IsCancel = escapeKeyEnabled });
                        break;
                    }
                case DialogButtons.Close:
                    {
                        // Close is both the default button and, when allowed, the cancel button,
                        // so both Enter and Escape press it.
                        listButtons.Add(new DialogButtonItem { Name = "ButtonClose", Caption = Resources_Controls.btnClose, Result = DialogButtonResult.Close, IsDefault = true, IsCancel = escapeKeyEnabled });

                        break;
                    }
                case DialogButtons.Stop:
                    {
                        // Stop has its own caption but reports the Close result, so callers cannot
                        // tell the two apart.
                        listButtons.Add(new DialogButtonItem { Name = "ButtonStop", Caption = Resources_Controls.btnStop, Result = DialogButtonResult.Close, IsDefault = true });

                        break;
                    }

                case DialogButtons.OkDelete:
                    {
                        listButtons.Add(new DialogButtonItem { Name = "ButtonOk", Caption = Resources_Controls.btnOk, Result = DialogButtonResult.Ok, IsDefault = true });
                        // Delete is neither default nor cancel, so only a click triggers it.
                        listButtons.Add(new DialogButtonItem { Name = "ButtonDelete", Caption = Resources_Controls.btnDelete, Result = DialogButtonResult.Delete });

                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            return listButtons;
        }

        #region Event Handlers
        /// <summary>
        /// Handles the view model's RequestClose event.
        /// </summary>
        public void OnRequestClose(object sender, EventArgs e)
        {
            ReleaseResources();
        }
        private void ModalDialogWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            // ReleaseResources clears viewModel at its end, so the release is skipped once it has
            // already run through RequestClose.
            if (viewModel != null)
            {
                ReleaseResources();
            }
        }

        private void ReleaseResources()
        {
            if (validationContext != null)
            {
                validationContext.PropertyChanged -= ValidationContext_PropertyChanged;
                validationContext = null;
            }

            // Unhooked before closing, so the view model no longer holds this window through its
            // event.
            viewModel.RequestClose -= OnRequestClose;
            Header.MouseLeftButtonDown -= Header_MouseLeftButtonDown;
            // Copied before the data context and view model are cleared; it is the pressed
            // button's result, or the default when no command ran.
            Result = viewModel.DialogResult;

            // Close content and window
            Content = null;
            // Clearing the content and data context drops the bindings to the hosted control and
            // view model before the window closes.
            DataContext = null;
            Close();
            viewModel = null;
        }

        private void ValidationContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var validationContext = sender as ValidationContext;
            // Every button, Cancel or No included, is enabled or disabled together; the header
            // close button is not affected.
            foreach (var button in viewModel.Buttons)
            {
                button.IsEnabled = validationContext.ValidatedInfo;
            }
        }

        private void HyperlinkDetails_Click(object sender, EventArgs e)
        {
            // Toggles the details text on each click; the link itself is collapsed in the XAML
            // when Details is null.
            TextBlockDetails.Visibility = TextBlockDetails.Visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
    }
}
