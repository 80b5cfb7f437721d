/*
 * A base for language-bound texts. It reads Text and Language from XML, then lets the subclass
 * read its extra attributes through InternalDeserialize.
 */
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;
using Newtonsoft.Json;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public abstract class TextBase<T> : IDeserializable<T>, IHasLanguage {
        [JsonProperty(Required = Required.Always)]
        public string Language { get; set; }

        [JsonProperty(Required = Required.Always)]
        public string Text { get; set; }

        /// <summary>
        /// The shared attributes are set before InternalDeserialize runs, so the subclass sees them
        /// filled in.
        /// </summary>
        public T Deserialize(IDeserializerReader reader) {
            Text = reader.Attribute("Text");
            Language = reader.Attribute("Language");
            return InternalDeserialize(reader);
        }
        protected abstract T InternalDeserialize(IDeserializerReader reader);
    }
}
