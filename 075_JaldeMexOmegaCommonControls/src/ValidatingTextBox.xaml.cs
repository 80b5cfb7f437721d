/*
 * Edits a copy of TextSource in an inner text box and commits it only through
 * OnTextChangedCommand. While the user types, IsInError is true whenever the command is missing or
 * its CanExecute rejects the text. On losing focus, accepted text is passed to Execute and
 * rejected text is replaced by TextSource. Changing TextSource or the command reloads the text,
 * focuses the box and selects all of it, but only when a command is set. The control never writes
 * TextSource itself; any update must come back through the command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Controls
{
    /// <summary>
    /// Logique d'interaction pour ValidatingTextBox.xaml
    /// </summary>
    public partial class ValidatingTextBox : UserControl
    {
        /// <summary>
        /// The text is loaded on any change of this property or the command once a command exists.
        /// If the command is set first, the load happens at that point and again when TextSource
        /// changes.
        /// </summary>
        public static readonly DependencyProperty TextSourceProperty = DependencyProperty.Register("TextSource", typeof(string), typeof(ValidatingTextBox), new PropertyMetadata(string.Empty, OnSourceChanged));

        public string TextSource
        {
            get => (string)GetValue(TextSourceProperty);
            set => SetValue(TextSourceProperty, value);
        }

        public static readonly DependencyProperty OnTextChangedCommandProperty = DependencyProperty.Register("OnTextChangedCommand", typeof(ICommand), typeof(ValidatingTextBox), new PropertyMetadata(null, OnSourceChanged));

        public ICommand OnTextChangedCommand
        {
            get => (ICommand)GetValue(OnTextChangedCommandProperty);
            set => SetValue(OnTextChangedCommandProperty, value);
        }

        private static readonly DependencyPropertyKey IsInErrorPropertyKey = DependencyProperty.RegisterReadOnly("IsInError", typeof(bool), typeof(ValidatingTextBox), new PropertyMetadata(false));
        public static readonly DependencyProperty IsInErrorProperty = IsInErrorPropertyKey.DependencyProperty;

        public bool IsInError
        {
            get => (bool)GetValue(IsInErrorProperty);
            private set => SetValue(IsInErrorPropertyKey, value);
        }
        private static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is not ValidatingTextBox textBox) return;
            if (textBox.OnTextChangedCommand != null)
            {
                textBox.PART_TextBox.Text = textBox.TextSource;
                // Marking bring-into-view requests as handled keeps focusing the box from
                // scrolling the ancestor scroll viewers.
                textBox.PART_TextBox.RequestBringIntoView -= PART_TextBox_RequestBringIntoView;
                textBox.PART_TextBox.RequestBringIntoView += PART_TextBox_RequestBringIntoView;
                Keyboard.Focus(textBox.PART_TextBox);
                textBox.PART_TextBox.SelectAll();
            }
        }

        private static void PART_TextBox_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        public ValidatingTextBox()
        {
            InitializeComponent();

            PART_TextBox.TextChanged += OnTextBoxTextChanged;
            PART_TextBox.LostFocus += OnTextBoxLostFocus;
        }

        private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Example: with a command whose CanExecute rejects empty text, clearing the box sets
            // IsInError to true. With no command set, every edit counts as an error.
            IsInError = OnTextChangedCommand == null || !OnTextChangedCommand.CanExecute(PART_TextBox.Text);
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            if (OnTextChangedCommand != null && OnTextChangedCommand.CanExecute(PART_TextBox.Text))
            {
                OnTextChangedCommand.Execute(PART_TextBox.Text);
                return;
            }
            // Rejected text is reverted here. The reassignment raises TextChanged, which
            // recomputes IsInError against TextSource.
            PART_TextBox.Text = TextSource;
        }
    }
}
