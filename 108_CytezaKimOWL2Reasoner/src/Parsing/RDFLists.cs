/*
 * Rebuilds RDF collections from rdf:first and rdf:rest triples so later parsers can read a list as
 * a sequence of nodes. Parse indexes every rdf:first value, then pairs each rdf:rest with the head
 * of the same node into a cons cell. GetList walks the cells from a starting node to rdf:nil and
 * caches the result per starting node.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common.Rfc3987;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;
using PredefinedVocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal class RDFLists
    {
        private readonly struct ConsCell
        {
            public ConsCell(IRDFNode head, IRDFIdentifier tail)
            {
                Head = head;
                Tail = tail;
            }

            public IRDFNode Head { get; }

            public IRDFIdentifier Tail { get; }

            public override string ToString()
            {
                return $"({Head}, {Tail})";
            }
        }

        private class RDFParser
        {
            /// <summary>
            /// Maps a list node to its rdf:first value; Add throws if one node has two rdf:first
            /// triples.
            /// </summary>
            private readonly Dictionary<IRDFIdentifier, IRDFNode> heads = new Dictionary<IRDFIdentifier, IRDFNode>();
            private readonly Dictionary<IRDFIdentifier, ConsCell> cells = new Dictionary<IRDFIdentifier, ConsCell>();

            public IReadOnlyDictionary<IRDFIdentifier, ConsCell> Cells => cells;

            public void Parse(IndexedStatements indexedStatements)
            {
                indexedStatements.ApplyWithPredicate(RDFFirst, IndexHeads);
                // The rest pass must follow the first pass, since AddConsCells looks up heads
                // indexed by IndexHeads.
                indexedStatements.ApplyWithPredicate(RDFRest, AddConsCells);
            }

            private bool IndexHeads(IRDFIdentifier list, IRDFNode first)
            {
                heads.Add(list, first);
                return true;
            }

            private bool AddConsCells(IRDFIdentifier list, IRDFNode rest)
            {
                // A literal rest cannot continue a list, and a node with no rdf:first has no head,
                // so in both cases false is returned and no cell is made.
                if (!(rest is IRDFIdentifier tail))
                {
                    return false;
                }
                if (!heads.TryGetValue(list, out IRDFNode head))
                {
                    return false;
                }
                cells.Add(list, new ConsCell(head, tail));
                return true;
            }
        }

        private static readonly Iri RDFFirst = PredefinedVocabularies.Iri(RDF.first);

        private static readonly Iri RDFRest = PredefinedVocabularies.Iri(RDF.rest);

        private static readonly RDFUri RDFNil = RDFUri.GetOrCreate(PredefinedVocabularies.Iri(RDF.nil));

        private readonly RDFParser rdfParser = new RDFParser();

        private readonly Dictionary<IRDFIdentifier, IReadOnlyList<IRDFNode>> lists = new Dictionary<IRDFIdentifier, IReadOnlyList<IRDFNode>>();

        public void Parse(IndexedStatements indexedStatements)
        {
            rdfParser.Parse(indexedStatements);
        }

        public bool GetList(IRDFIdentifier identifier, out IEnumerable<IRDFNode> list)
        {
            // False means the node starts no known cons cell, so it is not treated as a list.
            if (!rdfParser.Cells.TryGetValue(identifier, out ConsCell consCell))
            {
                list = null;
                return false;
            }
            if (lists.TryGetValue(identifier, out IReadOnlyList<IRDFNode> cachedList))
            {
                list = cachedList;
                return true;
            }
            var result = new List<IRDFNode>
            {
                consCell.Head
            };
            var visited = new HashSet<IRDFIdentifier> { identifier };
            // Stops at rdf:nil, at a node already seen (a cycle), or at a tail with no cell, and
            // the list collected so far is kept and cached either way. For example, _:a (first x,
            // rest _:b) and _:b (first y, rest rdf:nil) give [x, y]; if _:b's rest pointed back to
            // _:a, _:a is already in visited and the walk also ends with [x, y].
            while (!RDFNil.Equals(consCell.Tail))
            {
                if (!visited.Add(consCell.Tail) || !rdfParser.Cells.TryGetValue(consCell.Tail, out consCell))
                {
                    break;
                }
                result.Add(consCell.Head);
            }
            lists.Add(identifier, result);
            list = result;
            return true;
        }
    }
}
