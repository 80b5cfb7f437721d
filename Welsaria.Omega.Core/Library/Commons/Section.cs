using System.Collections.Generic;

namespace Welsaria.Omega.Core.Library.Commons
{
    /// <summary>
    /// A page of parameters of a product or channel; pages nest.
    /// </summary>
    public class Section : LibraryItem
    {
        public List<string> Parameters { get; } = new List<string>();
        public List<Section> Sections { get; } = new List<Section>();
    }
}
