/*
 * ImmutableOperationKind holds one operation-kind entity: its IRI, language-tagged descriptions
 * and titles, extra property/RDF-node pairs, and references to an origin, point function types, a
 * point operation, state types and quality kinds. All of these are exposed through read-only
 * properties whose setters are private. The public constructor stores the values it is given. The
 * private constructor is used by the two copy paths instead. CopyToIImmutableOperationKind copies
 * from this instance and CopyFromIMutableOperationKind copies from a mutable one. Both paths
 * create an empty instance, register it in a CopyToEntityScope, copy the referenced entities
 * through that scope, and only then assign every property. The explicit interface methods near the
 * end forward to one of the two concrete copy methods.
 */
#pragma warning disable 108, 1591

namespace En5009062.Tag
{
    using global::Cyteza.Kim.Common;
    using global::Cyteza.Kim.Kim;
    using global::Cyteza.Kim.Kim.AttributeAnnotations;
    using global::Cyteza.Kim.Kim.Predefined;
    using global::Cyteza.Kim.Common.TaggedString.Interfaces;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using VDS.RDF;
    
    /// <summary>
    /// Indicates what kind of operation that is carried out either by a device or by a client.
    /// <para>
    /// Entity represented by <c>http://schema.cyteza.org/2023/en50090-6-2/tag#OperationKind</c> in KIM.
    /// </para>
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#OperationKind")]
    public class ImmutableOperationKind : UniqueKimInstance, En5009062.Tag.IImmutableOperationKind
    {
        /// <summary>
        /// The constructor keeps the caller's collection and entity objects as they are. The copy
        /// methods instead wrap freshly built lists.
        /// </summary>
        public ImmutableOperationKind(
                    IReadOnlyCollection<(string PropertyUri, INode Value)> additionalproperties, 
                    string iri, 
                    IReadOnlyCollection<ILanguageTaggedString> description, 
                    IReadOnlyCollection<ILanguageTaggedString> title, 
                    IImmutableOrigin hasOrigin, 
                    IReadOnlyCollection<IImmutablePointFunctionType> hasPointFunctionType, 
                    IImmutablePointOperation hasPointOperation, 
                    IReadOnlyCollection<IImmutableStateType> hasStateType, 
                    IReadOnlyCollection<IImmutableQualityKind> refersTo, 
                    IReadOnlyCollection<IImmutableStateType> relatesToStateType)
        {
            this.additionalproperties = additionalproperties;
            this.description = description;
            this.hasOrigin = hasOrigin;
            this.hasPointFunctionType = hasPointFunctionType;
            this.hasPointOperation = hasPointOperation;
            this.hasStateType = hasStateType;
            this.relatesToStateType = relatesToStateType;
            this.refersTo = refersTo;
            this.iri = iri;
            this.title = title;
        }

        /// <summary>
        /// The getter routes the backing field through NullableHelper.Required. The private setter
        /// is only reached from the copy methods in this class.
        /// </summary>
        [Order(78)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties { get { return NullableHelper.Required<IReadOnlyCollection<(string, INode)>>(additionalproperties, null, 82); }  private set { additionalproperties = value; } }
			
        [Order(87)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get { return NullableHelper.Required<string>(iri, null, 91); }  private set { iri = value; } }
			
        /// <summary>
        /// A textual explanation of a resource
        /// </summary>
        [Order(96)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description { get { return NullableHelper.Required<IReadOnlyCollection<ILanguageTaggedString>>(description, null, 101); }  private set { description = value; } }
			
        /// <summary>
        /// The title of a resource in the form of a sentence, a headline or a name (A name given to the resource)
        /// </summary>
        [Order(106)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title { get { return NullableHelper.Required<IReadOnlyCollection<ILanguageTaggedString>>(title, null, 111); }  private set { title = value; } }
			
        /// <summary>
        /// HasOrigin returns its field directly, without the Required wrapper used by the
        /// collection properties. That is why both copy methods test it for null before copying it.
        /// </summary>
        [Order(116)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasOrigin")]
        public IImmutableOrigin HasOrigin { get { return hasOrigin; }  private set { hasOrigin = value; } }
			
        /// <summary>
        /// This satisfies IOperationKind. It returns the same immutable origin object, typed as the
        /// read-only IOrigin.
        /// </summary>
        IOrigin IOperationKind.HasOrigin { get { return HasOrigin; } }
        /// <summary>
        /// A function type applicable to an operation kind.
        /// </summary>
        [Order(128)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointFunctionType")]
        public IReadOnlyCollection<IImmutablePointFunctionType> HasPointFunctionType { get { return NullableHelper.Required<IReadOnlyCollection<IImmutablePointFunctionType>>(hasPointFunctionType, null, 132); }  private set { hasPointFunctionType = value; } }
			
        /// <summary>
        /// The same collection object is returned. Its type converts to
        /// IReadOnlyCollection&lt;IPointFunctionType&gt; through the covariance of
        /// IReadOnlyCollection&lt;out T&gt;, so no copy is made.
        /// </summary>
        IReadOnlyCollection<IPointFunctionType> IOperationKind.HasPointFunctionType { get { return HasPointFunctionType; } }
        /// <summary>
        /// HasPointOperation is single-valued and unwrapped like HasOrigin, so it can also be null.
        /// The copy methods check for that.
        /// </summary>
        [Order(140)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointOperation")]
        public IImmutablePointOperation HasPointOperation { get { return hasPointOperation; }  private set { hasPointOperation = value; } }
			
        IPointOperation IOperationKind.HasPointOperation { get { return HasPointOperation; } }
        /// <summary>
        /// Indicates which state should be returned by any write statement, as a response message should return the same data format as the written data.
        /// </summary>
        [Order(152)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasStateType")]
        public IReadOnlyCollection<IImmutableStateType> HasStateType { get { return NullableHelper.Required<IReadOnlyCollection<IImmutableStateType>>(hasStateType, null, 156); }  private set { hasStateType = value; } }
			
        /// <summary>
        /// HasStateType and RelatesToStateType share the element type IImmutableStateType. They are
        /// still separate collections and are copied independently.
        /// </summary>
        IReadOnlyCollection<IStateType> IOperationKind.HasStateType { get { return HasStateType; } }
        /// <summary>
        /// Applicable dynamic state types for this operation kind.
        /// </summary>
        [Order(176)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#relatesToStateType")]
        public IReadOnlyCollection<IImmutableStateType> RelatesToStateType { get { return NullableHelper.Required<IReadOnlyCollection<IImmutableStateType>>(relatesToStateType, null, 180); }  private set { relatesToStateType = value; } }
			
        IReadOnlyCollection<IStateType> IOperationKind.RelatesToStateType { get { return RelatesToStateType; } }
        /// <summary>
        /// Quality kind like UniformTime quality kind
        /// </summary>
        [Order(164)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#refersTo")]
        public IReadOnlyCollection<IImmutableQualityKind> RefersTo { get { return NullableHelper.Required<IReadOnlyCollection<IImmutableQualityKind>>(refersTo, null, 168); }  private set { refersTo = value; } }
			
        IReadOnlyCollection<IQualityKind> IOperationKind.RefersTo { get { return RefersTo; } }
        /// <summary>
        /// The tuple element names PropertyUri and Value exist only on this field's type. The
        /// public property exposes an unnamed (string, INode) tuple, and the two types are the
        /// same, so assignments work either way.
        /// </summary>
        private IReadOnlyCollection<(string PropertyUri, INode Value)> additionalproperties;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IImmutableOrigin hasOrigin;
        private IReadOnlyCollection<IImmutablePointFunctionType> hasPointFunctionType;
        private IImmutablePointOperation hasPointOperation;
        private IReadOnlyCollection<IImmutableStateType> hasStateType;
        private IReadOnlyCollection<IImmutableStateType> relatesToStateType;
        private IReadOnlyCollection<IImmutableQualityKind> refersTo;
        private string iri;
        private IReadOnlyCollection<ILanguageTaggedString> title;
        
        /// <summary>
        /// This constructor leaves every field null. It is only used by the copy methods, which set
        /// all ten properties before returning the instance.
        /// </summary>
        private ImmutableOperationKind() {}
        
        
        /// <summary>
        /// This makes an immutable copy of this instance. Lists are rebuilt, and referenced
        /// entities are copied through the shared scope rather than copied directly.
        /// </summary>
        public IImmutableOperationKind CopyToIImmutableOperationKind()
        {
            var copyFrom = this;
            var result = new ImmutableOperationKind();
            // The using declaration disposes the scope when the method returns, after all nested
            // copies have run.
            using var copyToEntityScope = CopyToEntityScope.GetOrCreateScope();
            // Registration happens before any referenced entity is copied. The pairing of this
            // source with result is therefore already in the scope while the nested copies below
            // run.
            copyToEntityScope.RegisterCopy(copyFrom, result);
            // ToList snapshots the current pairs into a new list. The INode objects inside the
            // tuples are still the same references as in the source.
            var _additionalProperties = new ReadOnlyCollection<(string, global::VDS.RDF.INode)>(copyFrom._additionalProperties.ToList());
            var _iri = copyFrom._iri;
            var description = new ReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description.ToList());
            var title = new ReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title.ToList());
            // A method group is passed, not a call. CopyToIImmutableOrigin runs only if
            // CopyOrReturnExistingCopy chooses to invoke it.
            var hasOrigin = copyFrom.HasOrigin == null ? null : copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IImmutableOrigin, En5009062.Tag.IImmutableOrigin>(copyFrom.HasOrigin, copyFrom.HasOrigin.CopyToIImmutableOrigin);
            // Select is lazy, and ToList forces every element to be processed now, while the scope
            // is still open. Without ToList, the copies would run later, after the scope has been
            // disposed.
            var hasPointFunctionType = new ReadOnlyCollection<En5009062.Tag.IImmutablePointFunctionType>(copyFrom.HasPointFunctionType.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IImmutablePointFunctionType, En5009062.Tag.IImmutablePointFunctionType>(propertyToCopy, propertyToCopy.CopyToIImmutablePointFunctionType)).ToList());
            var hasPointOperation = copyFrom.HasPointOperation == null ? null : copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IImmutablePointOperation, En5009062.Tag.IImmutablePointOperation>(copyFrom.HasPointOperation, copyFrom.HasPointOperation.CopyToIImmutablePointOperation);
            var hasStateType = new ReadOnlyCollection<En5009062.Tag.IImmutableStateType>(copyFrom.HasStateType.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IImmutableStateType, En5009062.Tag.IImmutableStateType>(propertyToCopy, propertyToCopy.CopyToIImmutableStateType)).ToList());
            var relatesToStateType = new ReadOnlyCollection<En5009062.Tag.IImmutableStateType>(copyFrom.RelatesToStateType.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IImmutableStateType, En5009062.Tag.IImmutableStateType>(propertyToCopy, propertyToCopy.CopyToIImmutableStateType)).ToList());
            var refersTo = new ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(copyFrom.RefersTo.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IImmutableQualityKind, En5009062.Tag.IImmutableQualityKind>(propertyToCopy, propertyToCopy.CopyToIImmutableQualityKind)).ToList());
            // Properties are assigned only after every value has been built. The result is not
            // returned in a partly filled state.
            result._additionalProperties = _additionalProperties;
            result._iri = _iri;
            result.Description = description;
            result.Title = title;
            result.HasOrigin = hasOrigin;
            result.HasPointFunctionType = hasPointFunctionType;
            result.HasPointOperation = hasPointOperation;
            result.HasStateType = hasStateType;
            result.RelatesToStateType = relatesToStateType;
            result.RefersTo = refersTo;
            return result;
        }
        
        /// <summary>
        /// Copying to a mutable object is left entirely to
        /// MutableOperationKind.CopyFromIImmutableOperationKind.
        /// </summary>
        public IMutableOperationKind CopyToIMutableOperationKind()
        {
            return MutableOperationKind.CopyFromIImmutableOperationKind(this);
        }
        /// <summary>
        /// Each explicit interface copy method below forwards to one of the two concrete copy
        /// methods. A caller holding the object as a tag set, a union, a Core or Owl thing, or a
        /// code-generated entity therefore gets the same operation-kind copy.
        /// </summary>
        global::En5009062.Tag.IImmutableTagSet En5009062.Tag.IImmutableTagSet.CopyToIImmutableTagSet()
        {
            return CopyToIImmutableOperationKind();
        }
        global::En5009062.Tag.IMutableTagSet En5009062.Tag.IImmutableTagSet.CopyToIMutableTagSet()
        {
            return CopyToIMutableOperationKind();
        }
        /// <summary>
        /// The union interface's immutable copy is satisfied by returning the operation-kind copy.
        /// IImmutableOperationKind must convert to the union type for this to compile.
        /// </summary>
        Unions.IImmutableOperationKindOrIImmutableQualityKind Unions.IImmutableOperationKindOrIImmutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind()
        {
            return CopyToIImmutableOperationKind();
        }
        Unions.IMutableOperationKindOrIMutableQualityKind Unions.IImmutableOperationKindOrIImmutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind()
        {
            return CopyToIMutableOperationKind();
        }
        /// <summary>
        /// The Core and Owl thing interfaces both have a method named CopyToIImmutableThing. Fully
        /// qualified explicit implementations keep the two apart.
        /// </summary>
        global::En5009062.Core.IImmutableThing global::En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableOperationKind();
        }
        global::En5009062.Core.IMutableThing global::En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableOperationKind();
        }
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableOperationKind();
        }
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableOperationKind();
        }
        /// <summary>
        /// The general code-generated entity copy also yields a full ImmutableOperationKind, not a
        /// reduced entity.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableOperationKind();
        }
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableOperationKind();
        }
        /// <summary>
        /// This builds an immutable copy from a mutable operation kind. Its members are typed by
        /// the read-only interfaces, so each may hold either a mutable or an immutable entity.
        /// </summary>
        internal static IImmutableOperationKind CopyFromIMutableOperationKind(IMutableOperationKind copyFrom)
        {
            var result = new ImmutableOperationKind();
            using var copyToEntityScope = CopyToEntityScope.GetOrCreateScope();
            copyToEntityScope.RegisterCopy(copyFrom, result);
            // Each collection is copied into a new List. Later changes to the mutable source's
            // collections therefore do not show up in the immutable copy.
            var _additionalProperties = new ReadOnlyCollection<(string, global::VDS.RDF.INode)>(new List<(string, global::VDS.RDF.INode)>(copyFrom._additionalProperties));
            var _iri = copyFrom._iri;
            var description = new ReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
            var title = new ReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));
            // The source's HasOrigin is typed as IOrigin, so the code decides which copy method to
            // bind. For example, if it holds an IMutableOrigin, the first as-test is non-null, and
            // the mutable origin's CopyToIImmutableOrigin is passed. Otherwise the value is cast
            // to IImmutableOrigin and that object's method is passed.
            var hasOrigin = copyFrom.HasOrigin == null ? null : copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IOrigin, En5009062.Tag.IImmutableOrigin>(copyFrom.HasOrigin, copyFrom.HasOrigin as IMutableOrigin is null ? (copyFrom.HasOrigin as IImmutableOrigin).Required(null, 327).CopyToIImmutableOrigin : (copyFrom.HasOrigin as IMutableOrigin).Required(null, 327).CopyToIImmutableOrigin);
            // The mutable-or-immutable test is made once per element. The scope's key type here is
            // IPointFunctionType, not the immutable interface.
            var hasPointFunctionType = new ReadOnlyCollection<En5009062.Tag.IImmutablePointFunctionType>(copyFrom.HasPointFunctionType.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IPointFunctionType, En5009062.Tag.IImmutablePointFunctionType>(propertyToCopy, (propertyToCopy as IMutablePointFunctionType) is null ? (propertyToCopy as IImmutablePointFunctionType).Required(null, 333).CopyToIImmutablePointFunctionType : (propertyToCopy as IMutablePointFunctionType).Required(null, 333).CopyToIImmutablePointFunctionType)).ToList());
            // The point operation gets the same null check and mutable-or-immutable choice as the
            // origin above.
            var hasPointOperation = copyFrom.HasPointOperation == null ? null : copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IPointOperation, En5009062.Tag.IImmutablePointOperation>(copyFrom.HasPointOperation, copyFrom.HasPointOperation as IMutablePointOperation is null ? (copyFrom.HasPointOperation as IImmutablePointOperation).Required(null, 342).CopyToIImmutablePointOperation : (copyFrom.HasPointOperation as IMutablePointOperation).Required(null, 342).CopyToIImmutablePointOperation);
            // HasStateType and RelatesToStateType go through the same scope. A state type that
            // appears in both may be passed to CopyOrReturnExistingCopy twice, and the scope
            // decides whether the second call reuses the first copy.
            var hasStateType = new ReadOnlyCollection<En5009062.Tag.IImmutableStateType>(copyFrom.HasStateType.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IStateType, En5009062.Tag.IImmutableStateType>(propertyToCopy, (propertyToCopy as IMutableStateType) is null ? (propertyToCopy as IImmutableStateType).Required(null, 348).CopyToIImmutableStateType : (propertyToCopy as IMutableStateType).Required(null, 348).CopyToIImmutableStateType)).ToList());
            var relatesToStateType = new ReadOnlyCollection<En5009062.Tag.IImmutableStateType>(copyFrom.RelatesToStateType.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IStateType, En5009062.Tag.IImmutableStateType>(propertyToCopy, (propertyToCopy as IMutableStateType) is null ? (propertyToCopy as IImmutableStateType).Required(null, 364).CopyToIImmutableStateType : (propertyToCopy as IMutableStateType).Required(null, 364).CopyToIImmutableStateType)).ToList());
            // Quality kinds follow the same per-element pattern with IQualityKind as the key type.
            // ToList again finishes all copying before the scope is disposed.
            var refersTo = new ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(copyFrom.RefersTo.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<En5009062.Tag.IQualityKind, En5009062.Tag.IImmutableQualityKind>(propertyToCopy, (propertyToCopy as IMutableQualityKind) is null ? (propertyToCopy as IImmutableQualityKind).Required(null, 356).CopyToIImmutableQualityKind : (propertyToCopy as IMutableQualityKind).Required(null, 356).CopyToIImmutableQualityKind)).ToList());
            // Assignment waits until every member has been copied, matching the order used in
            // CopyToIImmutableOperationKind.
            result._additionalProperties = _additionalProperties;
            result._iri = _iri;
            result.Description = description;
            result.Title = title;
            result.HasOrigin = hasOrigin;
            result.HasPointFunctionType = hasPointFunctionType;
            result.HasPointOperation = hasPointOperation;
            result.HasStateType = hasStateType;
            result.RelatesToStateType = relatesToStateType;
            result.RefersTo = refersTo;
            return result;
        }
    }
}
