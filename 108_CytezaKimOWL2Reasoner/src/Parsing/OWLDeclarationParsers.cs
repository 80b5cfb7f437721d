/*
 * Collects entity declarations from rdf:type statements into one OWLDeclarations instance. Each
 * typed subject IRI is routed to the store that its type IRI selects through the stores table.
 * Both Parse overloads end in AddDeclaration: one checks a single triple, and the other runs
 * CollectDeclarations over every rdf:type statement of an index.
 */
using System.Collections.Generic;

using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Vocabularies.Predefined;

using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    using Vocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    internal class OWLDeclarationParsers
    {
        public OWLDeclarations Declarations { get; }

        private readonly Dictionary<Iri, IOWLDeclarationStore> stores;

        public OWLDeclarationParsers()
        {
            Declarations = new OWLDeclarations();

            // Six type IRIs are recognised here. An rdf:type whose object is not one of them, such
            // as a user-defined class, is not treated as a declaration, and AddDeclaration returns
            // false for it.
            stores = new Dictionary<Iri, IOWLDeclarationStore>
            {
                [Vocabularies.Iri<OWL2>(OWL2.Class)] = Declarations.OWLClasses,
                [Vocabularies.Iri<RDFS>(RDFS.Datatype)] = Declarations.OWLDatatypes,
                [Vocabularies.Iri<OWL2>(OWL2.ObjectProperty)] = Declarations.OWLObjectProperties,
                [Vocabularies.Iri<OWL2>(OWL2.DatatypeProperty)] = Declarations.OWLDataProperties,
                [Vocabularies.Iri<OWL2>(OWL2.AnnotationProperty)] = Declarations.OWLAnnotationProperties,
                [Vocabularies.Iri<OWL2>(OWL2.NamedIndividual)] = Declarations.OWLNamedIndividuals
            };
        }

        /// <summary>
        /// Returns true only when pred is rdf:type, both subject and object are URIs, and the type
        /// is one of the stores keys. Blank-node subjects and literal objects give false.
        /// </summary>
        public bool Parse(IRDFIdentifier subj, Iri pred, IRDFNode obj)
        {
            if (pred.Equals(Vocabularies.Iri(RDF.type))
                && subj is RDFUri rdfSubj
                && obj is RDFUri rdfObj)
                return AddDeclaration(rdfSubj.Iri, rdfObj.Iri);
            
            return false;
        }

        public void Parse(IndexedStatements statements)
        {
            statements.ApplyWithPredicate(
                Vocabularies.Iri(RDF.type), 
                CollectDeclarations);
        }

        private bool CollectDeclarations(IRDFIdentifier subj, IRDFNode obj)
        {
            if (obj is RDFUri objectUri)
            {
                Iri o = objectUri.Iri;
                
                // An rdf:Property object returns true but declares nothing, since no store is
                // keyed by that IRI.
                if (!o.Equals(Vocabularies.Iri(RDF.Property)))
                    return subj is RDFUri subjectUri
                        && AddDeclaration(subjectUri.Iri, o);
                
                return true;
            }

            return false;
        }

        private bool AddDeclaration(Iri subject, Iri @object)
        {
            if (!stores.TryGetValue(@object, out IOWLDeclarationStore store))
                return false;

            store.Emplace(subject);

            return true;
        }
    }
}
