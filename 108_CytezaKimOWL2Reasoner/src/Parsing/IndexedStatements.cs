/*
 * The RDF statements of one model, indexed by predicate and subject. The parsers walk them by
 * predicate, predicate and object, or subject and predicate; a statement whose handler returns true
 * has been turned into an OWL concept and leaves the index, so what remains at the end is what the
 * parser did not understand. Each walk runs over a copy, so handlers may walk and remove again.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal class IndexedStatements
    {
        private readonly Dictionary<Iri, Dictionary<IRDFIdentifier, HashSet<IRDFNode>>> byPredicate = new();

        public int Count { get; private set; }

        public void Add(IRDFIdentifier subject, Iri predicate, IRDFNode @object)
        {
            if (!byPredicate.TryGetValue(predicate, out var bySubject))
            {
                bySubject = new Dictionary<IRDFIdentifier, HashSet<IRDFNode>>();
                byPredicate.Add(predicate, bySubject);
            }
            if (!bySubject.TryGetValue(subject, out var objects))
            {
                objects = new HashSet<IRDFNode>();
                bySubject.Add(subject, objects);
            }
            if (objects.Add(@object))
                Count++;
        }

        public void Accept(Action<IRDFIdentifier, Iri, IRDFNode> visitor)
        {
            foreach (var (predicate, subject, @object) in Snapshot(byPredicate.Keys))
                visitor(subject, predicate, @object);
        }

        public void ApplyWithPredicate(Iri predicate, Func<IRDFIdentifier, IRDFNode, bool> handler)
        {
            foreach (var (p, subject, @object) in Snapshot(new[] { predicate }))
            {
                if (handler(subject, @object))
                    Remove(subject, p, @object);
            }
        }

        public void ApplyWithPredicateObject(Iri predicate, IRDFNode @object, Func<IRDFIdentifier, bool> handler)
        {
            foreach (var (p, subject, o) in Snapshot(new[] { predicate }))
            {
                if (o.Equals(@object) && handler(subject))
                    Remove(subject, p, o);
            }
        }

        /// <summary>
        /// Hands each object of the subject's statements with this predicate to the handler.
        /// </summary>
        /// <returns>Whether the handler took at least one of them.</returns>
        public bool ApplyWithSubjectPredicate(IRDFIdentifier subject, Iri predicate, Func<IRDFNode, bool> handler)
        {
            if (!byPredicate.TryGetValue(predicate, out var bySubject) || !bySubject.TryGetValue(subject, out var objects))
                return false;
            bool any = false;
            foreach (var @object in objects.ToList())
            {
                if (handler(@object))
                {
                    Remove(subject, predicate, @object);
                    any = true;
                }
            }
            return any;
        }

        /// <summary>
        /// The blank nodes that are subjects of a statement with this predicate and object.
        /// </summary>
        public bool FindSubjects(Iri predicate, IRDFNode @object, out IEnumerable<RDFBlank> subjects)
        {
            var found = Snapshot(new[] { predicate })
                .Where(statement => statement.Object.Equals(@object))
                .Select(statement => statement.Subject)
                .OfType<RDFBlank>()
                .ToList();
            subjects = found;
            return found.Count > 0;
        }

        private List<(Iri Predicate, IRDFIdentifier Subject, IRDFNode Object)> Snapshot(IEnumerable<Iri> predicates)
        {
            var statements = new List<(Iri, IRDFIdentifier, IRDFNode)>();
            foreach (var predicate in predicates.ToList())
            {
                if (!byPredicate.TryGetValue(predicate, out var bySubject))
                    continue;
                foreach (var pair in bySubject)
                    foreach (var @object in pair.Value)
                        statements.Add((predicate, pair.Key, @object));
            }
            return statements;
        }

        private void Remove(IRDFIdentifier subject, Iri predicate, IRDFNode @object)
        {
            if (byPredicate.TryGetValue(predicate, out var bySubject)
                && bySubject.TryGetValue(subject, out var objects)
                && objects.Remove(@object))
            {
                Count--;
                if (objects.Count == 0)
                    bySubject.Remove(subject);
                if (bySubject.Count == 0)
                    byPredicate.Remove(predicate);
            }
        }
    }
}
