/*
 * A text box that looks like plain text until it is clicked. A mouse press makes it editable and
 * shows its border and background; losing focus or pressing Return makes it read-only again and
 * hides them by setting their brush opacity to zero.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JaldeMex.Omega.UI.Panels.EditableTextBox
{
    public class EditableTextBox : TextBox
    {
        public EditableTextBox()
        {
            // The control gets its own unfrozen brush because the style methods change
            // BorderBrush.Opacity in place.
            BorderBrush = new SolidColorBrush(Colors.Black);
            SetReadonlyStyle();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            IsReadOnly = false;
            SetEditingStyle();
            base.OnMouseDown(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            IsReadOnly = true;
            SetReadonlyStyle();
            base.OnLostFocus(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                IsReadOnly = true;
                SetReadonlyStyle();
                base.OnKeyUp(e);
            }
        }

        public void SetReadonlyStyle()
        {
            BorderBrush.Opacity = 0;

            // Changing a sealed (frozen) brush throws, so a sealed background keeps its look and
            // only the border shows the mode.
            if (Background != null && !Background.IsSealed)
            {
                Background.Opacity = 0;
            }
        }

        public void SetEditingStyle()
        {
            BorderBrush.Opacity = 1;

            if (Background != null && !Background.IsSealed)
            {
                Background.Opacity = 1;
            }
        }
    }
}
