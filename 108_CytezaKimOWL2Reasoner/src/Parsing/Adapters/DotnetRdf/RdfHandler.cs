/*
 * Serves the dotNetRdf parser as both node factory and triple sink, so each parsed triple is built
 * from the reasoner's own node types and forwarded to an IRDFConsumer. URI nodes, blank nodes and
 * literals are interned, and the literal caches and blank counter are static, so every handler and
 * thread shares them. StartRdf and EndRdf bracket the statements with StartModel on the file's Iri
 * and EndModel. Base URI and namespace declarations are accepted but not recorded.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Cyteza.Kim.Common.Rfc3987;
using VDS.RDF;
using VDS.RDF.Parsing.Handlers;
using VDS.RDF.Writing.Formatting;
using Cyteza.Kim.Common.Interned;

namespace Cyteza.Kim.OWL2Reasoner.Parsing.Adapters.DotnetRdf
{
  // adapt the dotNetRdf parser output to the reasoner's RDF model
  internal sealed class RDFHandler : IRdfHandler, INodeFactory
  {
    private static class BlankNodeFactory
    {
      /// <summary>
      /// Shared by both factory paths; Interlocked.Increment makes each call return a distinct
      /// number even across concurrent parses, starting at 1 since the field starts at 0.
      /// </summary>
      private static int counter;

      public static RDFBlank Next()
      {
        return RDFBlank.GetOrCreate(Interlocked.Increment(ref counter));
      }

      internal static IBlankNode Create(string nodeId)
      {
        // The label goes to RDFBlank.GetOrCreate together with a callback that draws from the same
        // counter, so labelled and unlabelled blank nodes use one numbering sequence.
        return RDFBlank.GetOrCreate(nodeId, () =>
        {
          return Interlocked.Increment(ref counter);
        });
      }
    }

    private static class LiteralNodeFactory
    {
      /// <summary>
      /// Creates a Literal Node without specifying Language or Datatype (unless specified in the Literal Value syntax).
      /// </summary>
      /// <param name="value">String value of the literal.</param>
      public static RDFLiteral Create(string value)
      {
        // ConcurrentDictionary.GetOrAdd may run the factory more than once under contention, but
        // only one stored instance is ever returned for a given value.
        return LiteralCache.GetOrAdd(value, v => new RDFLiteral(v));
      }

      /// <summary>
      /// Creates a Literal Node with an optional Language Specifier.
      /// </summary>
      /// <param name="value">String value of the literal.</param>
      /// <param name="language">Language specifier for the literal, specify null to not use this.</param>
      public static RDFLiteral Create(string value, string language)
      {
        // The tuple key compares both parts with ordinal, case-sensitive string equality, so
        // "a"@en and "a"@EN get separate nodes; a null language is a valid key part.
        return LiteralWithLanguageCache.GetOrAdd((value, language), vl => new RDFLiteral(vl.Value, vl.Language));
      }

      /// <summary>
      /// Creates a Literal Node with a Datatype.
      /// </summary>
      /// <param name="value">String value of the literal.</param>
      /// <param name="datatype">Datatype URI for the literal.</param>
      public static RDFLiteral Create(string value, Iri datatype)
      {
        return LiteralWithDatatypeCache.GetOrAdd((value, datatype), vd => new RDFLiteral(vd.Value, vd.Datatype));
      }
    }

    /// <summary>
    /// This exists because we never expect literals to have collisions: i.e. even <code>&quot;a&quot;</code> and
    /// <code>&quot;a&quot;@en</code> and <code>&quot;a&quot;^^&lt;xsd:string&gt;</code> are different literals.
    /// </summary>
    private static readonly ConcurrentDictionary<string, RDFLiteral> LiteralCache = new();

    /// <summary>
    /// Static like the other caches, so a literal made by one handler is reused by every later
    /// handler.
    /// </summary>
    private static readonly ConcurrentDictionary<(string Value, string Language), RDFLiteral> LiteralWithLanguageCache
      = new();

    private static readonly ConcurrentDictionary<(string Value, Iri Datatype), RDFLiteral> LiteralWithDatatypeCache =
      new();

    private readonly Iri physicalUri;

    private readonly IriFactory iriFactory;

    private readonly IRDFConsumer consumer;

    private readonly ConcurrentDictionary<string, RDFBlank> blankNodes = new();

    /// <summary>
    /// Resolves the path text to an Iri through Iris.GetOrAdd before delegating.
    /// </summary>
    public RDFHandler(string physicalUri, IRDFConsumer consumer)
      : this(Iris.GetOrAdd(physicalUri), consumer)
    {
    }

    public RDFHandler(Iri physicalUri, IRDFConsumer consumer)
    {
      this.physicalUri = physicalUri;
      this.consumer  = consumer;
      this.iriFactory = new IriFactory();
    }

    /// <summary>
    /// Tells the parser this handler never drops data or ends parsing early.
    /// </summary>
    public bool AcceptsAll => true;

    /// <summary>
    /// NOT IMPLEMENTED
    /// </summary>
    public INamespaceMapper NamespaceMap => throw new NotImplementedException();

    /// <summary>
    /// NOT IMPLEMENTED
    /// </summary>
    public Uri BaseUri
    {
      get => throw new NotImplementedException();
      set => throw new NotImplementedException();
    }

    /// <summary>
    /// NOT IMPLEMENTED
    /// </summary>
    public bool NormalizeLiteralValues
    {
      get => throw new NotImplementedException();
      set => throw new NotImplementedException();
    }

    /// <summary>
    /// Gets/Sets the Language Tag Validation mode that parsers will use
    /// </summary>
    /// <remarks>
    /// Defaults to <see cref="LanguageTagValidationMode.None"/> which means no validation will be performed, while other modes enable validation at varying levels of strictness with the lax mode providing best effort syntactic validation/normalization and strict mode providing full syntactic + semantic validation/normalization
    /// </remarks>
    public LanguageTagValidationMode LanguageTagValidation { get => LanguageTagValidationMode.None; set => throw new NotImplementedException(); }

    /// <summary>
    /// Property for setting and getting the UriFactory to be used by parsers.
    /// </summary>
    public IUriFactory UriFactory
    {
      get => iriFactory;
      set => throw new NotImplementedException();
    }

    /// <summary>
    /// dotNetRdf calls this before the first triple and EndRdf after the last, passing whether
    /// parsing succeeded.
    /// </summary>
    public void StartRdf()
    {
      consumer.StartModel(physicalUri);
    }

    public void EndRdf(bool ok)
    {
      consumer.EndModel(ok);
    }

    /// <summary>
    /// Returning false here would stop the parser, so declarations are acknowledged and otherwise
    /// ignored.
    /// </summary>
    public bool HandleBaseUri(Uri baseUri) => true;

    public bool HandleNamespace(string prefix, Uri namespaceUri) => true;

    public bool HandleTriple(Triple triple)
    {
      return HandleTriple(triple.Subject, triple.Predicate, triple.Object);
    }

    public bool HandleQuad(Triple t, IRefNode graph)
    {
      throw new NotImplementedException();
    }

    private bool HandleTriple(INode subjectNode, INode predicateNode, INode objectNode)
    {
      // The casts hold only for nodes built by this factory: a subject that is not IRDFIdentifier
      // or a predicate that is not RDFUri throws InvalidCastException. Always returning true keeps
      // the parser going.
      consumer.Statement(
        (IRDFIdentifier) subjectNode, (RDFUri) predicateNode, (IRDFNode) objectNode);
      return true;
    }

    public ITripleNode CreateTripleNode(Triple triple)
    {
      throw new NotImplementedException();
    }

    public string GetNextBlankNodeID()
    {
      throw new NotImplementedException();
    }

    public Uri ResolveQName(string qName)
    {
      throw new NotImplementedException();
    }

    public IBlankNode CreateBlankNode()
    {
      return BlankNodeFactory.Next();
    }

    public IBlankNode CreateBlankNode(string nodeId)
    {
      return blankNodes.GetOrAdd(nodeId, _ => BlankNodeFactory.Next());
    }

    public IGraphLiteralNode CreateGraphLiteralNode()
    {
      throw new NotImplementedException();
    }

    public IGraphLiteralNode CreateGraphLiteralNode(IGraph subgraph)
    {
      throw new NotImplementedException();
    }

    public ILiteralNode CreateLiteralNode(string literal, Uri datatype)
    {
      // The datatype URI becomes an Iri by its text, so xsd:integer literals with the same lexical
      // form share one node.
      return LiteralNodeFactory.Create(literal, datatype: UriToIri(datatype));
    }

    public ILiteralNode CreateLiteralNode(string literal)
    {
      return LiteralNodeFactory.Create(literal);
    }

    public ILiteralNode CreateLiteralNode(string literal, string langspec)
    {
      return LiteralNodeFactory.Create(literal, language: langspec);
    }

    public IUriNode CreateUriNode(Uri uri)
    {
      // A relative URI makes the RDFUri constructor throw ArgumentException, which surfaces from
      // here into the parser.
      return RDFUri.GetOrCreate(UriToIri(uri));
    }

    private static Iri UriToIri(Uri uri)
    {
      // Uri.OriginalString keeps the text as given, so percent-encoded characters stay encoded.
      return new Iri(uri.OriginalString);
    }

    public IUriNode CreateUriNode(string qName)
    {
      throw new NotImplementedException();
    }

    public IUriNode CreateUriNode()
    {
      throw new NotImplementedException();
    }

    public IVariableNode CreateVariableNode(string varname)
    {
      throw new NotImplementedException();
    }
  }
}
