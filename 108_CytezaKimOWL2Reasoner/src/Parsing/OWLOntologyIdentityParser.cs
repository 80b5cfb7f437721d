/*
 * Finds the ontology IRI and its version IRI from owl:Ontology and owl:versionIRI statements and
 * reports them as one identity, or as null when the statements are ambiguous. Parse records every
 * ontology subject and its versions in ontologyVersions, and GetOntologyIdentity then reads that
 * map, so it must be called after Parse.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

using Cyteza.Kim.Common.Rfc3987;

using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;
using PredefinedVocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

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

        public void Parse(IndexedStatements indexedStatements)
        {
            indexedStatements.ApplyWithPredicateObject(
                PredefinedVocabularies.Iri(RDF.type),
                RDFUri.GetOrCreate(PredefinedVocabularies.Iri(OWL2.Ontology)),
                subj =>
                {
                    if (!(subj is RDFUri ontology))
                        return false;
                    ontologyVersions.GetOrAdd(ontology.Iri, _ => new ConcurrentBag<Iri>());
                    return true;
                });
            // This pass must run second because it keeps a versionIRI only when its subject was
            // already recorded as an ontology. Versions of any other subject return false and are
            // dropped.
            indexedStatements.ApplyWithPredicate(
                PredefinedVocabularies.Iri(OWL2.versionIRI),
                (subj, obj) =>
                {
                    if (!(subj is RDFUri ontology && obj is RDFUri version
                        && ontologyVersions.TryGetValue(ontology.Iri, out ConcurrentBag<Iri>? versions)))
                        return false;
                    versions.Add(version.Iri);
                    return true;
                });
        }

        /// <summary>
        /// With no ontology, both parts of the identity are default. Two or more ontologies give
        /// null. One ontology with no version gives (iri, default), one with a single version gives
        /// (iri, version), and one with several versions gives null.
        /// </summary>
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
