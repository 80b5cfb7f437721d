/*
 * Indexes object property assertion axioms by subject individual and then by property, so axioms
 * can be fetched per subject or per subject and property. Buckets are created on demand, each
 * bucket's set is locked while written, and reads return locked copies rather than the live sets.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
  /// <summary>
  /// Object property assertion index class.
  /// </summary>
  public class ObjectPropertyAssertionIndex : IEnumerable<IOWLObjectPropertyAssertionAxiom>
  {
    #region Private fields

    /// <summary>
    /// Inner buckets are plain HashSets, so every access to one must lock that set.
    /// </summary>
    private readonly ConcurrentDictionary<IOWLIndividual,
      ConcurrentDictionary<IOWLObjectPropertyExpression,
        HashSet<IOWLObjectPropertyAssertionAxiom>>> indexBySubjectProperty = new();

    #endregion

    #region Public methods

    /// <summary>
    /// Returns false when an equal axiom already sits in its subject-property bucket.
    /// </summary>
    public bool Add(IOWLObjectPropertyAssertionAxiom axiom)
    {
      if (axiom == null)
        throw new ArgumentNullException(nameof(axiom));

      var set = indexBySubjectProperty
          .GetOrAdd(axiom.Subject,
            static _ => new ConcurrentDictionary<IOWLObjectPropertyExpression, HashSet<IOWLObjectPropertyAssertionAxiom>>())
          .GetOrAdd(axiom.Property, static _ => new HashSet<IOWLObjectPropertyAssertionAxiom>());
      lock (set)
        return set.Add(axiom);
    }

    /// <summary>
    /// Copying under the set's lock lets callers enumerate while another thread adds.
    /// </summary>
    private static IOWLObjectPropertyAssertionAxiom[] Snapshot(HashSet<IOWLObjectPropertyAssertionAxiom> set)
    {
      lock (set)
        return set.ToArray();
    }

    public IEnumerable<IOWLObjectPropertyAssertionAxiom> Get(IOWLIndividual subject)
    {
      if (!indexBySubjectProperty.TryGetValue(subject, out var valuesBySubject))
        return Enumerable.Empty<IOWLObjectPropertyAssertionAxiom>();
      // Lazy: each property's snapshot is taken when enumeration reaches it, not when Get is
      // called.
      return valuesBySubject.Values.SelectMany(static x => Snapshot(x));
    }

    public IEnumerable<IOWLObjectPropertyAssertionAxiom> Get(IOWLIndividual subject, IOWLObjectPropertyExpression property)
    {
      return (indexBySubjectProperty.TryGetValue(subject, out var subjects) &&
              subjects.TryGetValue(property, out var values))
        ? Snapshot(values)
        : Enumerable.Empty<IOWLObjectPropertyAssertionAxiom>();
    }

    public IEnumerator<IOWLObjectPropertyAssertionAxiom> GetEnumerator()
    {
      // Also lazy, so axioms added mid-enumeration may or may not appear.
      return indexBySubjectProperty.Values.SelectMany(static x => x.Values).SelectMany(static x => Snapshot(x)).GetEnumerator();
    }
    #endregion

    #region IEnumerable

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    #endregion
  }
}
