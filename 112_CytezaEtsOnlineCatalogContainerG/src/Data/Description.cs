/*
 * A language-bound description text that adds nothing beyond TextBase's Language and Text.
 */
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public class Description : TextBase<Description> {
        protected override Description InternalDeserialize(IDeserializerReader reader) { return this; }
    }
}
