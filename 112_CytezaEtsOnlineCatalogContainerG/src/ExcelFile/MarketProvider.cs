/*
 * Reads the market assignment sheet at construction and turns it into lists of markets per
 * product. On the sheet, each market key starts a block of product rows. GetFor returns one
 * product's markets. GetForMissingProducts returns the assignments for products that are not in a
 * given identifier list, which the descriptor uses to append products found only on this sheet.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using OfficeOpenXml;

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    /// Provider for markets information of a product identified by its identifier
    /// </summary>
    public class MarketProvider : IInfoProvider<List<string>>
    {
        /// <summary>
        /// The lists follow sheet order, and nothing removes duplicates: a product listed twice
        /// under the same market gets that market twice.
        /// </summary>
        private readonly Dictionary<string, List<string>> _marketAssignments = new Dictionary<string, List<string>>();

        /// <summary>
        ///   Initializes a new instance of the <see cref="MarketProvider" /> class.
        /// </summary>
        /// <param name="excel"> The excel object that contains the sheet that is worked with. </param>
        /// <param name="reporter">Result reporter used to collect errors when validation is executed. </param>
        public MarketProvider(ExcelPackage excel, IValidationResultReporter reporter)
        {
            Load(excel, reporter);
        }

        /// <summary>
        /// Loads market assignments from the excel package.
        /// </summary>
        /// <param name="excel">The excel package with market assignments</param>
        /// <param name="reporter">Result reporter used to collect errors when validation is executed.</param>
        private void Load(ExcelPackage excel, IValidationResultReporter reporter)
        {
            MarketAssignmentSheet sheet = Excel.Sheets.MarketAssignments;
            ExcelWorksheet worksheet = excel.Workbook.Worksheets[sheet.Name];

            Action<string, string> productToMarket = (prod, market) =>
            {
                List<string> markets;
                if (!_marketAssignments.TryGetValue(prod, out markets))
                {
                    markets = new List<string>();
                    _marketAssignments.Add(prod, markets);
                }
                markets.Add(market);
            };

            // Shared by both callbacks; the reader sets it through newRow before any product row
            // of that block arrives.
            string currentMarket = null;
            // Example: the rows "DE|P1", "|P2", "FR|P1" give P1 → [DE, FR] and P2 → [DE].
            var parser = new KeyedRowReader<OneValueColumnRowData>(reporter, worksheet, sheet.Market, sheet,
                key =>
                {
                    currentMarket = key;
                }, data=>productToMarket(data.Value, currentMarket));
            parser.Parse();
        }

        /// <summary>
        /// Gets the list of markets for a product
        /// </summary>
        /// <param name="product">The identifier of the product</param>
        /// <returns>List of markets (<c>null</c> if the product can not be found)</returns>
        public List<string> GetFor(string product)
        {
            // A null product is answered directly, because Dictionary lookups throw on a null key.
            if (product == null)
                return null;

            List<string> value;
            if (!_marketAssignments.TryGetValue(product, out value))
                return null;

            return value;
        }

        /// <summary>
        /// Gets the market assignments for all products that are not contained in the "present list"
        /// </summary>
        /// <param name="presentProducts">List of product identifiers that are already imported</param>
        /// <returns>Missing product identifiers with their market assignments</returns>
        public Dictionary<string, List<string>> GetForMissingProducts(IEnumerable<string> presentProducts)
        {
            // Contains is evaluated once per assigned product, so presentProducts may be
            // enumerated many times.
            var missingProducts = _marketAssignments.Where(pair => !presentProducts.Contains(pair.Key));
            // The returned dictionary is new, but its values are the same List instances this
            // provider holds.
            return missingProducts.ToDictionary(pair => pair.Key, pair => pair.Value);
        }
    }
}
