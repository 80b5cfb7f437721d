/*
 * Modal password prompt: the OK button closes it with a true result, and the caller then reads the
 * entered password.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;

namespace WpfSample.UI
{
    /// <summary>
    /// Interaction logic for PasswordDialog.xaml
    /// </summary>
    public partial class PasswordDialog : Window
    {
        public PasswordDialog()
        {
            InitializeComponent();
        }

        public SecureString Password
        {
            // Reads the PasswordBox contents as a SecureString and never exposes them as a plain
            // string.
            get { return this.PasswordBox.SecurePassword; }
        }

        void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Closes the dialog, making ShowDialog return true so the caller knows to read
            // Password.
            this.DialogResult = true;
        }
    }
}
