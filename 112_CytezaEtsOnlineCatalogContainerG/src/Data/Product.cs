/*
 * A catalog product and the data attached to it, which can be read from XML, copied under a new
 * identifier, or merged with another product. Its four collections use a shared pattern: JSON
 * binds the private fields, and each public property returns an empty array for null and stores
 * null for an empty sequence, so empty collections are left out when written. Merge fills in
 * missing single values from the other product and adds only the language-bound entries this
 * product lacks.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Cyteza.Ets.OnlineCatalog.Download.CatalogInfos;
using Newtonsoft.Json;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public class Product : IDeserializable<Product> {
        public Product() { }

        [JsonProperty(Required = Required.Always)]
        public string Identifier { get; set; }
        public CatalogLifeType? LifeType { get; set; }
        public string Picture { get; set; }
        public string Url { get; set; }
        public ExtraInfo ExtraInfo { get; set; }

        /// <summary>
        /// The setter stores null for an empty sequence. Combined with the serializer's
        /// NullValueHandling.Ignore, this keeps empty collections out of the JSON output. The
        /// getter turns null back into an empty array.
        /// </summary>
        [JsonProperty("Comments")]
        private IEnumerable<Comment> _comments;
        [JsonIgnore]
        public IEnumerable<Comment> Comments { get { return _comments ?? new Comment[0]; } set { _comments = value != null && !value.Any() ? null : value; } }

        [JsonProperty("Descriptions")]
        private IEnumerable<Description> _descriptions;
        [JsonIgnore]
        public IEnumerable<Description> Descriptions { get { return _descriptions ?? new Description[0]; } set { _descriptions = value != null && !value.Any() ? null : value; } }

        [JsonProperty("TechnicalInfos")]
        private IEnumerable<TechnicalInfo> _technicalInfos;
        [JsonIgnore]
        public IEnumerable<TechnicalInfo> TechnicalInfos { get { return _technicalInfos ?? new TechnicalInfo[0]; } set { _technicalInfos = value != null && !value.Any() ? null : value; } }

        [JsonProperty("MarketAssignments")]
        private IEnumerable<string> _marketAssignments;
        [JsonIgnore]
        public IEnumerable<string> MarketAssignments { get { return _marketAssignments ?? new string[0]; } set { _marketAssignments = value != null && !value.Any() ? null : value; } }

        /// <summary>
        /// The collections are copied into new lists, but their elements and ExtraInfo are shared
        /// with other, so changing one of those objects affects both products.
        /// </summary>
        public Product(Product other, string newIdentifier) {
            Identifier = newIdentifier;
            LifeType = other.LifeType;
            Picture = other.Picture;
            Url = other.Url;
            ExtraInfo = other.ExtraInfo;
            Comments = other.Comments.ToList();
            Descriptions = other.Descriptions.ToList();
            TechnicalInfos = other.TechnicalInfos.ToList();
            MarketAssignments = other.MarketAssignments.ToList();
        }

        /// <summary>
        /// This product takes priority. A single value from other is used only where this one is
        /// null, and other's collection entries are added after this product's own.
        /// </summary>
        public Product Merge(Product other) {
            // Merge Single-Value Properties
            LifeType = LifeType ?? other.LifeType;
            Url = Url ?? other.Url;
            Picture = Picture ?? other.Picture;
            ExtraInfo = ExtraInfo ?? other.ExtraInfo;

            // Merge Language-Dependend Properties
            MarketAssignments = MarketAssignments.Concat(other.MarketAssignments).Distinct().ToList();
            Comments = MergeLanguageDependentCollections(Comments, other.Comments).ToList();
            Descriptions = MergeLanguageDependentCollections(Descriptions, other.Descriptions).ToList();
            TechnicalInfos = MergeLanguageDependentCollections(TechnicalInfos, other.TechnicalInfos).ToList();

            return this;
        }

        /// <summary>
        /// Keeps every parent entry and adds child entries only for languages the parent lacks.
        /// With parent {en, de} and child {de, fr}, the result is {en, de, fr}, and the child's de
        /// entry is dropped. Duplicate languages within one input are kept as they are.
        /// </summary>
        private static IEnumerable<T> MergeLanguageDependentCollections<T>(IEnumerable<T> parent, IEnumerable<T> child) where T : IHasLanguage {
            return parent.Concat(child.Where(childObject => parent.All(parentObject => childObject.Language != parentObject.Language)));
        }

        public Product Deserialize(IDeserializerReader reader) {
            Identifier = reader.Attribute("Identifier");
            // Enum.Parse throws on a name that is not a CatalogLifeType value. A missing attribute
            // leaves LifeType null.
            LifeType = reader.Attribute<CatalogLifeType>("LifeType");
            Picture = reader.Attribute("Picture");
            Url = reader.Attribute("Url");

            var extraInfoReader = reader.Element("ExtraInfo");
            if (extraInfoReader != null) ExtraInfo = new ExtraInfo().Deserialize(extraInfoReader);

            // Each collection is stored as a lazy query. The setter's Any() check reads it once,
            // and each later enumeration creates new Comment objects. Merge and the copy
            // constructor turn it into a list with ToList.
            Comments = reader.Element("Comments", commentsReader =>
                commentsReader.Elements("Comment").Select(commentReader =>
                    new Comment().Deserialize(commentReader)));

            Descriptions = reader.Element("Descriptions", descriptionsReader =>
                descriptionsReader.Elements("Description").Select(descriptionReader =>
                    new Description().Deserialize(descriptionReader)));

            TechnicalInfos = reader.Element("TechnicalInfos", technicalInfosReader =>
                technicalInfosReader.Elements("TechnicalInfo").Select(technicalInfoReader =>
                    new TechnicalInfo().Deserialize(technicalInfoReader)));

            MarketAssignments = reader.Element("MarketAssignments", assignmentsReader =>
                assignmentsReader.Elements("MarketAssignment").Select(assignmentReader =>
                    assignmentReader.Attribute("Market")));

            return this;
        }
    }
}
