/*
 * Represents an absolute IRI as an RDF URI node that serves both dotNetRdf's parser, as an
 * IUriNode, and the reasoner's RDF and OWL model. Every instance comes from GetOrCreate, which
 * pools one node per Iri, so equality is reference identity and the hash follows the Iri. The
 * ordering operators compare the absolute URI text ordinally. Equality against blank, literal,
 * variable, graph-literal or triple nodes is always false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.Interning;
using Cyteza.Kim.Common.Rfc3987;
using VDS.RDF;
using VDS.RDF.Writing;
using VDS.RDF.Writing.Formatting;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
  internal class RDFUri : IRDFIriNode, IRDFIdentifier, IRDFNode, IEquatable<RDFUri>, IUriNode, IOWLAnnotationSubject, IOWLAnnotationObject
  {
    /// <summary>
    /// EqualityComparer.Default handles nulls first, so two nulls are equal and one null is not;
    /// otherwise it defers to Equals(RDFUri), which is reference identity.
    /// </summary>
    public static bool operator ==(RDFUri lhs, RDFUri rhs)
    {
      return EqualityComparer<RDFUri>.Default.Equals(lhs, rhs);
    }
    
    public static bool operator !=(RDFUri lhs, RDFUri rhs)
    {
      return ! EqualityComparer<RDFUri>.Default.Equals(lhs, rhs);
    }

    public static bool operator <(RDFUri lhs, RDFUri rhs)
    {
      var lhv = lhs?.Uri.AbsoluteUri ?? string.Empty;
      var rhv = rhs?.Uri.AbsoluteUri ?? string.Empty;
      return string.CompareOrdinal(lhv, rhv) < 0;
    }
    
    public static bool operator >(RDFUri lhs, RDFUri rhs)
    {
      var lhv = lhs?.Uri.AbsoluteUri ?? string.Empty;
      var rhv = rhs?.Uri.AbsoluteUri ?? string.Empty;
      return string.CompareOrdinal(lhv, rhv) > 0;
    }

    /// <summary>
    /// Identity is checked first, so two nulls or the same pooled node count as equal even though
    /// &lt; between them is false.
    /// </summary>
    public static bool operator <=(RDFUri lhs, RDFUri rhs)
    {
      return (lhs == rhs) || lhs < rhs;
    }

    public static bool operator >=(RDFUri lhs, RDFUri rhs)
    {
      return (lhs == rhs) || lhs > rhs;
    }

    /// <summary>
    /// Shared by all callers; this factory lambda is the only place the private constructor is
    /// called, which is what makes reference equality valid.
    /// </summary>
    private static readonly IInterning<Iri, RDFUri> IriToRDFUri =
      new InterningDictionary<Iri, RDFUri>(i => new RDFUri(i));
    
    public static RDFUri GetOrCreate(Iri iri)
    {
      return IriToRDFUri.GetOrAdd(iri);
    }

    private RDFUri(Iri iri)
    {
      this.Iri = iri;
      // RelativeOrAbsolute lets relative text such as foo/bar parse, so the IsAbsoluteUri test
      // below is what rejects it, and GetOrCreate then throws that ArgumentException.
      this.Uri = new Uri(iri, UriKind.RelativeOrAbsolute);

      if (!Uri.IsAbsoluteUri)
      {
        throw new ArgumentException("RDF requires URI references to be absolute.", nameof(iri));
      }
    }

    public Iri Iri { get; }

    /// <summary>
    /// Only this overload calls the visitor; the IOWLIndividual and IOWLLiteral overloads below do
    /// nothing.
    /// </summary>
    public void Accept(Action<Iri> visitor)
    {
      visitor.Invoke(Iri);
    }

    #region IOWLObject implementation

    public void Accept(Action<IOWLIndividual> visitor)
    {
    }

    public void Accept(Action<IOWLLiteral> visitor)
    {
    }

    #endregion IOWLObject implementation

    #region IHasClassesInSignature

    public IReadOnlyCollection<IOWLClass> ClassesInSignature { get; } = Array.Empty<IOWLClass>();

    public IOWLClass GetClassInSignature(Iri iri)
    {
      throw new NotImplementedException();
    }

    #endregion IHasClassesInSignature implementation

    #region IHasIndividualsInSignature

    public IEnumerable<IOWLIndividual> IndividualsInSignature { get; } = Enumerable.Empty<IOWLIndividual>();

    #endregion IHasIndividualsInSignature implementation

    #region IHasObjectPropertiesInSignature

    public IEnumerable<IOWLObjectProperty> ObjectPropertiesInSignature { get; } = Enumerable.Empty<IOWLObjectProperty>();
    
    public IOWLObjectProperty GetObjectPropertyInSignature(Iri iri)
    {
      throw new NotImplementedException();
    }

    #endregion IHasObjectPropertiesInSignature implementation

    public IOWLNamedIndividual GetNamedIndividualInSignature(Iri iri)
    {
      throw new NotImplementedException();
    }

    #region IOWLClassExpression implementation

    public bool IsTopEntity => false;

    public bool IsBottomEntity => false;

    public bool IsAnonymous => true;

    #endregion IOWLClassExpression implemenation

    #region IOWLAnonymousIndividual implementation

    public bool IsNamed => false;

    #endregion IOWLAnonymousIndividual

    /// <summary>
    /// Reference identity is enough because the pool yields one instance per Iri.
    /// </summary>
    public bool Equals(RDFUri other)
    {
      return ReferenceEquals(this, other);
    }

    public bool Equals(IRDFIdentifier other)
    {
      return Equals(other as RDFUri);
    }

    /// <summary>
    /// Any object that is not an RDFUri, including null, casts to null and compares unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      return Equals(obj as RDFUri);
    }

    // only difference when applied to _different_ classes is that Equals returns false
    // when dealing with nodes of different type
    public bool Equals(IRefNode other)
    {
      return Equals(other as RDFUri);
    }

    public bool Equals(ITripleNode other)
    {
      return false;
    }

    /// <summary>
    /// Hashing the Iri stays consistent with reference equality because equal nodes are the same
    /// instance with the same Iri.
    /// </summary>
    public override int GetHashCode()
    {
      return Iri.GetHashCode();
    }

    public override string ToString()
    {
      return Iri.ToString();
    }

    public string ToString(INodeFormatter formatter)
    {
      throw new NotImplementedException();
    }

    public string ToString(INodeFormatter formatter, TripleSegment segment)
    {
      throw new NotImplementedException();
    }

    public Uri Uri { get; }

    public NodeType NodeType => NodeType.Uri;
    
    public int CompareTo(INode other)
    {
      throw new NotImplementedException();
    }

    public int CompareTo(IBlankNode other)
    {
      throw new NotImplementedException();
    }

    public int CompareTo(IGraphLiteralNode other)
    {
      throw new NotImplementedException();
    }

    public int CompareTo(ILiteralNode other)
    {
      throw new NotImplementedException();
    }

    public int CompareTo(IUriNode other)
    {
      throw new NotImplementedException();
    }

    public int CompareTo(IVariableNode other)
    {
      throw new NotImplementedException();
    }

    public int CompareTo(IRefNode other)
    {
      throw new NotImplementedException();
    }

    public int CompareTo(ITripleNode other)
    {
      throw new NotImplementedException();
    }

    public bool Equals(INode other)
    {
      return Equals(other as RDFUri);
    }

    /// <summary>
    /// Blank, graph-literal, literal and variable nodes are never equal to a URI node, so these
    /// overloads return false without a cast.
    /// </summary>
    public bool Equals(IBlankNode other)
    {
      return false;
    }

    public bool Equals(IGraphLiteralNode other)
    {
      return false;
    }

    public bool Equals(ILiteralNode other)
    {
      return false;
    }

    public bool Equals(IUriNode other)
    {
      return Equals(other as RDFUri);
    }

    public bool Equals(IVariableNode other)
    {
      return false;
    }

    public bool Equals(IRDFNode other)
    {
      return Equals(other as RDFUri);
    }
  }
}
