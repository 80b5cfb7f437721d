using System.Collections.Generic;

namespace Welsaria.Omega.Core.Library.Commons
{
    /// <summary>
    /// A page of parameters of a product or channel; pages nest.
    /// </summary>
    public class Section : LibraryItem
    {
        /// <summary>
        /// The parameters of the page, by their identifiers.
        /// </summary>
        public List<LibraryItem> Parameters { get; } = new List<LibraryItem>();
        public List<Section> Sections { get; } = new List<Section>();
    }
}
