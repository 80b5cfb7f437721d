using System;
using System.Collections.Generic;
using System.Linq;

using Cyteza.Kim.Common;
using Cyteza.Kim.Common.DisjointSet;

namespace Cyteza.Kim.OWL2Reasoner
{
    internal abstract class HierarchyInfoBase<T> where T : IOWLObject
    {
        private readonly IExplicitHierarchyProvider<T> hierarchyProvider;

        protected abstract IEnumerable<T> GetEntities(IOWLOntology ontology);

        protected abstract DefaultNode<T> CreateNode(IEnumerable<T> cycle);

        protected abstract DefaultNode<T> CreateNode();

        protected HierarchyInfoBase(IExplicitHierarchyProvider<T> hierarchyProvider)
        {
            this.hierarchyProvider = hierarchyProvider ?? throw new ArgumentNullException(nameof(hierarchyProvider));
        }

        public IEnumerable<T> GetChildren(T parent, bool direct)
        {
            return ComputeClosure(parent, hierarchyProvider.GetChildren, !direct)
                .SelectMany(Functions.Identity);
        }

        public IEnumerable<T> GetParents(T child, bool direct)
        {
            return ComputeClosure(child, hierarchyProvider.GetParents, !direct)
                .SelectMany(Functions.Identity);
        }

        public IEnumerable<T> GetEquivalents(T element)
        {
            return ComputeTransitiveClosure(element, hierarchyProvider.GetChildren)
                .GetSets()
                .Where(eqSet => eqSet.Contains(element))
                .SelectMany(Functions.Identity);
        }

        private static ICollection<ISet<T>> ComputeClosure(T root, Func<T, IEnumerable<T>> expand, bool transitive)
        {
            var equivalenceSets = ComputeTransitiveClosure(root, expand)
                .GetSetsExcluding(new[] { root });

            // Direct parent-child relationships might be expressed using equivalence
            // classes, so we retain those equivalence sets that are overlapping with
            // the direct hierarchy relations.
            if (!transitive)
            {
                var directDescendants = new HashSet<T>(expand.Invoke(root));
                equivalenceSets = equivalenceSets.Where(eqSet => eqSet.Overlaps(directDescendants)).ToList();
            }

            return equivalenceSets;
        }

        private static Partition<T> ComputeTransitiveClosure(T closureRoot, Func<T, IEnumerable<T>> expand)
        {
            var equivalences = new Partition<T>();

            // invariant 1: path holds nodes ready to expand but not yet expanded, with
            // the top of the stack being closest (i.e. if we pop we get the node closest
            // to the node being processed currently).
            var path = new Stack<Common.DisjointSet.INode<T>>();

            // invariant 2: stack holds all the nodes that still need to be expanded with
            // top of the stack holding the next node to expand; path is always a subset
            // of nodes in the stack and once we are done expanding all the equivalence
            // classes involving n, all nodes in stack-path will be processed.
            var stack = new Stack<T>();

            stack.Push(closureRoot);
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                var originalSize = stack.Count;
                path.Push(equivalences.MakeSet(node));
                foreach (var yield in expand(node))
                {
                    if (equivalences.TryGetNode(yield, out var yieldNode))
                    {
                        CheckAndRegisterEquivalence(equivalences, path, yieldNode);
                    }
                    else
                    {
                        stack.Push(yield);
                    }
                }

                // we didn't include any new nodes in the stack and the only thing
                // that might have changed is whether or not we should retract
                // the top of the path stack.
                if (stack.Count == originalSize)
                {
                    path.Pop();
                }
            }

            return equivalences;
        }

        private static void CheckAndRegisterEquivalence(IUnionFind<T> equivalences, Stack<Common.DisjointSet.INode<T>> path, Common.DisjointSet.INode<T> node)
        {
            var retract = new List<Common.DisjointSet.INode<T>>();
            foreach (var onPath in path)
            { 
                if (onPath.Equals(node))
                {
                    retract.ForEach(n => equivalences.Union(n, node));
                    break;
                }
                else retract.Add(onPath);
            }
        }
    }
}
