/*
 * Indexes annotation assertion axioms by subject and then by property, so they can be found per
 * subject, per subject and property, or through a subject's IRI. Add fills both maps, and every
 * Get and the enumerator read from them, copying each inner set under its own lock before handing
 * it out. Adds and reads may run on different threads: the maps are concurrent dictionaries and
 * each inner set is guarded by locking on itself.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Rfc3987;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    public class AnnotationAssertionIndex : IEnumerable<IOWLAnnotationAssertionAxiom>
    {
        /// <summary>
        /// Keeps the first subject object added for an IRI; later subjects with an equal IRI do not
        /// replace it.
        /// </summary>
        private readonly ConcurrentDictionary<Iri, IOWLAnnotationSubject> iriToSubject = new ConcurrentDictionary<Iri, IOWLAnnotationSubject>();
        private readonly ConcurrentDictionary<IOWLAnnotationSubject, ConcurrentDictionary<IOWLAnnotationProperty, HashSet<IOWLAnnotationAssertionAxiom>>> indexBySubjectProperty = new ConcurrentDictionary<IOWLAnnotationSubject, ConcurrentDictionary<IOWLAnnotationProperty, HashSet<IOWLAnnotationAssertionAxiom>>>();

        public bool Add(IOWLAnnotationAssertionAxiom axiom)
        {
            if (axiom is null)
            {
                throw new ArgumentNullException(nameof(axiom));
            }

            // Records the subject under its IRI whenever Accept calls back with one, so the Iri
            // overloads of Get can reach it.
            axiom.AnnotationSubject.Accept(iri =>
            {
                iriToSubject.GetOrAdd(iri, _ => axiom.AnnotationSubject);
            });

            // GetOrAdd may run a factory more than once under contention, but it returns only the
            // stored instance, so every thread locks and adds to the same set.
            var axioms = indexBySubjectProperty
                        .GetOrAdd(axiom.AnnotationSubject, _ => new ConcurrentDictionary<IOWLAnnotationProperty, HashSet<IOWLAnnotationAssertionAxiom>>())
                        .GetOrAdd(axiom.AnnotationProperty, _ => new HashSet<IOWLAnnotationAssertionAxiom>());
            lock (axioms)
            {
                // True for a new axiom, false when an equal axiom is already held for this subject
                // and property.
                return axioms.Add(axiom);
            }
        }

        /// <summary>
        /// Copies under the same lock Add takes, so callers enumerate a fixed array while other
        /// threads keep adding.
        /// </summary>
        private static IEnumerable<IOWLAnnotationAssertionAxiom> Snapshot(HashSet<IOWLAnnotationAssertionAxiom> set)
        {
            lock (set)
            {
                return set.ToArray();
            }
        }

        public IEnumerable<IOWLAnnotationAssertionAxiom> Get(IOWLAnnotationSubject subject)
        {
            if (!indexBySubjectProperty.TryGetValue(subject, out var propIndex))
            {
                return Enumerable.Empty<IOWLAnnotationAssertionAxiom>();
            }
            else
            {
                // Lazy: each property's set is copied only when enumeration reaches it, so axioms
                // added meanwhile to sets not yet reached can still appear.
                return propIndex.Values.SelectMany(Snapshot);
            }
        }

        /// <summary>
        /// An IRI that Add never recorded gives an empty sequence.
        /// </summary>
        public IEnumerable<IOWLAnnotationAssertionAxiom> Get(Iri subjectIri)
        {
            if (!iriToSubject.TryGetValue(subjectIri, out var subject))
            {
                return Enumerable.Empty<IOWLAnnotationAssertionAxiom>();
            }
            else
            {
                return Get(subject);
            }
        }

        public IEnumerable<IOWLAnnotationAssertionAxiom> Get(IOWLAnnotationSubject subject, IOWLAnnotationProperty property)
        {
            return indexBySubjectProperty.TryGetValue(subject, out var propIndex)
                        && propIndex.TryGetValue(property, out var axioms) ? Snapshot(axioms)
                                                                           : Enumerable.Empty<IOWLAnnotationAssertionAxiom>();
        }

        public IEnumerable<IOWLAnnotationAssertionAxiom> Get(Iri subject, IOWLAnnotationProperty property)
        {
            if(!iriToSubject.TryGetValue(subject, out var subj))
            {
                return Enumerable.Empty<IOWLAnnotationAssertionAxiom>();
            }
            else
            {
                return Get(subj, property);
            }
        }

        /// <summary>
        /// Copies each subject and property set only as it is reached, so the result is not one
        /// atomic view of the whole index.
        /// </summary>
        public IEnumerator<IOWLAnnotationAssertionAxiom> GetEnumerator()
        {
            return indexBySubjectProperty.Values
                                         .SelectMany(x => x.Values)
                                         .SelectMany(Snapshot)
                                         .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
