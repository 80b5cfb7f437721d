using System;
using System.Collections.Generic;
using BOSCommon.References;

namespace TelvaZo.Data
{
    /// <summary>
    /// A node of a visualisation theme as the web client receives it (ThemeHelper.GetTheme): its path, type,
    /// text and image, the panel itself for the theme's main node, and the subnodes the user may see.
    /// </summary>
    [Serializable]
    public class ThemeNodeHostWeb
    {
        public string Path { get; set; }
        public string NodeObjectType { get; set; }
        public string Text { get; set; }
        public ImageReference Image { get; set; }
        /// <summary>The panel (for the main node) or the start-program node the client shows.</summary>
        public object ThemeObject { get; set; }
        public bool Hidden { get; set; }
        public bool Admin { get; set; }
        public List<ThemeNodeHostWeb> Nodes { get; set; } = new List<ThemeNodeHostWeb>();
    }
}
