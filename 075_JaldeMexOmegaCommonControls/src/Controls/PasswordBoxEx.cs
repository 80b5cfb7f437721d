/*
 * A password box whose password can be bound (PasswordBox keeps its Password out of bindings):
 * the Password dependency property follows what is typed, and a value set on it is shown.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Controls
{
    public class PasswordBoxEx : ContentControl
    {
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(nameof(Password), typeof(string), typeof(PasswordBoxEx),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        private readonly PasswordBox box = new PasswordBox();

        public PasswordBoxEx()
        {
            box.PasswordChanged += (sender, e) => Password = box.Password;
            Content = box;
        }

        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (PasswordBoxEx)d;
            var text = (string)e.NewValue ?? string.Empty;
            if (control.box.Password != text)
                control.box.Password = text;
        }
    }
}
