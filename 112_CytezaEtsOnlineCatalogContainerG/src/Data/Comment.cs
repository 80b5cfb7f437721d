/*
 * A dated, language-bound comment text; Language and Text come from TextBase, and this type adds
 * only its start and end dates.
 */
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public class Comment : TextBase<Comment> {
        public string EndDate { get; set; }
        public string StartDate { get; set; }
        /// <summary>
        /// The dates stay as raw attribute strings, with no parsing or range check; a missing
        /// attribute gives null with the XML reader.
        /// </summary>
        protected override Comment InternalDeserialize(IDeserializerReader reader) {
            EndDate = reader.Attribute("EndDate");
            StartDate = reader.Attribute("StartDate");
            return this;
        }
    }
}
