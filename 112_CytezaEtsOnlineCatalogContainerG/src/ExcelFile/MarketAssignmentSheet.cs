/*
 * Describes the market assignment sheet: a Market key column, and a Product column that lists the
 * products assigned to that market.
 */
#region Using Directives

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Definition of the properties of the MarketAssignments sheet
    /// </summary>
    public class MarketAssignmentSheet : Sheet
    {
        /// <summary>
        ///   Market column containing the market codes
        /// </summary>
        public Column Market = new Column {Name = "Market", Cell = new Cell(1)};

        /// <summary>
        ///   Product column containing the product identifiers
        /// </summary>
        public Column Product = new Column {Name = "Product", Cell = new Cell(2)};

        /// <summary>
        ///   Construtcs a new definition of the market assignments sheet
        /// </summary>
        public MarketAssignmentSheet()
        {
            Name = "Market assignments";
            // MarketProvider uses Market as the key column, which leaves Product as the only other
            // column; its cell becomes OneValueColumnRowData.Value.
            Columns = new[] {Market, Product};
        }
    }
}
