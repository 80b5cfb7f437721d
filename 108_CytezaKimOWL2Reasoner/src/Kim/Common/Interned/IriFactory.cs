/*
 * The URI factory that the RDF parser uses: one shared System.Uri per text, kept for the life of the
 * process like the interned Iris.
 */
using System.Collections.Concurrent;
using VDS.RDF;

namespace Cyteza.Kim.Common.Interned
{
    public class IriFactory : IUriFactory
    {
        private static readonly ConcurrentDictionary<string, Uri> Uris = new();

        public bool InternUris { get; set; } = true;

        public Uri Create(string uri)
        {
            return InternUris ? Uris.GetOrAdd(uri, text => new Uri(text, UriKind.RelativeOrAbsolute)) : new Uri(uri, UriKind.RelativeOrAbsolute);
        }

        public Uri Create(Uri baseUri, string relativeUri)
        {
            return Create(new Uri(baseUri, relativeUri).AbsoluteUri);
        }

        public bool TryGetUri(string uri, out Uri value)
        {
            return Uris.TryGetValue(uri, out value);
        }

        public void Clear()
        {
            Uris.Clear();
        }
    }
}
