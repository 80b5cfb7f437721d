using Selsatia.Common.Core.Extension;
using Selsatia.Common.L10N;
using dalnetix.UI.Extension;
using System;
using System.Windows.Controls;

namespace dalnetix.UI.Components
{
    using Panel = System.Windows.Controls.Panel;
    /// <summary>
    /// Panel control for config area.
    /// </summary>
    public sealed class ConfigPanel : Canvas, ILocalizable
    {
        /// <summary>
        /// Initializes an instance of control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        public ConfigPanel(Panel parent, Action action) : this(parent, action, null, 0d)
        {
        }

        /// <summary>
        /// Initializes an instance of control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="caption"></param>
        public ConfigPanel(Panel parent, Action action, string caption) : this(parent, action, caption, 0d)
        {
        }

        /// <summary>
        /// Initializes an instance of control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="caption"></param>
        /// <param name="offset"></param>
        public ConfigPanel(Panel parent, Action action, string caption, double offset)
        {
            this.parent = parent;
            this.action = action;
            this.caption = caption;
            this.offset = offset;

            Run();
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static ConfigPanel Create(Panel parent, Action action)
        {
            return Create(parent, action, null, 0d);
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static ConfigPanel Create(Panel parent, Action action, string caption)
        {
            return Create(parent, action, caption, 0d);
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static ConfigPanel Create(Panel parent, Action action, double offset)
        {
            return Create(parent, action, null, offset);
        }

        /// <summary>
        /// Creates control.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="action"></param>
        /// <param name="caption"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static ConfigPanel Create(Panel parent, Action action, string caption, double offset)
        {
            return new ConfigPanel(parent, action, caption, offset);
        }

        /// <summary>
        /// Disposes control.
        /// </summary>
        /// <param name="panel"></param>
        public static void Dispose(ref ConfigPanel panel)
        {
            if (panel != null)
            {
                panel.Clear();

                panel = null;
            }
        }

        /// <summary>
        /// Run.
        /// </summary>
        public void Run()
        {
            try
            {
                if (parent != null)
                {
                    IPopupVisualParent popup = parent as IPopupVisualParent;
                    if (popup != null)
                    {
                        offset += popup.TopOffset;
                    }
                }

                // Create control.
                area = ComponentFactory.Create<ConfigArea>(ConfigArea.ID, this);

                // Calculate top offset.
                if (parent != null)
                {
                    area.Top(parent.Top() + offset);
                    area.Height = parent.Height - offset;
                }

                // Get datum action binding.
                area.Action = action;

                // Adjust display language.
                Localize();

                // Add control.
                if (parent != null)
                {
                    parent.Children.Add(this);
                }
            }
            catch (Exception e)
            {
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
                if (area != null)
                {
                    Children.Remove(area);
                    area = null;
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

        #region Localization

        /// <summary>
        /// Localize.
        /// </summary>
        public void Localize()
        {
            if (area != null)
            {
                area.Caption = caption.IsL10NKey() ? CTranslate.translate(caption) : caption;
            }
        }

        #endregion

        /// <summary>
        /// Parent.
        /// </summary>
        private Panel parent;

        /// <summary>
        /// Config area.
        /// </summary>
        private ConfigArea area;

        /// <summary>
        /// Action.
        /// </summary>
        private Action action;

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
