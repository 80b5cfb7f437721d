/*
 * Wraps one language's texts for an index entry in an IndexFileEntryTranslationData and exposes
 * them read-only. IndexFileEntry builds these from deserialised data and reads the six texts back
 * when serialising.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile
{
    using Ets.OnlineCatalog.Download.Serialization;

    public class Translations
    {
        private readonly IndexFileEntryTranslationData _data;

        internal  IndexFileEntryTranslationData Data
        {
            get { return _data; }
        }

        /// <summary>
        /// The parameter order differs from the data's property order: description comes second and
        /// application name fourth. Positional callers must match it exactly.
        /// </summary>
        public Translations(string productText, string productDescription, string catalogItemName, string applicationProgramName,
            string productAttributeColor, string productAttributeSeries)
        {   _data = new IndexFileEntryTranslationData()
                {
                    ProductText = productText,
                    ApplicationProgramName = applicationProgramName,
                    CatalogItemName = catalogItemName,
                    ProductAttributeColor = productAttributeColor,
                    ProductAttributeSeries = productAttributeSeries,
                    ProductDescription = productDescription
                };
        }

        /// <summary>
        /// Keeps the given data object itself, so the getters reflect later changes to it. A null
        /// argument makes every getter throw.
        /// </summary>
        internal Translations(IndexFileEntryTranslationData data)
        {
            _data = data;
        }

        public string ProductAttributeSeries
        {
            get { return _data.ProductAttributeSeries; }
        }

        public string ProductAttributeColor
        {
            get { return _data.ProductAttributeColor; }
        }

        public string ProductText
        {
            get { return _data.ProductText; }
        }

        public string ProductDescription
        {
            get { return _data.ProductDescription; }
        }

        public string CatalogItemName
        {
            get { return _data.CatalogItemName; }
        }

        public string ApplicationProgramName
        {
            get { return _data.ApplicationProgramName; }
        }
    }
}
