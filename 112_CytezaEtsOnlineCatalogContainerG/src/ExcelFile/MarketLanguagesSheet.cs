/*
 * Describes the market languages sheet: a Market key column followed by rows of language codes for
 * that market.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Definition of the properties of the MarketLanguages sheet
    /// </summary>
    public class MarketLanguagesSheet : Sheet
    {
        /// <summary>
        ///   Market column containing the market codes
        /// </summary>
        public Column Market = new Column { Name = "Market", Cell = new Cell(1) };

        /// <summary>
        ///   Language column containing the language codes
        /// </summary>
        public Column Language = new Column { Name = "Language", Cell = new Cell(2) };

        /// <summary>
        ///   Construtcs a new definition of the market languages sheet
        /// </summary>
        public MarketLanguagesSheet()
        {
            Name = "Market languages";
            // Market serves as the key column, so Language is the single value column that the
            // descriptor reads into each MarketLanguage.
            Columns = new[] { Market, Language };
        }
    }
}
