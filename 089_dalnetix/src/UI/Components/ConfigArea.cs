/*
 * Grid that puts a BasicButton built from stored XAML into the Decorator named "button" and shows
 * a caption in the TextBlock named "caption". Icon and Action pass through to that button, and
 * Icon is cached until the button exists. Once the grid has loaded, an empty caption removes the
 * two caption rows.
 */
using dalnetix.UI.Components.Control;
using dalnetix.UI.Extension;
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalnetix.UI.Components
{
    /// <summary>
    /// Config area.
    /// </summary>
    public sealed class ConfigArea : Grid
    {
        public ConfigArea()
        {
            this.Loaded += OnLoad;
            this.Unloaded += OnUnload;
        }

        /// <summary>
        /// Action.
        /// </summary>
        public Action Action
        {
            get
            {
                // Before OnInitialized there is no button, so Action reads as null and any value
                // set at that point is dropped.
                if (button == null)
                {
                    return null;
                }

                return button.Action;
            }

            set
            {
                if (button != null)
                {
                    button.Action = value;
                }
            }
        }

        /// <summary>
        /// Icon.
        /// </summary>
        public string Icon
        {
            get
            {
                // Before the button exists, the cached icon is returned; the setter always caches,
                // so OnInitialized can apply the value later.
                if (button == null)
                {
                    return icon;
                }

                return button.Icon;
            }

            set
            {
                icon = value;
                if (button != null)
                {
                    button.Icon = value;
                }
            }
        }

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        protected override void OnInitialized(EventArgs args)
        {
            base.OnInitialized(args);

            buttonContainer = this.CreateComponent<Decorator>("button");
            // Create by ID returns null unless XAML for BasicButton.ID was stored in
            // ComponentFactory beforehand; the lines below need a button.
            button = ComponentFactory.Create<BasicButton>(BasicButton.ID);
            buttonContainer.Child = button;

            caption = this.CreateComponent<TextBlock>("caption");

            // An icon from the button's own XAML takes priority; the cached value only fills in a
            // null.
            if (button.Icon == null)
            {
                button.Icon = icon;
            }
        }

        private void OnLoad(object sender, RoutedEventArgs args)
        {
            if (!captionRowsRemoved && string.IsNullOrEmpty(caption.Text))
            {
                // Removes rows 2 and 3, so four rows become two; the flag stops a repeated Loaded
                // event from removing two more.
                RowDefinitions.RemoveRange(2, 2);
                captionRowsRemoved = true;
            }
        }
        private void OnUnload(object sender, RoutedEventArgs args)
        {
        }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public static readonly int ID = typeof(ConfigArea).FullName.GetHashCode();

        /// <summary>
        /// Content.
        /// </summary>
        private Decorator buttonContainer;
        private BasicButton button;
        private TextBlock caption;
        private string icon;
        private bool captionRowsRemoved;
    }
}
