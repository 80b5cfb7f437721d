using System;

namespace Cyteza.Ets.Common.Types
{
    /// <summary>
    /// Provides settings for context menu item which is used by the ETS to show plug-ins own context menu for UI.
    /// </summary>
    public class ContextMenuItemInfo
    {
        #region Private Fields
        private readonly string _label;
        private readonly string _uniqueIdentifier;
        private readonly string _toolTipText;
        private readonly Uri _menuIconUri;
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="label">The label to display to user.</param>
        /// <param name="uniqueIdentifier">Unique identifier of the context menu item. The identifier is given in click event.</param>
        /// <param name="toolTipText">The tooltip text to display to user.</param>
        /// <param name="menuIconUri">The uri to resource defining the icon displayed to user.</param>
        public ContextMenuItemInfo(string label, string uniqueIdentifier, string toolTipText = null, Uri menuIconUri = null)
        {
            _label = label;
            _uniqueIdentifier = uniqueIdentifier;
            _toolTipText = toolTipText;
            _menuIconUri = menuIconUri;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Gets a label to show to user.
        /// </summary>
        public string Label
        {
            get { return _label; }
        }

        /// <summary>
        /// Gets a unique identifier of the context menu item.
        /// </summary>
        public string UniqueIdentifier
        {
            get { return _uniqueIdentifier; }
        }

        /// <summary>
        /// Gets a tooltip text to show to user.
        /// </summary>
        public string ToolTipText
        {
            get { return _toolTipText; }
        }

        /// <summary>
        /// Gets a resource locator to an icon to show to user.
        /// </summary>
        public Uri MenuIconUri
        {
            get { return _menuIconUri; }
        }
        #endregion
    }
}
