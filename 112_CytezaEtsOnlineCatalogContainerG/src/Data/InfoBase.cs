/*
 * A base for document references that a product points to, each holding a location, a description
 * and a version. XML input fills the three fields in Deserialize, then a subclass reads its own
 * attributes through InternalSerialize. JSON input requires all three fields. A shared comparer
 * treats two references as equal when their runtime type and all three fields match.
 */
using System.Collections.Generic;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Newtonsoft.Json;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public abstract class InfoBase<T> : IDeserializable<T> {
        [JsonIgnore]
        public abstract string Extension { get; }
        protected abstract T InternalSerialize(IDeserializerReader reader);

        [JsonProperty(Required = Required.Always)]
        public string Location { get; set; }
        [JsonProperty(Required = Required.Always)]
        public string Description { get; set; }
        [JsonProperty(Required = Required.Always)]
        public string Version { get; set; }

        /// <summary>
        /// Reads the common fields first, so a subclass's InternalSerialize can rely on them
        /// already being set.
        /// </summary>
        public T Deserialize(IDeserializerReader reader) {
            Location = reader.Attribute("Location");
            Description = reader.Attribute("Description");
            Version = reader.Attribute("Version");

            return InternalSerialize(reader);
        }

        /// <summary>
        /// One comparer instance for each closed T, created once with the static field.
        /// </summary>
        public static IEqualityComparer<InfoBase<T>> InfoBaseComparer {
            get { return InfoBaseComparerInstance; }
        }

        private static readonly IEqualityComparer<InfoBase<T>> InfoBaseComparerInstance = new InfoBaseEqualityComparer();

        private sealed class InfoBaseEqualityComparer : EqualityComparer<InfoBase<T>> {
            public override bool Equals(InfoBase<T> x, InfoBase<T> y) {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // Two instances of different runtime types are never equal, even when their fields
                // match.
                if (x.GetType() != y.GetType()) return false;
                return string.Equals(x.Description, y.Description) && string.Equals(x.Location, y.Location) && string.Equals(x.Version, y.Version);
            }

            /// <summary>
            /// All three fields must be non-null here, because GetHashCode is called on each one.
            /// The value is ((hDesc*397)^hLoc)*397^hVer, and overflow wraps inside unchecked.
            /// </summary>
            public override int GetHashCode(InfoBase<T> obj) {
                unchecked { // Overflow is fine, just wrap
                    int hash = obj.Description.GetHashCode();
                    hash = (hash * 397) ^ obj.Location.GetHashCode();
                    hash = (hash * 397) ^ obj.Version.GetHashCode();
                    return hash;
                }
            }
        }
    }
}
