/*
 * Keeps at most one dialog window open per provider, and one provider per registered type in a
 * process-wide map. Show creates the window through the factory and shows it without blocking. If
 * a window is already open, Show brings it to the front instead. The window's Closed event clears
 * the stored window, so the next Show builds a fresh one. AdoptWindow moves an open window from
 * another provider, rehooks that event and lets the caller update the window's data context.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace JaldeMex.Omega.Common.Controls
{
    public class SingleInstanceDialogProvider
    {
        /// <summary>
        /// Shared by all instances; once a type is registered, it keeps its first provider.
        /// </summary>
        private static readonly Dictionary<Type, SingleInstanceDialogProvider> _globalProviders = new Dictionary<Type, SingleInstanceDialogProvider>();

        private ModalDialogWindow _window;
        protected Func<ModalDialogWindow> _instantiateWindow;
        private void Window_Closed(object sender, EventArgs e)
        {
            DetachWindow();
        }
        private void Activate(ModalDialogWindow window)
        {
            window.Activate();
            // Switching Topmost on and then off raises the window above the others without leaving
            // it pinned on top.
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        }

        public ModalDialogWindow Window => _window;

        public static bool TryGetProvider(Type type, out SingleInstanceDialogProvider provider)
        {
            return _globalProviders.TryGetValue(type, out provider);
        }

        /// <summary>
        /// For a type that is already known, this returns the existing provider and ignores the new
        /// factory.
        /// </summary>
        public static SingleInstanceDialogProvider RegisterProvider(Type type, Func<ModalDialogWindow> instantiateWindow)
        {
            if (TryGetProvider(type, out var provider))
            {
                return provider;
            }
            provider = new SingleInstanceDialogProvider(instantiateWindow);
            _globalProviders.Add(type, provider);
            return provider;
        }

        /// <summary>
        /// Lets subclasses such as HelpProvider assign the factory themselves.
        /// </summary>
        protected SingleInstanceDialogProvider()
        {
        }

        public SingleInstanceDialogProvider(Func<ModalDialogWindow> instantiateWindow)
            : this()
        {
            _instantiateWindow = instantiateWindow;
        }

        /// <summary>
        /// Returns true when a new window was created, and false when an existing one was only
        /// activated.
        /// </summary>
        public bool Show()
        {
            if (_window == null)
            {
                _window = _instantiateWindow();
                _window.Closed += Window_Closed;
                // Passing false shows the window without blocking, so Show returns at once.
                _window.ShowDialog(false);
                return true;
            }
            Activate(_window);
            return false;
        }

        private void DetachWindow()
        {
            _window.Closed -= Window_Closed;
            _window = null;
        }

        /// <summary>
        /// With a null provider, or one without an open window, this provider ends up with no
        /// window. Otherwise the other provider stops tracking the window before it is rehooked
        /// here, so closing it clears only this provider.
        /// </summary>
        public void AdoptWindow(SingleInstanceDialogProvider provider, Action<object> updateContext)
        {
            if (_window != null)
            {
                DetachWindow();
            }
            _window = provider?.Window;
            if (_window == null)
            {
                return;
            }
            provider.DetachWindow();
            updateContext(_window.DataContext);
            _window.Closed += Window_Closed;
        }
    }
}
