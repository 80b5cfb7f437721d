/*
 * Holds an editable RDF-mapped entity with an IRI, extra predicate/object pairs, language-tagged
 * titles and descriptions, and links to an origin, point function types, an optional point
 * operation, state types and quality kinds. Each property reads and writes a private field, and
 * the explicit interface members hand out fresh list snapshots instead of the stored lists. Deep
 * copies run inside a CopyToEntityScope: the new object is registered first, then each linked
 * entity is copied through CopyOrReturnExistingCopy, and only then are the fields filled. All the
 * interface copy methods forward to the two typed copy methods, so copy behaviour lives in those
 * two and in CopyFromIImmutableOperationKind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;


namespace En5009062.Tag
{
  [Iri( "http://schema.cyteza.org/2023/en50090-6-2/tag#OperationKind" )]
  public class MutableOperationKind : UniqueKimInstance, IMutableOperationKind
  {
    /// <summary>
    /// Stores every argument by reference without copying, so later changes a caller makes to a
    /// passed list show through this object's properties.
    /// </summary>
    public MutableOperationKind(
      IList<(string Predicate, INode Object)> @additionalproperties,
      string @iri,
      IList<ILanguageTaggedString> @description,
      IList<ILanguageTaggedString> @title,
      global::En5009062.Tag.IOrigin @hasOrigin,
      IList<global::En5009062.Tag.IPointFunctionType> @hasPointFunctionType,
      global::En5009062.Tag.IPointOperation? @hasPointOperation,
      IList<global::En5009062.Tag.IStateType> @hasStateType,
      IList<global::En5009062.Tag.IQualityKind> @refersTo,
      IList<global::En5009062.Tag.IStateType> @relatesToStateType )
      : base()
    {
      this.additionalproperties = additionalproperties;

      this.iri = iri;

      this.description = description;

      this.title = title;

      this.hasOrigin = @hasOrigin;
      this.hasPointFunctionType = @hasPointFunctionType;
      this.hasPointOperation = @hasPointOperation;
      this.hasStateType = @hasStateType;
      this.refersTo = @refersTo;
      this.relatesToStateType = @relatesToStateType;
    }

    /// <summary>
    /// Used only by the copy methods, which create the object empty and then fill every field
    /// through the property setters.
    /// </summary>
    private MutableOperationKind() : base()
    {
    }

    /// <exclude />
    [Order( 78 )]
    [Iri( "http://iot.cyteza.org/_additionalProperties" )]
    public IList<(string, INode)> _additionalProperties
    {
      get
      {
        // Reads pass the field through NullableHelper.Required, while the setter stores whatever
        // it is given; the same pattern holds for every list property and for _iri.
        return NullableHelper.Required( this.additionalproperties, sourceLineNumber: 82 );
      }
      set
      {
        this.additionalproperties = value;
      }
    }

    /// <summary>
    /// Builds a new List on every call, so callers of the read-only view cannot change this
    /// object's list, and each access allocates a copy.
    /// </summary>
    IReadOnlyCollection<(string, INode)> Core.IThing._additionalProperties => new List<(string Predicate, INode Object)>( _additionalProperties );
    /// <exclude />
    [Order( 90 )]
    [Iri( "http://iot.cyteza.org/_iri" )]
    public string _iri
    {
      get
      {
        return NullableHelper.Required( this.iri, sourceLineNumber: 94 );
      }
      set
      {
        this.iri = value;
      }
    }

    string Core.IThing._iri => _iri;
    /// <exclude />
    [Order( 102 )]
    [Iri( "http://purl.org/dc/terms/description" )]
    [LiteralType( "http://www.w3.org/2000/01/rdf-schema#Literal" )]
    public IList<ILanguageTaggedString> Description
    {
      get
      {
        return NullableHelper.Required( this.description, sourceLineNumber: 107 );
      }
      set
      {
        this.description = value;
      }
    }

    IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Description => new List<ILanguageTaggedString>( Description );
    /// <exclude />
    [Order( 115 )]
    [Iri( "http://purl.org/dc/terms/title" )]
    [LiteralType( "http://www.w3.org/2000/01/rdf-schema#Literal" )]
    public IList<ILanguageTaggedString> Title
    {
      get
      {
        return NullableHelper.Required( this.title, sourceLineNumber: 120 );
      }
      set
      {
        this.title = value;
      }
    }

    IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Title => new List<ILanguageTaggedString>( Title );
    /// <exclude />
    [Order( 128 )]
    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/tag#hasOrigin" )]
    public global::En5009062.Tag.IOrigin HasOrigin
    {
      get
      {
        // Unlike the list properties, this getter returns the field directly with no Required
        // wrapper.
        return this.hasOrigin;
      }
      set
      {
        this.hasOrigin = value;
      }
    }

    global::En5009062.Tag.IOrigin IOperationKind.HasOrigin => HasOrigin;
    /// <exclude />
    [Order( 140 )]
    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointFunctionType" )]
    public IList<global::En5009062.Tag.IPointFunctionType> HasPointFunctionType
    {
      get
      {
        return NullableHelper.Required( this.hasPointFunctionType, sourceLineNumber: 144 );
      }
      set
      {
        this.hasPointFunctionType = value;
      }
    }

    IReadOnlyCollection<global::En5009062.Tag.IPointFunctionType> IOperationKind.HasPointFunctionType => new List<global::En5009062.Tag.IPointFunctionType>( HasPointFunctionType );
    /// <exclude />
    [Order( 152 )]
    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointOperation" )]
    public global::En5009062.Tag.IPointOperation? HasPointOperation
    {
      get
      {
        // Optional link; the copy methods keep null as null rather than copying it.
        return this.hasPointOperation;
      }
      set
      {
        this.hasPointOperation = value;
      }
    }

    global::En5009062.Tag.IPointOperation? IOperationKind.HasPointOperation => HasPointOperation;
    /// <exclude />
    [Order( 164 )]
    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/tag#hasStateType" )]
    public IList<global::En5009062.Tag.IStateType> HasStateType
    {
      get
      {
        return NullableHelper.Required( this.hasStateType, sourceLineNumber: 168 );
      }
      set
      {
        this.hasStateType = value;
      }
    }

    IReadOnlyCollection<global::En5009062.Tag.IStateType> IOperationKind.HasStateType => new List<global::En5009062.Tag.IStateType>( HasStateType );
    /// <exclude />
    [Order( 176 )]
    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/core#refersTo" )]
    public IList<global::En5009062.Tag.IQualityKind> RefersTo
    {
      get
      {
        return NullableHelper.Required( this.refersTo, sourceLineNumber: 180 );
      }
      set
      {
        this.refersTo = value;
      }
    }

    IReadOnlyCollection<global::En5009062.Tag.IQualityKind> IOperationKind.RefersTo => new List<global::En5009062.Tag.IQualityKind>( RefersTo );
    /// <exclude />
    [Order( 188 )]
    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/tag#relatesToStateType" )]
    public IList<global::En5009062.Tag.IStateType> RelatesToStateType
    {
      get
      {
        return NullableHelper.Required( this.relatesToStateType, sourceLineNumber: 192 );
      }
      set
      {
        this.relatesToStateType = value;
      }
    }

    IReadOnlyCollection<global::En5009062.Tag.IStateType> IOperationKind.RelatesToStateType => new List<global::En5009062.Tag.IStateType>( RelatesToStateType );
    public IMutableOperationKind CopyToIMutableOperationKind()
    {
      // Reads go through `that`, and writes go only to `to`.
      var that = this;
      var to = new MutableOperationKind();
      // Every linked-entity copy below uses this one scope, which `using var` disposes when the
      // method returns.
      using var scope = CopyToEntityScope.GetOrCreateScope();
      // Registering the source/copy pair before any linked entity is copied lets a lookup for this
      // source during the nested copies find `to`.
      scope.RegisterCopy( that, to );
      // Shallow list copies: the tuples, INode references and tagged strings are shared with the
      // source, and only the list objects are new.
      var additionalProperties = new List<(string Predicate, INode Object)>( that._additionalProperties );
      var iri = that._iri;
      var description = new List<ILanguageTaggedString>( that.Description );
      var title = new List<ILanguageTaggedString>( that.Title );
      // Three cases: a null origin stays null; an IMutableOrigin copies itself; any other origin
      // is cast to IImmutableOrigin and passed through InvalidOperationWhenNull before copying. In
      // each non-null case the scope decides whether to run the lambda or return a copy made
      // earlier.
      var hasOrigin = that.HasOrigin == null ? default : that.HasOrigin is IMutableOrigin hasOriginMutableOrigin ? scope.CopyOrReturnExistingCopy( that.HasOrigin, () => hasOriginMutableOrigin.CopyToIMutableOrigin() ) :
        scope.CopyOrReturnExistingCopy( that.HasOrigin, () => NullableHelper.InvalidOperationWhenNull( that.HasOrigin as IImmutableOrigin, sourceLineNumber: 224 ).CopyToIMutableOrigin() );
      // Maps each element in order, using the mutable copy method when the element is an
      // IMutablePointFunctionType and the immutable one otherwise. For a source list [a, a, b],
      // the result has three entries, and both a entries come from the scope lookup for a.
      var hasPointFunctionType = new List<IPointFunctionType>( that.HasPointFunctionType.Select( propertyToCopy => ( propertyToCopy as IMutablePointFunctionType ) == null ? scope.CopyOrReturnExistingCopy( propertyToCopy, () => NullableHelper.InvalidOperationWhenNull( propertyToCopy as IImmutablePointFunctionType, sourceLineNumber: 230 ).CopyToIMutablePointFunctionType() ) :
        scope.CopyOrReturnExistingCopy( propertyToCopy, () => (propertyToCopy as IMutablePointFunctionType)!.CopyToIMutablePointFunctionType() ) ).ToList() );
      var hasPointOperation = that.HasPointOperation == null ? default : that.HasPointOperation is IMutablePointOperation hasPointOperationMutablePointOperation ? scope.CopyOrReturnExistingCopy( that.HasPointOperation, () => hasPointOperationMutablePointOperation.CopyToIMutablePointOperation() ) :
        scope.CopyOrReturnExistingCopy( that.HasPointOperation, () => NullableHelper.InvalidOperationWhenNull( that.HasPointOperation as IImmutablePointOperation, sourceLineNumber: 239 ).CopyToIMutablePointOperation() );
      // The state types here and in RelatesToStateType go through the same scope, so a state type
      // in both lists resolves through one lookup key in each.
      var hasStateType = new List<IStateType>( that.HasStateType.Select( propertyToCopy => ( propertyToCopy as IMutableStateType ) == null ? scope.CopyOrReturnExistingCopy( propertyToCopy, () => NullableHelper.InvalidOperationWhenNull( propertyToCopy as IImmutableStateType, sourceLineNumber: 245 ).CopyToIMutableStateType() ) :
        scope.CopyOrReturnExistingCopy( propertyToCopy, () => (propertyToCopy as IMutableStateType)!.CopyToIMutableStateType() ) ).ToList() );
      // Quality kinds follow the same mutable-or-immutable test as the other list links.
      var refersTo = new List<IQualityKind>( that.RefersTo.Select( propertyToCopy => ( propertyToCopy as IMutableQualityKind ) == null ? scope.CopyOrReturnExistingCopy( propertyToCopy, () => NullableHelper.InvalidOperationWhenNull( propertyToCopy as IImmutableQualityKind, sourceLineNumber: 253 ).CopyToIMutableQualityKind() ) :
        scope.CopyOrReturnExistingCopy( propertyToCopy, () => (propertyToCopy as IMutableQualityKind)!.CopyToIMutableQualityKind() ) ).ToList() );
      var relatesToStateType = new List<IStateType>( that.RelatesToStateType.Select( propertyToCopy => ( propertyToCopy as IMutableStateType ) == null ? scope.CopyOrReturnExistingCopy( propertyToCopy, () => NullableHelper.InvalidOperationWhenNull( propertyToCopy as IImmutableStateType, sourceLineNumber: 261 ).CopyToIMutableStateType() ) :
        scope.CopyOrReturnExistingCopy( propertyToCopy, () => (propertyToCopy as IMutableStateType)!.CopyToIMutableStateType() ) ).ToList() );
      // Until these assignments `to` has no field values, even though it is already registered in
      // the scope, so the order matters: registration first, nested copies second, assignment
      // last.
      to._additionalProperties = additionalProperties;
      to._iri = iri;
      to.Description = description;
      to.Title = title;
      to.HasOrigin = hasOrigin;
      to.HasPointFunctionType = hasPointFunctionType;
      to.HasPointOperation = hasPointOperation;
      to.HasStateType = hasStateType;
      to.RefersTo = refersTo;
      to.RelatesToStateType = relatesToStateType;
      return to;
    }

    /// <summary>
    /// Conversion to the immutable form is done by ImmutableOperationKind, which reads this
    /// object's current property values.
    /// </summary>
    public IImmutableOperationKind CopyToIImmutableOperationKind()
    {
      return ImmutableOperationKind.CopyFromIMutableOperationKind( this );
    }

    /// <summary>
    /// Each explicit interface copy method forwards to CopyToIImmutableOperationKind or
    /// CopyToIMutableOperationKind, so all the inherited and union interfaces produce the same
    /// operation-kind copy.
    /// </summary>
    IImmutableTagSet IMutableTagSet.CopyToIImmutableTagSet()
    {
      return CopyToIImmutableOperationKind();
    }

    IMutableTagSet IMutableTagSet.CopyToIMutableTagSet()
    {
      return CopyToIMutableOperationKind();
    }

    /// <summary>
    /// The union interface lets an operation kind stand where either an operation kind or a quality
    /// kind is accepted; copying still yields an operation kind.
    /// </summary>
    Unions.IImmutableOperationKindOrIImmutableQualityKind Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind()
    {
      return CopyToIImmutableOperationKind();
    }

    Unions.IMutableOperationKindOrIMutableQualityKind Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind()
    {
      return CopyToIMutableOperationKind();
    }

    /// <summary>
    /// The project's own Core thing interface and the Owl thing interface below both resolve to the
    /// same typed copies.
    /// </summary>
    En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
    {
      return CopyToIImmutableOperationKind();
    }

    En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
    {
      return CopyToIMutableOperationKind();
    }

    Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
    {
      return CopyToIImmutableOperationKind();
    }

    Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
    {
      return CopyToIMutableOperationKind();
    }

    /// <summary>
    /// The generic entity copy methods return the typed copies as well, so code working through
    /// this base interface gets a full operation-kind copy.
    /// </summary>
    Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
    {
      return CopyToIImmutableOperationKind();
    }

    Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
    {
      return CopyToIMutableOperationKind();
    }

    /// <summary>
    /// Same order as CopyToIMutableOperationKind, but the source is immutable, so each linked
    /// entity has a known immutable type and its CopyToIMutable method is called directly with no
    /// type test or InvalidOperationWhenNull.
    /// </summary>
    internal static IMutableOperationKind CopyFromIImmutableOperationKind( IImmutableOperationKind copyFrom )
    {
      var to = new MutableOperationKind();
      // Nested copies started from here use this scope for their lookups.
      using var scope = CopyToEntityScope.GetOrCreateScope();
      scope.RegisterCopy( copyFrom, to );
      var additionalProperties = new List<(string Predicate, INode Object)>( copyFrom._additionalProperties );
      var iri = copyFrom._iri;
      var description = new List<ILanguageTaggedString>( copyFrom.Description );
      var title = new List<ILanguageTaggedString>( copyFrom.Title );
      // A null origin is kept as null; otherwise the scope either returns an earlier copy of this
      // origin or runs the lambda.
      var hasOrigin = copyFrom.HasOrigin == null ? default : scope.CopyOrReturnExistingCopy( copyFrom.HasOrigin, () => copyFrom.HasOrigin.CopyToIMutableOrigin() );
      // Element order is kept, and each element is copied through the scope.
      var hasPointFunctionType = new List<IPointFunctionType>( copyFrom.HasPointFunctionType.Select( propertyToCopy => scope.CopyOrReturnExistingCopy( propertyToCopy, () => propertyToCopy.CopyToIMutablePointFunctionType() ) ).ToList() );
      var hasPointOperation = copyFrom.HasPointOperation == null ? default : scope.CopyOrReturnExistingCopy( copyFrom.HasPointOperation, () => copyFrom.HasPointOperation.CopyToIMutablePointOperation() );
      var hasStateType = new List<IStateType>( copyFrom.HasStateType.Select( propertyToCopy => scope.CopyOrReturnExistingCopy( propertyToCopy, () => propertyToCopy.CopyToIMutableStateType() ) ).ToList() );
      var refersTo = new List<IQualityKind>( copyFrom.RefersTo.Select( propertyToCopy => scope.CopyOrReturnExistingCopy( propertyToCopy, () => propertyToCopy.CopyToIMutableQualityKind() ) ).ToList() );
      var relatesToStateType = new List<IStateType>( copyFrom.RelatesToStateType.Select( propertyToCopy => scope.CopyOrReturnExistingCopy( propertyToCopy, () => propertyToCopy.CopyToIMutableStateType() ) ).ToList() );
      // As in the instance copy method, fields are set only after every linked copy has been made.
      to._additionalProperties = additionalProperties;
      to._iri = iri;
      to.Description = description;
      to.Title = title;
      to.HasOrigin = hasOrigin;
      to.HasPointFunctionType = hasPointFunctionType;
      to.HasPointOperation = hasPointOperation;
      to.HasStateType = hasStateType;
      to.RefersTo = refersTo;
      to.RelatesToStateType = relatesToStateType;
      return to;
    }

    /// <summary>
    /// Backing fields for the properties above; only hasPointOperation is declared nullable,
    /// matching the optional HasPointOperation property.
    /// </summary>
    private IList<(string Predicate, INode Object)> additionalproperties;
    private string iri;
    private IList<ILanguageTaggedString> description;
    private IList<ILanguageTaggedString> title;
    private IOrigin hasOrigin;
    private IList<IPointFunctionType> hasPointFunctionType;
    private IPointOperation? hasPointOperation;
    private IList<IStateType> hasStateType;
    private IList<IQualityKind> refersTo;
    private IList<IStateType> relatesToStateType;
  }
}
