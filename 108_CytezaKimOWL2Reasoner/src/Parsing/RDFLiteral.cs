/*
 * Holds a literal's text, optional language tag and datatype IRI, and lets both the reasoner and
 * the RDF library treat it as a literal node. Two literals are equal when their text, language and
 * datatype IRI all match. The hash uses only the text, so equal literals always hash alike.
 * Ordering and formatter-based printing throw NotSupportedException. Of the visitor hooks, only
 * the literal visitor is ever called.
 */
using System;
using System.Collections.Generic;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Vocabularies.Predefined;
using static Cyteza.Kim.OWL2Reasoner.DataTypes.Interned;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal class RDFLiteral : OWLObject, IRDFNode, IOWLLiteral, VDS.RDF.ILiteralNode
    {
        private readonly Iri datatype;

        public string Value { get; }

        public string Language { get; }

        public IOWLDatatype Datatype { get; }

        //ILiteralNode
        public Uri DataType => new Uri(datatype);

        /// <summary>
        /// The raw IRI is kept for DataTypeIri, while Datatype ends up holding the object returned
        /// by Datatypes.GetOrAdd; ValueEquals compares that object's Iri.
        /// </summary>
        public RDFLiteral(string value, string language, Iri datatype)
        {
            Value = value;
            Language = language;
            this.datatype = datatype;
            Datatype = new OWLDatatype(datatype);
            Datatype = Datatypes.GetOrAdd(datatype);
        }

        /// <summary>
        /// When no datatype is given, the literal gets the RDF Literal IRI from the predefined
        /// vocabularies, whether or not a language is passed.
        /// </summary>
        public RDFLiteral(string value, string language = null)
            : this(value, language, Cyteza.Kim.Vocabularies.Predefined.Vocabularies.Iri(Cyteza.Kim.Vocabularies.Predefined.Vocabularies.RDFS.Literal))
        {
        }

        public RDFLiteral(string value, Iri datatype)
            : this(value, null, datatype)
        { }

        //IRdfNode
        public Iri DataTypeIri => datatype;

        //ILiteralNode
        public VDS.RDF.NodeType NodeType => VDS.RDF.NodeType.Literal;
        /// <summary>
        /// A null language shows as empty here, but ValueEquals compares the stored Language, so
        /// ("5", null) and ("5", "") with the same datatype are not equal.
        /// </summary>
        public string LanguageTag => Language ?? string.Empty;

        /// <summary>
        /// Every CompareTo overload throws, so these nodes can't be sorted or used where the RDF
        /// library needs ordering.
        /// </summary>
        public int CompareTo(VDS.RDF.INode other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(VDS.RDF.IBlankNode other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(VDS.RDF.IGraphLiteralNode other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(VDS.RDF.ILiteralNode other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(VDS.RDF.IUriNode other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(VDS.RDF.IVariableNode other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(VDS.RDF.IRefNode other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(VDS.RDF.ITripleNode other)
        {
            throw new NotSupportedException();
        }

        public override bool Equals(object obj)
        {
            // Any object that is not an RDFLiteral casts to null and so compares false in
            // ValueEquals.
            return Equals(obj as RDFLiteral);
        }

        public bool Equals(IRDFNode other)
        {
            return Equals(other as RDFLiteral);
        }
        public bool Equals(RDFLiteral other)
        {
            return ReferenceEquals(this, other) || ValueEquals(other);
        }

        public bool Equals(VDS.RDF.INode other)
        {
            return Equals(other as RDFLiteral);
        }

        /// <summary>
        /// Blank, graph, URI, variable, ref and triple nodes are never equal to a literal.
        /// </summary>
        public bool Equals(VDS.RDF.IBlankNode other)
        {
            return false;
        }

        public bool Equals(VDS.RDF.IGraphLiteralNode other)
        {
            return false;
        }

        /// <summary>
        /// Only literals of this class can match; any other ILiteralNode implementation gives
        /// false, even with the same text.
        /// </summary>
        public bool Equals(VDS.RDF.ILiteralNode other)
        {
            return Equals(other as RDFLiteral);
        }

        public bool Equals(VDS.RDF.IUriNode other)
        {
            return false;
        }

        public bool Equals(VDS.RDF.IVariableNode other)
        {
            return false;
        }

        public bool Equals(VDS.RDF.IRefNode other)
        {
            return false;
        }

        public bool Equals(VDS.RDF.ITripleNode other)
        {
            return false;
        }

        public string ToString(VDS.RDF.Writing.Formatting.INodeFormatter formatter)
        {
            throw new NotSupportedException();
        }

        public string ToString(VDS.RDF.Writing.Formatting.INodeFormatter formatter, VDS.RDF.Writing.TripleSegment segment)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Hashing the text alone stays consistent with ValueEquals, which requires equal text.
        /// </summary>
        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        /// <summary>
        /// A literal has no IRI and is no individual, so these two visitors are never invoked.
        /// </summary>
        public void Accept(Action<Iri> visitor)
        {
            //NOOP
        }

        public void Accept(Action<IOWLIndividual> visitor)
        {
            //NOOP
        }

        public void Accept(Action<IOWLLiteral> visitor)
        {
            visitor(this);
        }

        private bool ValueEquals(RDFLiteral other)
        {
            // Strings are compared ordinally and case-sensitively, so the language tags "en" and
            // "EN" differ.
            return other != null
                    && EqualityComparer<string>.Default.Equals(Value, other.Value)
                    && EqualityComparer<string>.Default.Equals(Language, other.Language)
                    && Datatype.Iri == other.Datatype.Iri;
        }
    }
}
