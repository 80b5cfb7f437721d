/*
 * Grid that shows a graphic loaded from the Icon path in the Decorator named "symbol" and a
 * caption in the TextBlock named "caption", dropping the caption rows when no caption is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Components
{
    /// <summary>
    /// Wait symbol.
    /// </summary>
    public sealed class WaitSymbol : Grid
    {
        public WaitSymbol()
        {
        }

        /// <summary>
        /// Icon path.
        /// </summary>
        public string Icon
        {
            // Icon is a dependency property so XAML can set it; it is read only once, in
            // OnInitialized, so later changes do not reload the graphic.
            get { return (string)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            // Only valid after OnInitialized has created the caption TextBlock.
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        protected override void OnInitialized(EventArgs args)
        {
            base.OnInitialized(args);

            iconContainer = this.CreateComponent<Decorator>("symbol");
            caption = this.CreateComponent<TextBlock>("caption");

            iconContainer.Child = GraphicsLoader.Load(Icon);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var result = base.ArrangeOverride(arrangeSize);

            // The Count > 3 check makes this run once: four rows become two, so later arrange
            // passes skip it.
            if (string.IsNullOrEmpty(caption.Text) && RowDefinitions.Count > 3)
            {
                RowDefinitions.RemoveRange(2, 2);
            }

            return result;
        }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public static readonly int ID = typeof(WaitSymbol).FullName.GetHashCode();

        /// <summary>
        /// Icon path.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(string), typeof(WaitSymbol));

        /// <summary>
        /// Content.
        /// </summary>
        private Decorator iconContainer;
        private TextBlock caption;
    }
}
