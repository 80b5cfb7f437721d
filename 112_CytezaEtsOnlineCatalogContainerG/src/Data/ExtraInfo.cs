/*
 * An extra document attached to a product, which always carries the zip extension and has no
 * language of its own.
 */
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Util;
using Newtonsoft.Json;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public class ExtraInfo : InfoBase<ExtraInfo> {
        /// <summary>
        /// Derived from the type rather than the data, so it is never written to JSON.
        /// </summary>
        [JsonIgnore]
        public override string Extension { get { return FileExtensions.Zip; } }

        /// <summary>
        /// Location, Description and Version are already read by InfoBase.Deserialize; nothing is
        /// left to read.
        /// </summary>
        protected override ExtraInfo InternalSerialize(IDeserializerReader reader) {
            return this;
        }
    }
}
