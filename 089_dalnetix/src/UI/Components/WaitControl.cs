/*
 * Grid that shows a SpinningWheel built from stored XAML in the Decorator named "symbol" and a
 * caption in the TextBlock named "caption", dropping the caption rows when no caption is set.
 */
using dalnetix.UI.Components.Control;
using dalnetix.UI.Extension;
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalnetix.UI.Components
{
    /// <summary>
    /// Wait control.
    /// </summary>
    public sealed class WaitControl : Grid
    {
        public WaitControl()
        {
        }

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            // Caption reads and writes the TextBlock directly, so it can only be used after
            // OnInitialized.
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        protected override void OnInitialized(EventArgs args)
        {
            base.OnInitialized(args);

            spinnerContainer = this.CreateComponent<Decorator>("symbol");
            // Returns null unless XAML for SpinningWheel.ID was stored in ComponentFactory first.
            spinner = ComponentFactory.Create<SpinningWheel>(SpinningWheel.ID);
            spinnerContainer.Child = spinner;

            caption = this.CreateComponent<TextBlock>("caption");
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var result = base.ArrangeOverride(arrangeSize);

            // The Count > 3 check makes the removal happen once: four rows become two, and later
            // arrange passes skip it.
            if (string.IsNullOrEmpty(caption.Text) && RowDefinitions.Count > 3)
            {
                RowDefinitions.RemoveRange(2, 2);
            }

            return result;
        }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public static readonly int ID = typeof(WaitControl).FullName.GetHashCode();

        /// <summary>
        /// Content.
        /// </summary>
        private Decorator spinnerContainer;
        private SpinningWheel spinner;
        private TextBlock caption;
    }
}
