/*
 * Canvas that wraps a WaitControl to place over a parent panel. The private constructor stores the
 * parent, caption and offset and then runs Run. Run builds the WaitControl from stored XAML inside
 * this canvas, positions it, localizes its caption, adds the canvas to the parent and hides it.
 * Callers toggle it with Show and Hide, update the text through Caption, and take it down with
 * Clear or Dispose, which also nulls the caller's reference.
 */
using Selsatia.Common.Core.Extension;
using Selsatia.Common.L10N;
using dalnetix.UI.Extension;
using System;
using System.Windows.Controls;

namespace dalnetix.UI.Components
{
    using Panel = System.Windows.Controls.Panel;
    /// <summary>
    /// Panel control for wait.
    /// </summary>
    public sealed class WaitControlPanel : Canvas, ILocalizable
    {
        /// <summary>
        /// Construction builds the whole panel, so each Create overload returns a panel on which
        /// Run has already executed.
        /// </summary>
        private WaitControlPanel(Panel parent, string caption, double offset)
        {
            this.parent = parent;
            this.caption = caption;
            this.offset = offset;

            Run();
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static WaitControlPanel Create(Panel parent)
        {
            return Create(parent, null, 0d);
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static WaitControlPanel Create(Panel parent, string caption)
        {
            return Create(parent, caption, 0d);
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static WaitControlPanel Create(Panel parent, double offset)
        {
            return Create(parent, null, offset);
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="caption"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static WaitControlPanel Create(Panel parent, string caption, double offset)
        {
            return new WaitControlPanel(parent, caption, offset);
        }

        /// <summary>
        /// Disposes control.
        /// </summary>
        /// <param name="panel"></param>
        public static void Dispose(ref WaitControlPanel panel)
        {
            if (panel != null)
            {
                panel.Clear();

                // Nulling through ref clears the caller's variable, so a second Dispose call does
                // nothing.
                panel = null;
            }
        }

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            get { return caption; }
            // Localize skips null or empty captions, so setting one leaves the WaitControl's
            // current text in place.
            set { caption = value; Localize(); }
        }

        /// <summary>
        /// Run.
        /// </summary>
        public void Run()
        {
            try
            {
                // For example, a parent top of 40 and an offset of 10 place the WaitControl at 50;
                // a NaN parent top gives 10.
                double top = 0d;
                if (parent != null)
                {
                    // Double.Equals treats NaN as equal to NaN, unlike ==, so a NaN top on the
                    // parent falls back to 0.
                    double parentTop = parent.Top();
                    if (!parentTop.Equals(Double.NaN))
                    {
                        top = parentTop;
                    }
                }

                // Create control.
                control = ComponentFactory.Create<WaitControl>(WaitControl.ID, this);

                // Calculate top offset.
                control.Top(top + offset);

                // Adjust display language.
                Localize();

                // Add control.
                if (parent != null)
                {
                    // The canvas is added only after the control is built and positioned; with a
                    // null parent it stays detached.
                    parent.Children.Add(this);
                }
                // Hidden rather than Collapsed, so the panel keeps its layout space while staying
                // invisible until Show is called.
                Hide();
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed, so the panel can end up partly built, with
                // control still null.
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Clear.
        /// </summary>
        public void Clear()
        {
            try
            {
                // Remove control.
                if (control != null)
                {
                    // Removes the WaitControl that ComponentFactory inserted into this canvas's
                    // Children during Run.
                    Children.Remove(control);
                    control = null;
                }
                if (parent != null)
                {
                    parent.Children.Remove(this);
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Show.
        /// </summary>
        public void Show()
        {
            Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Hide.
        /// </summary>
        public void Hide()
        {
            Visibility = System.Windows.Visibility.Hidden;
        }

        #region Localization

        /// <summary>
        /// Localize.
        /// </summary>
        public void Localize()
        {
            if (!string.IsNullOrEmpty(caption) && control != null)
            {
                // Keys recognized by IsL10NKey go through CTranslate.translate; other strings are
                // shown as given.
                control.Caption = caption.IsL10NKey() ? CTranslate.translate(caption) : caption;
            }
        }

        #endregion

        /// <summary>
        /// Parent.
        /// </summary>
        private Panel parent;

        private WaitControl control;

        /// <summary>
        /// Caption.
        /// </summary>
        private string caption;

        /// <summary>
        /// Top offset.
        /// </summary>
        private double offset;
    }
}
