/*
 * Checks an uploaded workbook for the required sheets and header columns, and converts it into one
 * BulkUploadJson. Validate loads the package and runs the sheet rule and then the column rule.
 * Both rules record problems on the shared reporter, and Validate throws only after both have run.
 * ToJson reads the product file list first. It then builds the technical-info, extra-info and
 * market-assignment providers, which read their own sheets at once, and reads the market
 * languages. Next it walks the product sheet, handing each product to a ProductUpdater that draws
 * on those providers. Last, it appends products that appear only in market assignments. ToJson
 * itself never checks the reporter.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;
using OfficeOpenXml;

#endregion

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    /// <summary>
    ///   Descriptor class for the excel upload format that is used to upload multiple products in one go.
    /// </summary>
    /// <remarks>
    ///   This class serves two purposes, first it can validate a given Excel file for the correct format. Second,
    ///   it can convert the sheet to a single JSON and then new container files for each product on the sheet.
    /// </remarks>
    public class ExcelSheetDescriptor : IBulkDescriptor
    {
        #region Fields

        /// <summary>
        ///   <see cref="IValidationResultReporter" /> instance used to collect validation errors.
        /// </summary>
        private readonly IValidationResultReporter _reporter;

        #endregion

        #region  Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="ExcelSheetDescriptor" /> class.
        /// </summary>
        /// <param name="reporter"> Result reporter used to collect errors when validation is executed. </param>
        public ExcelSheetDescriptor(IValidationResultReporter reporter)
        {
            // The same reporter is passed to every provider and row reader this class creates, so
            // errors from all sheets collect in one place.
            _reporter = reporter;
        }

        #endregion

        #region IBulkDescriptor Members

        /// <summary>
        ///   Validates the given (already locked) file for the correct sheet format.
        /// </summary>
        /// <param name="source">The source.</param>
        public void Validate(Stream source)
        {
            // A stream that is not a workbook does not throw here; LoadExcelPackage reports it and
            // returns an empty package, so the sheet rule then reports missing sheets.
            using (ExcelPackage excel = LoadExcelPackage(source))
            {
                // ToList makes every rule run, and ForEach ignores the bool each one returns, so a
                // failed sheet check does not stop the column check.
                BuildValidators().ToList().ForEach(rule => rule(excel));
            }
            // The check comes after all rules have run, so one exception carries every collected
            // problem.
            ThrowOnError();
        }

        /// <summary>
        ///   Converts the given (already locked) Excel file to a JSON structure the generator can use to
        ///   create the ETS container files.
        /// </summary>
        /// <param name="source">The Excel file.</param>
        /// <returns>The uploadable JSON structure.</returns>
        public BulkUploadJson ToJson(Stream source)
        {
            using (ExcelPackage excel = LoadExcelPackage(source))
            {
                var json = new BulkUploadJson();

                // The product file list does not depend on any other sheet, so the order of this step
                // does not matter.
                GetCytezaProds(excel, json);

                // Each provider reads its sheet in its constructor, so all lookups are complete before
                // product rows refer to them by ID.
                var technicalInfos = new TechnicalInfoProvider(excel, _reporter);
                var extraInfos = new ExtraInfoProvider(excel, _reporter);
                var marketAssignments = new MarketProvider(excel, _reporter);

                GetMarketLanguages(excel, json);
                
                // This must run before AddMarketAssignments, because that step needs the identifiers
                // already placed in json.Products to tell which assigned products are missing.
                BuildProductMappings(excel, json, technicalInfos, extraInfos, marketAssignments);
                AddMarketAssignments(marketAssignments, json);

                return json;
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        ///   Throws a validation exception if the reporter collected any errors.
        /// </summary>
        private void ThrowOnError()
        {
            if (_reporter.HasErrors)
            {
                throw new ValidationException(_reporter);
            }
        }

        /// <summary>
        /// Turns products named only on the market assignment sheet into Products that carry just
        /// an Identifier and their MarketAssignments. Example: the product sheet has A, and the
        /// assignment sheet maps A and B to DE; only B is appended, with markets [DE].
        /// </summary>
        private void AddMarketAssignments(MarketProvider marketAssignments, BulkUploadJson json)
        {
            var missingProducts =
                marketAssignments.GetForMissingProducts(json.Products.Select(product => product.Identifier)).Select(
                    missingProduct => new Product {Identifier = missingProduct.Key, MarketAssignments = missingProduct.Value}).ToList();

            // Concat is deferred, so json.Products becomes a lazy sequence over the dictionary
            // values followed by the missing-product list.
            json.Products = json.Products.Concat(missingProducts);
        }

        /// <summary>
        ///  Build all product mappings from the excel object.
        /// </summary>
        private void BuildProductMappings(ExcelPackage excel, BulkUploadJson json, TechnicalInfoProvider technicalInfos, ExtraInfoProvider extraInfos, MarketProvider marketAssignments)
        {
            ProductSheet sheet = Excel.Sheets.Products;
            ExcelWorksheet worksheet = excel.Workbook.Worksheets[sheet.Name];

            // Products are keyed by identifier, so a product whose key appears again further down
            // the sheet reuses the same Product, and both blocks of rows update it.
            var products = new Dictionary<string, Product>();
            // Both callbacks below capture this variable. KeyedRowReader always calls newRow
            // before the first data row of a block, so updater is set before UpdateWith is called.
            ProductUpdater updater = null;

            Action<string> newRow = key =>
            {
                Product product;
                if (!products.TryGetValue(key, out product))
                {
                    product = new Product {Identifier = key};
                    products.Add(key, product);
                }
                // A fresh ProductUpdater is made for every key block, even when the Product
                // already existed from an earlier block.
                updater = new ProductUpdater(product, extraInfos, technicalInfos, marketAssignments, _reporter);
            };
            var parser = new KeyedRowReader<ProductRowData>(_reporter, worksheet, sheet.Product, sheet, key => newRow(key), data => updater.UpdateWith(data));
            parser.Parse();
            
            // Products come out in dictionary order, one per distinct key.
            json.Products = products.Values;
        }

        /// <summary>
        /// Parse all market languages from the excel sheet
        /// </summary>
        private void GetMarketLanguages(ExcelPackage excel, BulkUploadJson json)
        {
            MarketLanguagesSheet sheet = Excel.Sheets.MarketLanguages;
            ExcelWorksheet worksheet = excel.Workbook.Worksheets[sheet.Name];

            var languages = new List<MarketLanguage>();
            MarketLanguage currentMarket = null;

            Action<string> newRow = key =>
            {
                // Unlike products, each market key block creates a new entry, so a market listed
                // in two separate blocks yields two MarketLanguage objects.
                currentMarket = new MarketLanguage {Market = key, Languages = new List<string>()};
                languages.Add(currentMarket);
            };
            var parser = new KeyedRowReader<OneValueColumnRowData>(_reporter, worksheet, sheet.Market, sheet, key => newRow(key), data => ((List<string>)currentMarket.Languages).Add(data.Value));
            parser.Parse();

            // Markets with no language rows are dropped; if none remain, json.MarketLanguages is
            // left at whatever the BulkUploadJson constructor gave it.
            var nonEmptyLanguages = languages.Where(language=>language.Languages.Any()).ToList();
            if (nonEmptyLanguages.Any())
            {
                json.MarketLanguages = nonEmptyLanguages;
            }
        }

        /// <summary>
        ///   Get all products from the Excel file and put them in the JSON structure.
        /// </summary>
        /// <param name="excel">The excel file.</param>
        /// <param name="json">The JSON structure.</param>
        private void GetCytezaProds(ExcelPackage excel, BulkUploadJson json)
        {
            CytezaProdSheet cytezaProds = Excel.Sheets.CytezaProd;
            ExcelWorksheet sheet = excel.Workbook.Worksheets[cytezaProds.Name];

            // All file names come from a single column, read across the sheet's fixed data-row
            // range.
            int colIndex = cytezaProds.File.Cell.Col;

            // DataRows always spans Excel.MaxDataRows rows, so blank cells are filtered out,
            // whether they fall at the end or in between entries.
            var files = (from row in cytezaProds.DataRows select sheet.GetValue<string>(row, colIndex)).Where(
                value => !string.IsNullOrEmpty(value)).ToList();

            // ProductFiles is assigned only when at least one file name was found; otherwise it
            // keeps its default.
            if (files.Any())
            {
                json.ProductFiles = files;
            }
        }

        /// <summary>
        ///   Build all validators to check if a sheet is valid.
        /// </summary>
        /// <returns>An enumerator containing the rules.</returns>
        private IEnumerable<Func<ExcelPackage, bool>> BuildValidators()
        {
            // Sheet presence is checked before column headers; both rules always run because
            // Validate drains the whole sequence.
            yield return ContainsExpectedSheets;
            yield return ContainsExpectedColumns;
        }

        /// <summary>
        ///   Validates if the given Excel file contains all mandatory sheets.
        /// </summary>
        /// <param name="excel"> The excel file. </param>
        /// <returns> <c>true</c> if the file is valid. </returns>
        private bool ContainsExpectedSheets(ExcelPackage excel)
        {
            return Excel.Sheets.AllSheets.Select(name =>
            {
                // Sheets are looked up by exact worksheet name, taken from the sheet description's
                // Name.
                ExcelWorksheet sheet = excel.Workbook.Worksheets[name.Name];
                if (sheet == null)
                {
                    _reporter.Error("Missing Excel sheet '{0}'", name.Name);
                }
                return sheet != null;
            }).ToList().All(found => found);
        }

        /// <summary>
        ///   Validates if the given Excel file contains all mandatory columns.
        /// </summary>
        /// <param name="excel"> The excel file. </param>
        /// <returns> <c>true</c> if the file is valid. </returns>
        private bool ContainsExpectedColumns(ExcelPackage excel)
        {
            // Only the visible-sheet list gets a header check; the full AllSheets list is used
            // just for the presence check.
            return Excel.Sheets.AllVisibleSheets.Select(sheetName =>
            {
                ExcelWorksheet sheet = excel.Workbook.Worksheets[sheetName.Name];
                return ValidateColumns(sheetName.Name, sheetName.Columns, sheet);
            }).ToList().All(valid => valid);
        }

        /// <summary>
        ///   Validates if the columns are present on the given sheet.
        /// </summary>
        /// <param name="name">The name of the sheet currently checked.</param>
        /// <param name="columns">The columns to check.</param>
        /// <param name="sheet">The sheet containing data.</param>
        /// <returns><c>true</c> if all columns are present on the sheet.</returns>
        private bool ValidateColumns(string name, IEnumerable<Column> columns, ExcelWorksheet sheet)
        {
            // A missing sheet returns false with no message of its own, because
            // ContainsExpectedSheets already reports missing sheets.
            if (sheet == null)
            {
                return false;
            }

            bool isValid = true;

            foreach (Column column in columns)
            {
                // The header cell's text must equal the column's Name exactly, at the row and
                // column the Column's Cell gives.
                string value = sheet.GetValue<string>(column.Cell.Row, column.Cell.Col);
                if (value != column.Name)
                {
                    _reporter.Error("Missing Column '{0}' on sheet '{1}'", column.Name, name);
                    isValid = false;
                }
                // Recursion covers sub-columns at any depth, such as the Text and Language parts
                // under a Comment header. Using &= keeps checking after a failure, so every
                // missing header is reported.
                if (column.Columns.Any())
                {
                    isValid &= ValidateColumns(name, column.Columns, sheet);
                }
            }

            return isValid;
        }
        #endregion
        
        /// <summary>
        /// Loads an excel package form the given file stream
        /// </summary>
        /// <param name="source">The source stream</param>
        /// <returns>The loaded excel package</returns>
        private ExcelPackage LoadExcelPackage(Stream source)
        {
            // The package is created outside the try block, so callers always get a package back.
            // After a failed Load, its worksheet lookups find nothing.
            var excel = new ExcelPackage();
            try
            {
                // The same stream may already have been read, for example by Validate before
                // ToJson, so it is rewound when it supports seeking.
                if (source.CanSeek && source.Position > 0)
                {
                    source.Position = 0;
                }
                excel.Load(source);
            }
            catch (Exception)
            {
                // Any load failure is turned into this one reporter error; the exception itself is
                // discarded.
                _reporter.Error("Source is not an excel sheet");
            }
            return excel;
        }
    }
}
