/*
 * Internal contract that returns the parents and children of a given OWL object within a
 * hierarchy.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    internal interface IExplicitHierarchyProvider<T> where T : IOWLObject
    {
        IEnumerable<T> GetParents(T child);
        IEnumerable<T> GetChildren(T parent);
    }
}
