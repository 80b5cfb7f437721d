namespace JaldeMex.Omega.Common.Controls
{
    /// <summary>
    /// Represents a view model that provides the bindings of an expander list
    /// </summary>
    public class ExpanderListViewModel
    {
        /// <summary>
        /// Gets or sets the selected Expander
        /// </summary>
        public object SelectedExpander { get; set; }
    }
}
