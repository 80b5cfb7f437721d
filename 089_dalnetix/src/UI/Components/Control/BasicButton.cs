/*
 * Provides a grid-based button whose border, icon host and pressed-state overlay are created as
 * named components during initialization. Mouse handlers are attached on Loaded and detached on
 * Unloaded, and Loaded also fills the icon host from the Icon path and hides the overlay. While
 * the overlay is enabled, it shows on press, or on enter with the left button held, and hides on
 * leave or release. The assigned Action runs on release, but only while the button itself is
 * enabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using dalnetix.UI.Extension;

namespace dalnetix.UI.Components.Control
{
    public class BasicButton : Grid
    {
        /// <summary>
        /// Identifier derived from the hash code of the full type name.
        /// </summary>
        public static readonly int ID = typeof(BasicButton).FullName.GetHashCode();
        public static readonly DependencyProperty BorderProperty = DependencyProperty.Register("Border", typeof(Border), typeof(BasicButton));
        public static readonly DependencyProperty OverlayProperty = DependencyProperty.Register("Overlay", typeof(Border), typeof(BasicButton));

        #region Attributes

        private Viewbox iconContainer;
        private Action action;
        private string icon;

        #endregion
        #region Construction

        public BasicButton()
        {
            // WPF can raise Loaded and Unloaded more than once, so handlers are attached in one
            // and detached in the other to keep them from stacking up.
            Loaded += OnLoad;
            Unloaded += OnUnload;
        }
        #endregion
        #region Public Properties

        public Border Border
        {
            get { return (Border) GetValue(BorderProperty); }
            set { SetValue(BorderProperty, value); }
        }

        public Border Overlay
        {
            get { return (Border) GetValue(OverlayProperty); }
            set { SetValue(OverlayProperty, value); }
        }

        public Action Action
        {
            get { return action; }
            set { action = value; }
        }

        public string Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        #endregion
        #region Non Public Procedures

        protected override void OnInitialized(EventArgs args)
        {
            base.OnInitialized(args);

            Border = this.CreateComponent<Border>("border");
            // The border's child must be a Viewbox, since OnLoad assigns the loaded icon into this
            // field.
            iconContainer = Border.Child as Viewbox;
            Overlay = this.CreateComponent<Border>("overlay");
        }

        protected virtual void OnLoad(object sender, RoutedEventArgs args)
        {
            MouseDown += OnPress;
            MouseEnter += OnEnter;
            MouseLeave += OnLeave;
            MouseUp += OnRelease;

            // Icon is read only here, so changing it after loading takes effect on the next
            // Loaded.
            iconContainer.Child = GraphicsLoader.Load(icon);
            Overlay.Visibility = Visibility.Hidden;
        }

        protected virtual void OnUnload(object sender, RoutedEventArgs args)
        {
            MouseDown -= OnPress;
            MouseEnter -= OnEnter;
            MouseLeave -= OnLeave;
            MouseUp -= OnRelease;
        }

        #endregion
        #region Event Handlers

        private void OnEnter(object sender, MouseEventArgs args)
        {
            // Shows the pressed look again when the pointer comes back onto the button with the
            // left button still held.
            if(args.LeftButton == MouseButtonState.Pressed && Overlay.IsEnabled)
                Overlay.Visibility = Visibility.Visible;
        }

        private void OnPress(object sender, MouseButtonEventArgs args)
        {
            if(Overlay.IsEnabled)
                Overlay.Visibility = Visibility.Visible;
        }

        private void OnLeave(object sender, MouseEventArgs args)
        {
            if(Overlay.IsEnabled)
                Overlay.Visibility = Visibility.Hidden;
        }

        private void OnRelease(object sender, MouseButtonEventArgs args)
        {
            if(Overlay.IsEnabled)
                Overlay.Visibility = Visibility.Hidden;

            // MouseUp fires for any mouse button released over the button, even when the press
            // began elsewhere.
            if(IsEnabled && action != null)
                action();
        }

        #endregion
    }
}
