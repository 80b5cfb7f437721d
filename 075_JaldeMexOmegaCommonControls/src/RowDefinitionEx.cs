/*
 * Grid row that can be hidden by binding IsVisible. Hiding stores the current height and collapses
 * the row to zero pixels; showing restores the stored height.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls
{
    public class RowDefinitionEx : RowDefinition
    {
        GridLength _height;
        /// <summary>
        /// Defaults to true; the callback runs only when the value actually changes, so hide and
        /// show calls alternate.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(RowDefinitionEx),
                new PropertyMetadata(true, Changed));

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public static void Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as RowDefinitionEx).Toggle((bool)e.NewValue);
        }

        public void Toggle(bool isVisible)
        {
            if (isVisible)
            {
                Height = _height;
            }
            else
            {
                // Saved before collapsing, so a star or auto height comes back unchanged when the
                // row is shown again.
                _height = Height;
                Height = new GridLength(0, GridUnitType.Pixel);
            }
        }
    }
}
