using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal static class RDFIdentifier
    {
        /// <summary>
        /// Creates an RDF identifier from a blank node identifier.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>An RDF identifier.</returns>
        public static RDFBlank Create(int identifier)
        {
            return RDFBlank.GetOrCreate(identifier);
        }

        /// <summary>
        /// Creates an RDF identifier from an IRI.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns>An RDF identifier.</returns>
        public static RDFUri Create(Iri identifier)
        {
            return RDFUri.GetOrCreate(identifier);
        }
    }
}
