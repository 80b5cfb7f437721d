/*
 * Scans parsed statements for blank nodes typed as OWL axioms, annotations, disjoint class or
 * property groups, all-different groups and negative property assertions. Each kind is gathered
 * into its own set for later reasoning steps.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common.Rfc3987;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;
using PredefinedVocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal class RDFReificationBlankNodes
    {
        /// <summary>
        /// Kept as an Iri because it is passed as the predicate of the lookup, while the type
        /// objects below are interned RDFUri nodes.
        /// </summary>
        private static readonly Iri RDFType = PredefinedVocabularies.Iri(RDF.type);
        
        private static readonly RDFUri OWLAxiom = RDFUri.GetOrCreate(PredefinedVocabularies.Iri(OWL2.Axiom));
        private static readonly RDFUri OWLAnnotation = RDFUri.GetOrCreate(PredefinedVocabularies.Iri(OWL2.Annotation));
        private static readonly RDFUri OWLAllDisjointClasses = RDFUri.GetOrCreate(PredefinedVocabularies.Iri(OWL2.AllDisjointClasses));
        private static readonly RDFUri OWLAllDisjointProperties = RDFUri.GetOrCreate(PredefinedVocabularies.Iri(OWL2.AllDisjointProperties));
        private static readonly RDFUri OWLAllDifferent = RDFUri.GetOrCreate(PredefinedVocabularies.Iri(OWL2.AllDifferent));
        private static readonly RDFUri OWLNegativePropertyAssertion = RDFUri.GetOrCreate(PredefinedVocabularies.Iri(OWL2.NegativePropertyAssertion));
        
        /// <summary>
        /// Sets drop duplicates and are never cleared here, so results accumulate across calls to
        /// Parse.
        /// </summary>
        public HashSet<RDFBlank> Axioms { get; } = new HashSet<RDFBlank>();
        public HashSet<RDFBlank> Annotations { get; } = new HashSet<RDFBlank>();
        public HashSet<RDFBlank> AllDisjointClasses { get; } = new HashSet<RDFBlank>();
        public HashSet<RDFBlank> AllDisjointProperties { get; } = new HashSet<RDFBlank>();
        public HashSet<RDFBlank> AllDifferents { get; } = new HashSet<RDFBlank>();
        public HashSet<RDFBlank> NegativePropertyAssertions { get; } = new HashSet<RDFBlank>();

        /// <summary>
        /// The six lookups are independent and each fills only its own set, so their order does not
        /// matter.
        /// </summary>
        public void Parse(IndexedStatements indexedStatements)
        {
            Parse(indexedStatements, OWLAxiom, Axioms);
            Parse(indexedStatements, OWLAnnotation, Annotations);
            Parse(indexedStatements, OWLAllDisjointClasses, AllDisjointClasses);
            Parse(indexedStatements, OWLAllDisjointProperties, AllDisjointProperties);
            Parse(indexedStatements, OWLAllDifferent, AllDifferents);
            Parse(indexedStatements, OWLNegativePropertyAssertion, NegativePropertyAssertions);
        }
        
        private static void Parse(IndexedStatements indexedStatements, IRDFNode type, ISet<RDFBlank> existingSubjectsOfType)
        {
            // Subjects are merged only when the lookup reports a match; entries already in the set
            // stay, and a repeat node is added once.
            if (indexedStatements.FindSubjects(RDFType, type, out IEnumerable<RDFBlank> x)) { existingSubjectsOfType.UnionWith(x); }
        }
    }
}
