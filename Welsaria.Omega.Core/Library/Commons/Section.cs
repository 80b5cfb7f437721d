using System.Collections.Generic;

namespace Welsaria.Omega.Core.Library.Commons
{
    /// <summary>
    /// A parameter named on a page, by its identifier.
    /// </summary>
    public class Parameter : LibraryItem
    {
    }

    /// <summary>
    /// A page of parameters of a product or channel; pages nest.
    /// </summary>
    public class Section : LibraryItem
    {
        /// <summary>
        /// The parameters of the page, by their identifiers.
        /// </summary>
        public List<Parameter> Parameters { get; } = new List<Parameter>();
        public List<Section> Sections { get; } = new List<Section>();
    }
}
