using System;
using System.Collections.Concurrent;
using System.Linq;

using Cyteza.Kim.Common.Rfc3987;

#nullable enable

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal class OWLOntologyIdentityParser
    {
        private readonly ConcurrentDictionary<Iri, ConcurrentBag<Iri>> ontologyVersions;

        public OWLOntologyIdentityParser()
        {
            ontologyVersions = new ConcurrentDictionary<Iri, ConcurrentBag<Iri>>();
        }

        public IOWLOntologyIdentity? GetOntologyIdentity()
        {
            if (ontologyVersions.IsEmpty)
                return new OWLOntologyIdentity(default, default);

            if (ontologyVersions.Count > 1)
                return default;

            Iri iri = ontologyVersions.Keys.First();
            
            if (!ontologyVersions.TryGetValue(iri, out ConcurrentBag<Iri>? versions))
                throw new InvalidOperationException(
                    "Somehow, the first key of ontologyVersions is not associated with a value. Go figure.");

            if (versions.IsEmpty)
                return new OWLOntologyIdentity(iri, default);

            if (versions.Count > 1)
                return default;

            return new OWLOntologyIdentity(iri, versions.First());
        }
    }
}
