/*
 * Merges the spreadsheet rows of one product into a single Product object. The constructor fills
 * the market assignments at once from the product identifier. After that, UpdateWith is called for
 * each row, and the Product property hands back the same instance, now updated. Scalar fields take
 * the first non-null value and report an error for any later one. Comments, descriptions and
 * technical infos gain one entry from each row that supplies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.ExcelFile
{
    public class ProductUpdater
    {
        private readonly Product _product;

        public ProductUpdater(Product product, IInfoProvider<ExtraInfo> extraInfos, IInfoProvider<TechnicalInfo> technicalInfos, IInfoProvider<List<String>> marketAssignments, IValidationResultReporter reporter)
        {
            _product = product;

            _extraInfos = extraInfos;
            _technicalInfos = technicalInfos;

            _reporter = reporter;

            _product.MarketAssignments = marketAssignments.GetFor(product.Identifier);
        }

        /// <summary>
        /// Example: a row with URL 'a' sets the URL, and a row with no URL leaves it alone. A third
        /// row with 'b' reports the URL as defined more than once, and 'a' is kept.
        /// </summary>
        public void UpdateWith(ProductRowData data)
        {
            SingleValueRestricted("LifeType",
                () => _product.LifeType,
                lt => _product.LifeType = lt,
                () => ToLifeType(data));

            SingleValueRestricted("URL",
                () => _product.Url,
                url => _product.Url = url,
                () => data.Url);

            SingleValueRestricted("Picture",
                () => _product.Picture,
                image => _product.Picture = image,
                () => data.Picture);

            SingleValueRestricted("ExtraInfo",
                () => _product.ExtraInfo,
                info => _product.ExtraInfo = info,
                () => _extraInfos.GetFor(data.ExtraInfoRef));

            NotNullRestricted(() => _product.Comments,
                comments => _product.Comments = comments,
                () => data.Comment);

            NotNullRestricted(() => _product.Descriptions,
                descriptions => _product.Descriptions = descriptions,
                () => data.Description);

            NotNullRestricted(() => _product.TechnicalInfos,
                technicalInfos => _product.TechnicalInfos = technicalInfos,
                () => _technicalInfos.GetFor(data.TechnicalInfoRef));
        }

        private CatalogLifeType? ToLifeType(ProductRowData data)
        {
            if (!string.IsNullOrEmpty(data.LifeType))
            {
                CatalogLifeType type;

                // An unknown name is reported and becomes null, so the life type stays unset and a
                // later row may still fill it; the parse is case-sensitive.
                if (!Enum.TryParse(data.LifeType, out type))
                {
                    _reporter.Error("Unknown LifeType '{0}' found", data.LifeType);
                }
                else
                {
                    return type;
                }
            }

            return null;
        }

        public Product Product { get { return _product; } }

        void NotNullRestricted<T>(Func<IEnumerable<T>> collectionGetter, Action<IEnumerable<T>> collectionSetter, Func<T> valueGetter)
        {
            var value = valueGetter();

            // The getter must return a non-null sequence, because Concat rejects a null source.
            // Concat is deferred, so each row wraps the stored sequence in one more layer.
            if (value != null)
                collectionSetter(collectionGetter().Concat(new List<T> { value }));
        }

        public void SingleValueRestricted<T>(string property,
            Func<T> sourceGetter, Action<T> sourceSetter, Func<T> valueGetter)
        {
            T value = valueGetter();

            // Only null counts as missing, so an empty string would be taken as a value and block
            // later rows.
            if (Object.Equals(sourceGetter(), null) && !Object.Equals(value, null))
            {
                sourceSetter(value);
            }
            else if (!Object.Equals(value, null))
            {
                _reporter.Error("'{0}' for product '{1}' is defined more than once", property, _product.Identifier);
            }
        }

        private readonly IInfoProvider<ExtraInfo> _extraInfos;
        private readonly IInfoProvider<TechnicalInfo> _technicalInfos;
        private readonly IValidationResultReporter _reporter;
    }
}
