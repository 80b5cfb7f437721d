/*
 * Gives a CButton press and release behavior that reports to optional callbacks. run() stores the
 * callbacks, and the overridden RegisterMouseEventHandlers attaches the four mouse handlers.
 * isDown and setBtnState come from the base and track and show the pressed look. A press on an
 * active button sets isDown, and a release reports only while isDown is still set, so moving off
 * the button cancels the pending release.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

namespace dalnetix.UI
{
    public sealed class CCustomButton : CButton
    {
        private Action<MouseEventArgs> onEnter = null;
        private Action<MouseEventArgs> onLeave = null;
        private Action<MouseButtonEventArgs> onPress = null;
        private Action<MouseButtonEventArgs> onRelease = null;

        /// <summary>
        /// Variant without enter and leave callbacks; the pressed look still follows the pointer.
        /// </summary>
        public static CCustomButton create(CButtonData data, Canvas parent, Action<MouseButtonEventArgs> onPress, Action<MouseButtonEventArgs> onRelease)
        {
            return create(data, parent, null, null, onPress, onRelease);
        }

        public static CCustomButton create(CButtonData data, Canvas parent, Action<MouseEventArgs> onEnter, Action<MouseEventArgs> onLeave, Action<MouseButtonEventArgs> onPress, Action<MouseButtonEventArgs> onRelease)
        {
            // Returns null for null data; otherwise the button is built and run in parent.
            if (data != null)
            {
                CCustomButton item = new CCustomButton(data);
                item.run(parent, onEnter, onLeave, onPress, onRelease);
                return item;
            }
            return null;
        }

        public CCustomButton(CButtonData data)
            : base(data)
        {
        }

        /// <summary>
        /// Callbacks are stored before run(parent) so they are present before any mouse handler can
        /// fire.
        /// </summary>
        public void run(Canvas parent, Action<MouseEventArgs> onEnter, Action<MouseEventArgs> onLeave, Action<MouseButtonEventArgs> onPress, Action<MouseButtonEventArgs> onRelease)
        {
            this.onEnter = onEnter;
            this.onLeave = onLeave;
            this.onPress = onPress;
            this.onRelease = onRelease;
            run(parent);
        }

        public override void clear()
        {
            try
            {
                // Removing a handler that was never added has no effect, so this also works before
                // run.
                this.MouseLeave -= new MouseEventHandler(OnMouseLeave);
                this.MouseEnter -= new MouseEventHandler(OnMouseEnter);
                this.MouseLeftButtonDown -= new MouseButtonEventHandler(OnMouseLeftButtonDown);
                this.MouseLeftButtonUp -= new MouseButtonEventHandler(OnMouseLeftButtonUp);
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
            finally
            {
                // Runs even if detaching throws, so the base cleanup always happens.
                base.clear();
            }
        }

        protected override void RegisterMouseEventHandlers()
        {
            this.MouseEnter += new MouseEventHandler(OnMouseEnter);
            this.MouseLeave += new MouseEventHandler(OnMouseLeave);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(OnMouseLeftButtonUp);
        }

        #region mouse events
        private void OnMouseEnter(object sender, MouseEventArgs args)
        {
            try
            {
                // Entering with the left button held on an active button counts as a new press, so
                // a user who slid off can slide back on and still release to trigger onRelease.
                args.Handled = true;
                if (isActive && args.LeftButton == MouseButtonState.Pressed)
                {
                    isDown = true;
                    setBtnState();
                    if (onEnter != null)
                    {
                        onEnter(args);
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        private void OnMouseLeave(object sender, MouseEventArgs args)
        {
            try
            {
                // Leaving while pressed restores the normal look and reports onLeave; this event
                // is not marked handled.
                if (isDown)
                {
                    isDown = false;
                    setBtnState();
                    if (onLeave != null)
                    {
                        onLeave(args);
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            try
            {
                args.Handled = true;
                // Only a release that follows a press or a held-button re-entry reports onRelease.
                if (isDown)
                {
                    isDown = false;
                    setBtnState();
                    if (onRelease != null)
                    {
                        onRelease(args);
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            try
            {
                // Marking handled stops the press from bubbling to parent elements; an inactive
                // button swallows it without changing state.
                args.Handled = true;
                if (isActive)
                {
                    isDown = true;
                    setBtnState();
                    if (onPress != null)
                    {
                        onPress(args);
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }
        #endregion mouse events
    }
}
