/*
 * A language-bound PDF document for a product. It adds Language to InfoBase's fields and has a
 * comparer that also matches on Language.
 */
using System.Collections.Generic;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util;
using Newtonsoft.Json;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    /// <summary>
    /// Implements IHasLanguage so that Product.Merge keeps one technical document per language.
    /// </summary>
    public class TechnicalInfo : InfoBase<TechnicalInfo>, IHasLanguage {
        [JsonProperty(Required = Required.Always)]
        public string Language { get; set; }

        [JsonIgnore]
        public override string Extension { get { return FileExtensions.Pdf; } }

        /// <summary>
        /// Called from InfoBase.Deserialize after Location, Description and Version have been read.
        /// </summary>
        protected override TechnicalInfo InternalSerialize(IDeserializerReader reader) {
            Language = reader.Attribute("Language");
            return this;
        }

        public static IEqualityComparer<TechnicalInfo> TechnicalInfoComparer {
            get { return TechnicalInfoComparerInstance; }
        }

        private static readonly IEqualityComparer<TechnicalInfo> TechnicalInfoComparerInstance = new TechnicalInfoEqualityComparer();

        /// <summary>
        /// Two documents are equal only when runtime type, Location, Description and Version match,
        /// as in InfoBaseComparer, and their Language strings are also equal.
        /// </summary>
        private sealed class TechnicalInfoEqualityComparer : EqualityComparer<TechnicalInfo> {
            public override bool Equals(TechnicalInfo x, TechnicalInfo y) {
                if (!InfoBaseComparer.Equals(x, y)) return false;
                return string.Equals(x.Language, y.Language);
            }

            public override int GetHashCode(TechnicalInfo obj) {
                unchecked {
                    int hash = InfoBaseComparer.GetHashCode(obj);
                    // Builds on the base hash the same way, so Language must also be non-null.
                    hash = (hash*397) ^ obj.Language.GetHashCode();
                    return hash;
                }
            }
        }
    }
}
