/*
 * Validates a whole bulk upload description. A missing or entirely empty description is rejected
 * at once; otherwise every remaining check runs, so all problems come out in one pass. File
 * sources of all four kinds are checked for an accepted scheme and for name clashes, and product
 * files for their extension. Market languages and products are checked for duplicates and then one
 * by one through the injected validators. Each branch labels its messages by adding a section name
 * to the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation.Validators
{
    public class BulkUploadJsonValidator : ValidatorBase<BulkUploadJson>
    {
        private readonly IValidator<MarketLanguage> _marketLanguageValidator;
        private readonly IValidator<Product> _productValidator;

        public BulkUploadJsonValidator(IValidator<MarketLanguage> marketLanguageValidator, IValidator<Product> productValidator)
        {
            _marketLanguageValidator = marketLanguageValidator;
            _productValidator = productValidator;
        }

        public override bool Validate(BulkUploadJson toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Stops here because the later checks read the description's collections. A null
            // description, or one without product files, products and market languages, yields a
            // single error.
            if (!ValidateEmpty(toValidate, validationState, validationResultReporter))
            {
                return false;
            }

            // All six results are computed before they are combined, so a duplicate identifier and
            // a faulty product are both reported.
            return ValidateAll(new[]
            {
                ValidateFiles(toValidate, validationState.Add("Files"), validationResultReporter),
                ValidateProductFileExtension(toValidate.ProductFiles, validationState.Add("Product files"), validationResultReporter),
                ValidateMarketLanguages(toValidate.MarketLanguages, validationState.Add("Market languages"), validationResultReporter),
                ValidateDuplicateMarketLanguages(toValidate.MarketLanguages, validationState.Add("Market languages"), validationResultReporter),
                ValidateDuplicateProducts(toValidate.Products, validationState.Add("Products"), validationResultReporter),
                ValidateProducts(toValidate.Products, validationState.Add("Products"), validationResultReporter),
            });
        }

        private bool ValidateDuplicateProducts(IEnumerable<Product> products, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Identifiers compare case-sensitively, so "A" and "a" are not duplicates.
            return ValidateDuplicates(products.Select(product => product.Identifier), validationState.ToString("One or more product entries have the same identifier."), validationResultReporter);
        }

        private bool ValidateDuplicateMarketLanguages(IEnumerable<MarketLanguage> markets, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Only market names are compared, so two entries for one market conflict even when
            // their languages differ.
            return ValidateDuplicates(markets.Select(market => market.Market), validationState.ToString("One or more language market entries are refering to the same market."), validationResultReporter);
        }

        private bool ValidateProducts(IEnumerable<Product> products, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            return ValidateAll(_productValidator, products, validationState, validationResultReporter);
        }

        private bool ValidateMarketLanguages(IEnumerable<MarketLanguage> marketLanguages, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            return ValidateAll(_marketLanguageValidator, marketLanguages, validationState, validationResultReporter);
        }

        private bool ValidateEmpty(BulkUploadJson toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // One non-empty collection is enough to go on. The collections are read without null
            // checks, here and in the checks below.
            return ValidateAndReport(toValidate != null && (toValidate.ProductFiles.Any() || toValidate.Products.Any() || toValidate.MarketLanguages.Any()),
                validationState.ToString("There are no information given to build a container."), validationResultReporter);
        }

        private bool ValidateProductFileExtension(IEnumerable<string> toValidate, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Checks each product file against the extension in FileExtensions.Knxprod; remote
            // sources are skipped.
            return ValidateAll(toValidate.Select(file => ValidateFileExtension(file, FileExtensions.Knxprod, validationState, validationResultReporter)).ToArray());
        }

        private bool ValidateFiles(BulkUploadJson bulkUploadJson, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Holds one list per file kind; the picture, extra info and technical info paths are
            // gathered by the description's own helpers.
            var lists = new List<List<string>>
            {
                bulkUploadJson.ProductFiles.ToList(),
                bulkUploadJson.GetAllPicturePaths(),
                bulkUploadJson.GetAllExtraInfoPaths(),
                bulkUploadJson.GetAllTechnicalInfoPaths()
            };

            // Each file is compared only with the files of its own list, so a picture and a
            // product file that share a name in different directories do not clash.
            return ValidateAll(lists.SelectMany(fileList => fileList.Select(file => ValidateFile(file, fileList, validationState, validationResultReporter))).ToArray());
        }

        private bool ValidateFile(string file, IEnumerable<string> otherFiles, ValidationState validationState, IValidationResultReporter validationResultReporter)
        {
            // Both checks always run. A clash is reported from both sides, so "img/a.jpg" and
            // "docs/A.JPG" in one list give two messages. A file compared with itself, or with an
            // identical path, has the same directory and does not clash.
            return ValidateAll(new[]
            {
                ValidateAndReport(ValidateUri(file), validationState.ToString("The file \"{0}\" is not a valid source.", file), validationResultReporter),
                ValidateAndReport(otherFiles.Where(IsLocalFile).All(info => !SameNameInDifferentDirectories(file, info)),
                    validationState.ToString("The name of the file \"{0}\" conflicts with the name of a file in another directory. One of the files has to be renamed.", file),
                    validationResultReporter)
            });
        }

        private static bool ValidateUri(string file)
        {
            Uri uriResult;
            // Accepts relative paths and file, http, https and ftp URIs; any other absolute
            // scheme, such as mailto, is rejected.
            return Uri.TryCreate(file, UriKind.RelativeOrAbsolute, out uriResult)
                   && (!uriResult.IsAbsoluteUri || uriResult.Scheme == Uri.UriSchemeFile ||
                       uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps ||
                       uriResult.Scheme == Uri.UriSchemeFtp);
        }

        private bool SameNameInDifferentDirectories(string first, string second)
        {
            try
            {
                // Only a local first file can clash, and names and directories ignore case. For
                // "a.jpg" against "img/a.jpg" the directories are "" and "img", so the two clash.
                return IsLocalFile(first) && string.Equals(System.IO.Path.GetFileName(first), System.IO.Path.GetFileName(second), StringComparison.OrdinalIgnoreCase)
                       && !string.Equals(System.IO.Path.GetDirectoryName(first), System.IO.Path.GetDirectoryName(second), StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // An exception from the path methods, for instance on characters not allowed in a
                // path, counts as no clash.
                return false;
            }
        }
    }
}
