/*
 * Represents anonymous RDF nodes as interned objects keyed by an integer, so nodes with the same
 * number are one instance and compare, hash and print by that number. Nodes are obtained only
 * through GetOrCreate: the string overload maps a source label to a number, drawing a new number
 * from the caller's delegate only for unseen labels, then the integer overload returns the cached
 * instance for that number. Both tables are static and shared by all threads, so a label keeps its
 * number across every parse in the process.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using VDS.RDF;
using VDS.RDF.Writing;
using VDS.RDF.Writing.Formatting;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal class RDFBlank : IRDFIdentifier, IEquatable<RDFBlank>, IBlankNode
    {
        /// <summary>
        /// Sole state of a node: equality, hash code, ordering and both string forms all derive
        /// from this number.
        /// </summary>
        private readonly int identifier;
        
        /// <summary>
        /// Private so that every instance comes from the cache, which keeps one object per number.
        /// </summary>
        private RDFBlank(int identifier)
        {
            this.identifier = identifier;
        }
        
        #region Blank node concurrent cache
        /// <summary>
        /// Nothing here removes entries, so every node created stays reachable for the life of the
        /// process.
        /// </summary>
        private static readonly ConcurrentDictionary<int, RDFBlank> FactoryCache = new ConcurrentDictionary<int, RDFBlank>();
        /// <summary>
        /// Labels are global, not per document: the same label seen in two inputs resolves to the
        /// same number and node.
        /// </summary>
        private static readonly ConcurrentDictionary<string, int> StringToInt = new ConcurrentDictionary<string, int>();
        #endregion

        public string InternalID => identifier.ToString(CultureInfo.InvariantCulture);
        
        public NodeType NodeType => NodeType.Blank;
        
        /// <summary>
        /// The default comparer handles nulls before calling Equals, so two nulls are equal and
        /// null against a node is unequal.
        /// </summary>
        public static bool operator ==(RDFBlank lhs, RDFBlank rhs) { return EqualityComparer<RDFBlank>.Default.Equals(lhs, rhs); }
        public static bool operator !=(RDFBlank lhs, RDFBlank rhs) { return ! (lhs == rhs); }
        /// <summary>
        /// These use lifted int? comparison, so any null operand yields false; for example both
        /// null &lt; node 3 and null &gt;= node 3 are false.
        /// </summary>
        public static bool operator <(RDFBlank lhs, RDFBlank rhs) { return lhs?.identifier < rhs?.identifier; }
        public static bool operator >(RDFBlank lhs, RDFBlank rhs) { return lhs?.identifier > rhs?.identifier; }
        public static bool operator <=(RDFBlank lhs, RDFBlank rhs) { return lhs?.identifier <= rhs?.identifier; }
        public static bool operator >=(RDFBlank lhs, RDFBlank rhs) { return lhs?.identifier >= rhs?.identifier; }
        
        public static RDFBlank GetOrCreate(int identifier)
        {
            // Under a race the factory may run twice for one number, but only one instance is
            // stored and every caller gets that one.
            return FactoryCache.GetOrAdd(identifier, i => new RDFBlank(i));
        }
        
        public static IBlankNode GetOrCreate(string nodeId, Func<int> nextIdentifier)
        {
            // The delegate runs only when the label is new; for example, the first "b1" draws 7
            // and later "b1" lookups return node 7 without drawing. Concurrent first lookups of
            // one label may each draw a number, and only the stored one is used.
            return GetOrCreate(StringToInt.GetOrAdd(nodeId, _ => nextIdentifier.Invoke()));
        }
        
        #region IEquatable<RDFBlank> implementation
        /// <summary>
        /// A null argument makes the lifted comparison false.
        /// </summary>
        public bool Equals(RDFBlank other) { return identifier == other?.identifier; }
        
        /// <summary>
        /// Identifiers of any other kind become null here and so compare unequal.
        /// </summary>
        public bool Equals(IRDFIdentifier other) { return Equals(other as RDFBlank); }
        #endregion

        #region Overrides of Object
        public override bool Equals(object obj) { return Equals(obj as RDFBlank); }

        /// <summary>
        /// An int's hash is its own value, matching Equals on the identifier.
        /// </summary>
        public override int GetHashCode() { return identifier.GetHashCode(); }

        public override string ToString() { return identifier.ToString(CultureInfo.InvariantCulture); }
        #endregion

        #region Implementation of INode
        public string ToString(INodeFormatter formatter) { throw new NotImplementedException(); }

        public string ToString(INodeFormatter formatter, TripleSegment segment) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in INode>
        public int CompareTo(INode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in IBlankNode>
        public int CompareTo(IBlankNode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in IGraphLiteralNode>
        public int CompareTo(IGraphLiteralNode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in ILiteralNode>
        public int CompareTo(ILiteralNode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in IUriNode>
        public int CompareTo(IUriNode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in IVariableNode>
        public int CompareTo(IVariableNode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in IRefNode>
        public int CompareTo(IRefNode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IComparable<in ITripleNode>
        public int CompareTo(ITripleNode other) { throw new NotImplementedException(); }
        #endregion

        #region Implementation of IEquatable<INode>
        /// <summary>
        /// True only for another RDFBlank with the same number; other blank node implementations
        /// never match.
        /// </summary>
        public bool Equals(INode other) { return Equals(other as RDFBlank); }
        #endregion

        #region Implementation of IEquatable<IBlankNode>
        public bool Equals(IBlankNode other) { return Equals(other as RDFBlank); }
        #endregion

        #region Implementation of IEquatable<IRefNode>
        public bool Equals(IRefNode other) { return Equals(other as RDFBlank); }
        #endregion

        #region Implementation of IEquatable<ITripleNode>
        /// <summary>
        /// This and the following overloads for non-blank node kinds always return false.
        /// </summary>
        public bool Equals(ITripleNode other) { return false; }
        #endregion

        #region Implementation of IEquatable<IGraphLiteralNode>
        public bool Equals(IGraphLiteralNode other) { return false; }
        #endregion

        #region Implementation of IEquatable<ILiteralNode>
        public bool Equals(ILiteralNode other) { return false; }
        #endregion

        #region Implementation of IEquatable<IUriNode>
        public bool Equals(IUriNode other) { return false; }
        #endregion

        #region Implementation of IEquatable<IVariableNode>
        public bool Equals(IVariableNode other) { return false; }
        #endregion

        #region Implementation of IEquatable<IRDFNode>
        public bool Equals(IRDFNode other) { return Equals(other as RDFBlank); }
        #endregion
    }
}
