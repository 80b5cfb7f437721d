/*
 * Holds a bulk-upload description: product file locations, market languages and products. It is
 * read from JSON through the annotated fields or from XML through Deserialize. Only the three
 * private fields take part in JSON, and the public properties guard them so that readers always
 * get a collection and empty collections are stored as null.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Newtonsoft.Json;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BulkUploadJson : IDeserializable<BulkUploadJson>
    {
        [JsonProperty("ProductFiles")]
        private IEnumerable<string> _productFiles;

        [JsonProperty("MarketLanguages")]
        private IEnumerable<MarketLanguage> _marketLanguages;

        [JsonProperty("Products")]
        private IEnumerable<Product> _products;

        public IEnumerable<string> ProductFiles
        {
            get { return _productFiles ?? new string[0]; }
            // An empty sequence is stored as null, the same as a missing one, while the getter
            // turns both into an empty array.
            set { _productFiles = value != null && !value.Any() ? null : value; }
        }

        public IEnumerable<MarketLanguage> MarketLanguages
        {
            get { return _marketLanguages ?? new MarketLanguage[0]; }
            set { _marketLanguages = value != null && !value.Any() ? null : value; }
        }

        public IEnumerable<Product> Products
        {
            get { return _products ?? new Product[0]; }
            set { _products = value != null && !value.Any() ? null : value; }
        }

        public BulkUploadJson Deserialize(IDeserializerReader reader)
        {
            // Product file locations come from the Location attribute of each ProductFile element;
            // languages and products are built by their own Deserialize methods.
            ProductFiles = reader.Element("ProductFiles", files => files.Elements("ProductFile").Select(file => file.Attribute("Location")));
            MarketLanguages = reader.Element("MarketLanguages", languages => languages.Elements("MarketLanguage").Select(language => new MarketLanguage().Deserialize(language)));
            Products = reader.Element("Products", products => products.Elements("Product").Select(product => new Product().Deserialize(product)));

            return this;
        }
    }
}
