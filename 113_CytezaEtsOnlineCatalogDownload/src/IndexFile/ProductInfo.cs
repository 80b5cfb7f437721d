/*
 * Carries a product's descriptive data, optionally with three dictionaries of TranslationElements,
 * as input for IndexFileEntry. IndexFileEntry copies the name, order number, mounting flag,
 * colour, series, width, default language and description. TranslationElements gathers attribute
 * texts under an id, and creates its dictionary only when the first text is added.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    using System.Collections.Generic;

    public class ProductInfo
    {
        /// <summary>
        /// Stays empty only with the shorter constructor. The full constructor overwrites it, even
        /// with null.
        /// </summary>
        private readonly string _productId = string.Empty;
        private readonly string _productName;
        private readonly string _orderNumber;
        private readonly bool _railMounted;
        private readonly string _attributesColor;
        private readonly string _attributesSeries;
        private readonly float _widthInMillimeter;
        private readonly string _defaultLanguage;
        private readonly string _productDescription;
        /// <summary>
        /// The shorter constructor leaves this and the next two dictionaries null, so readers must
        /// handle null.
        /// </summary>
        private IDictionary<string, TranslationElements> _productTranslations;
        private IDictionary<string, TranslationElements> _colorTranslations;
        private IDictionary<string, TranslationElements> _seriesTranslations;

        /// <summary>
        /// Stores all three translation dictionaries by reference, so later changes by the caller
        /// show through the getters.
        /// </summary>
        public ProductInfo(string productId, string productName, string orderNumber, bool railMounted,
                           string attributesColor, string attributesSeries, float widthInMillimeter,
                           string defaultLanguage, string productDescription,
                           IDictionary<string, TranslationElements> productTranslations,
                           IDictionary<string, TranslationElements> colorTranslations,
                           IDictionary<string, TranslationElements> seriesTranslations)
        {
            _productId = productId;
            _productName = productName;
            _orderNumber = orderNumber;
            _railMounted = railMounted;
            _attributesColor = attributesColor;
            _attributesSeries = attributesSeries;
            _widthInMillimeter = widthInMillimeter;
            _defaultLanguage = defaultLanguage;
            _productDescription = productDescription;
            _productTranslations = productTranslations;
            _colorTranslations = colorTranslations;
            _seriesTranslations = seriesTranslations;
        }

        /// <summary>
        /// Leaves the product id empty and all three translation dictionaries null.
        /// </summary>
        public ProductInfo(string productName, string orderNumber, bool railMounted, string attributesColor,
                           string attributesSeries, float widthInMillimeter, string defaultLanguage, string productDescription)
        {
            _productName = productName;
            _orderNumber = orderNumber;
            _railMounted = railMounted;
            _attributesColor = attributesColor;
            _attributesSeries = attributesSeries;
            _widthInMillimeter = widthInMillimeter;
            _defaultLanguage = defaultLanguage;
            _productDescription = productDescription;
        }

        /// <summary>
        /// IndexFileEntry reads these internal getters. ProductId is not copied into entries.
        /// </summary>
        internal string ProductName
        {
            get { return _productName; }
        }

        internal string ProductId
        {
            get { return _productId; }
        }

        internal string ProductDescription
        {
            get { return _productDescription; }
        }

        internal float WidthInMillimeter
        {
            get { return _widthInMillimeter; }
        }

        internal string AttributesSeries
        {
            get { return _attributesSeries; }
        }

        internal string AttributesColor
        {
            get { return _attributesColor; }
        }

        internal bool RailMounted
        {
            get { return _railMounted; }
        }

        internal string OrderNumber
        {
            get { return _orderNumber; }
        }

        internal string DefaultLanguage
        {
            get { return _defaultLanguage; }
        }


        /// <summary>
        /// Public, unlike the plain getters above.
        /// </summary>
        public  IDictionary<string, TranslationElements> ProductTranslations
        {
            get { return _productTranslations; }
        }

        public  IDictionary<string, TranslationElements> ColorTranslations
        {
            get { return _colorTranslations; }
        }

        public  IDictionary<string,TranslationElements> SeriesTranslations
        {
            get { return _seriesTranslations; }
        }
    }

    /// <summary>
    /// Keeps attribute texts, keyed by attribute name, under an id.
    /// </summary>
    public class TranslationElements
    {
        private string _id;
        private IDictionary<string, string> _translation;

        public TranslationElements(string id)
        {
            _id = id;
        }
        public string Id
        {
            get { return _id; }
        }
        /// <summary>
        /// Null until AddTranslation has run once.
        /// </summary>
        public IDictionary<string, string> Translation
        {
            get { return _translation; }
        }
        /// <summary>
        /// Creates the dictionary on first use. Adding the same attribute name twice makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public void AddTranslation(string attributeName, string text)
        {
            if (_translation == null)
            {
                _translation = new Dictionary<string, string>();
            }
            _translation.Add(attributeName, text);
        }
    }
}
