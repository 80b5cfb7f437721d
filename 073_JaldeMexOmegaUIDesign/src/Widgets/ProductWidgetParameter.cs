using JaldeMex.Omega.Common.Controls;

namespace JaldeMex.Omega.UI.Design.Widgets
{
    /// <summary>
    /// Used to represent a parameter on a product widget
    /// </summary>
    public class ProductWidgetParameter
    {
        /// <summary>
        /// Gets or sets the identifier of the product.
        /// </summary>
        /// <value>
        /// The identifier of the product.
        /// </value>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        /// <value>
        /// The name of the product.
        /// </value>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the widget group identifier.
        /// </summary>
        /// <value>
        /// The widget group identifier.
        /// </value>
        public string WidgetGroupId { get; set; }
        /// <summary>
        /// Gets or sets the parameter input.
        /// </summary>
        /// <value>
        /// The parameter input.
        /// </value>
        public ComboInput InputParam { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
    }
}
