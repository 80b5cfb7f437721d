/*
 * Holds the IRIs of the nine built-in annotation properties from the OWL 2 and RDFS vocabularies
 * and answers whether an IRI is one of them by a lookup in an immutable hash set built once from
 * those properties.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.Vocab
{
    using Cyteza.Kim.Vocabularies.Predefined;
    using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    internal static class OWLAnnotationProperty
    {
        public static Iri OWLBackwardCompatibleWith { get; } = Vocabularies.Iri(OWL2.backwardCompatibleWith);

        public static Iri OWLDeprecated { get; } = Vocabularies.Iri(OWL2.deprecated);

        public static Iri OWLIncompatibleWith { get; } = Vocabularies.Iri(OWL2.incompatibleWith);

        public static Iri OWLPriorVersion { get; } = Vocabularies.Iri(OWL2.priorVersion);

        public static Iri OWLVersionInfo { get; } = Vocabularies.Iri(OWL2.versionInfo);

        public static Iri RDFSComment { get; } = Vocabularies.Iri(RDFS.comment);

        public static Iri RDFSIsDefinedBy { get; } = Vocabularies.Iri(RDFS.isDefinedBy);

        public static Iri RDFSLabel { get; } = Vocabularies.Iri(RDFS.label);

        public static Iri RDFSSeeAlso { get; } = Vocabularies.Iri(RDFS.seeAlso);

        public static bool IsBuiltin(Iri iri)
        {
            return AnnotationPropertyIRIs.Contains(iri);
        }

        /// <summary>
        /// Must stay declared after the nine IRI properties: static initializers run in textual
        /// order, and AsImmutableSet enumerates those properties, so moving this line up would fill
        /// the set with nulls.
        /// </summary>
        public static IImmutableSet<Iri> AnnotationPropertyIRIs { get; } = OWLAnnotationProperties.AsImmutableSet();

        /// <summary>
        /// Private enumerable adapter that only feeds the nine properties into
        /// ImmutableHashSet.CreateRange; a new built-in needs both a property above and a yield
        /// here.
        /// </summary>
        private class OWLAnnotationProperties : IEnumerable<Iri>
        {
            public static IImmutableSet<Iri> AsImmutableSet()
            {
                return ImmutableHashSet.CreateRange(new OWLAnnotationProperties());
            }

            public IEnumerator<Iri> GetEnumerator()
            {
                yield return OWLBackwardCompatibleWith;
                yield return OWLDeprecated;
                yield return OWLIncompatibleWith;
                yield return OWLPriorVersion;
                yield return OWLVersionInfo;
                yield return RDFSComment;
                yield return RDFSIsDefinedBy;
                yield return RDFSLabel;
                yield return RDFSSeeAlso;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
