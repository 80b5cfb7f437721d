/*
 * Holds one RDF-mapped channel entity as a set of settable lists, and converts it to and from its
 * immutable counterpart. Each attribute-tagged public property wraps a private field that is read
 * through Required(), and a matching explicit interface member hands out a fresh read-only list
 * built from it. CopyToIMutableChannel and CopyFromIImmutableChannel both create a bare instance
 * through the private constructor and register the source/target pair in a CopyToEntityScope. They
 * then build every list into locals and only afterwards assign them to the new instance. Every
 * explicit Copy* interface method funnels into one of the two channel copy methods, so each
 * interface view produces a whole channel.
 */
using System.Collections.Generic;
using System.Linq;
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;

namespace Ontology.Cyteza
{
  /// <summary>
  /// The class-level Iri attribute ties the type to its ontology class, in the same way that each
  /// property's Iri attribute ties that property to a predicate.
  /// </summary>
  [Iri("http://schema.cyteza.org/2020/ontology/cyteza#Channel")]
  public class MutableChannel : UniqueKimInstance, IMutableChannel
  {
    /// <summary>
    /// Stores each argument reference as given, without copying, so the caller and this instance
    /// share the same list objects and later edits through either side are seen by both. Arguments
    /// appear in the same order as the property declarations below.
    /// </summary>
    public MutableChannel(IList<(string, INode)> @additionalproperties, string @iri, IList<ILanguageTaggedString> @description, IList<ILanguageTaggedString> @title, IList<IFunctionalBlock> @comprises, IList<IAsset> @containsAsset, IList<IActionpoint> @hasActionpoint, IList<IDatapoint> @hasDatapoint, IList<IEventpoint> @hasEventpoint, IList<IPoint> @hasPoint, IList<IApplicationFunction> @isApplicableFunctionalityOf, IList<IDatapoint> @isComposedBy, IList<IDatapoint> @isComposedByInput, IList<IDatapoint> @isComposedByOutput)
    {
      this.additionalproperties = @additionalproperties;
      this.iri = @iri;
      this.description = @description;
      this.title = @title;
      this.comprises = @comprises;
      this.containsAsset = @containsAsset;
      this.hasActionpoint = @hasActionpoint;
      this.hasDatapoint = @hasDatapoint;
      this.hasEventpoint = @hasEventpoint;
      this.hasPoint = @hasPoint;
      this.isApplicableFunctionalityOf = @isApplicableFunctionalityOf;
      this.isComposedBy = @isComposedBy;
      this.isComposedByInput = @isComposedByInput;
      this.isComposedByOutput = @isComposedByOutput;
    }

    /// <summary>
    /// Leaves every backing field null. The copy methods use it and then fill every property before
    /// returning, so an instance made here is only complete once that assignment block has run.
    /// </summary>
    private MutableChannel()
    {
    }

    [Order(94)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public IList<(string, INode)> _additionalProperties
    {
      // Every getter in this class reads its field through Required(), so the property is never
      // served straight from the raw field; the setter below stores the value unchecked.
      get => additionalproperties.Required();
      set => additionalproperties = value;
    }

    /// <summary>
    /// Builds a new List on each access. A caller of the read-only view gets a snapshot: adding to
    /// it does not change this channel, and later changes to the channel do not show in a snapshot
    /// already taken.
    /// </summary>
    IReadOnlyCollection<(string, INode)> IThing._additionalProperties => new List<(string, INode)>(_additionalProperties);

    /// <summary>
    /// Backing fields have no initializers, so they stay null until the public constructor or a
    /// setter assigns them.
    /// </summary>
    private IList<(string, INode)> additionalproperties;

    [Order(106)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri
    {
      // The string is the only non-list value; it follows the same Required()/unchecked-setter
      // pattern as the list properties.
      get => iri.Required();
      set => iri = value;
    }

    /// <summary>
    /// Passes the value through the public getter, so the interface view gets the same Required()
    /// check.
    /// </summary>
    string IThing._iri => _iri;

    private string iri;

    [Order(118)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Description
    {
      get => description.Required();
      set => description = value;
    }

    /// <summary>
    /// As with the other interface views, the elements in the new list are the same
    /// ILanguageTaggedString instances; only the list container is new.
    /// </summary>
    IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(Description);

    private IList<ILanguageTaggedString> description;

    [Order(131)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Title
    {
      get => title.Required();
      set => title = value;
    }

    IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(Title);

    private IList<ILanguageTaggedString> title;

    /// <summary>
    /// Relation properties from here on hold other entities rather than literals. Both copy methods
    /// copy those entities through the shared scope instead of only copying the list.
    /// </summary>
    [Order(144)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#comprises")]
    public IList<IFunctionalBlock> Comprises
    {
      get => comprises.Required();
      set => comprises = value;
    }

    /// <summary>
    /// IChannel is the only interface these views name for Comprises; the other relation views are
    /// exposed through IAsset or IFunctionality.
    /// </summary>
    IReadOnlyCollection<IFunctionalBlock> IChannel.Comprises => new List<IFunctionalBlock>(Comprises);

    private IList<IFunctionalBlock> comprises;

    /// <summary>
    /// The Order values climb with the declaration order of the properties, from 94 up to 252.
    /// </summary>
    [Order(156)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
    public IList<IAsset> ContainsAsset
    {
      get => containsAsset.Required();
      set => containsAsset = value;
    }

    /// <summary>
    /// Exposed through IAsset, so any code holding this channel as an asset sees its contained
    /// assets as a read-only snapshot.
    /// </summary>
    IReadOnlyCollection<IAsset> IAsset.ContainsAsset => new List<IAsset>(ContainsAsset);

    private IList<IAsset> containsAsset;

    [Order(168)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
    public IList<IActionpoint> HasActionpoint
    {
      get => hasActionpoint.Required();
      set => hasActionpoint = value;
    }

    IReadOnlyCollection<IActionpoint> IFunctionality.HasActionpoint => new List<IActionpoint>(HasActionpoint);

    private IList<IActionpoint> hasActionpoint;

    [Order(180)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
    public IList<IDatapoint> HasDatapoint
    {
      get => hasDatapoint.Required();
      set => hasDatapoint = value;
    }

    IReadOnlyCollection<IDatapoint> IFunctionality.HasDatapoint => new List<IDatapoint>(HasDatapoint);

    private IList<IDatapoint> hasDatapoint;

    [Order(192)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
    public IList<IEventpoint> HasEventpoint
    {
      get => hasEventpoint.Required();
      set => hasEventpoint = value;
    }

    IReadOnlyCollection<IEventpoint> IFunctionality.HasEventpoint => new List<IEventpoint>(HasEventpoint);

    private IList<IEventpoint> hasEventpoint;

    [Order(204)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
    public IList<IPoint> HasPoint
    {
      get => hasPoint.Required();
      set => hasPoint = value;
    }

    IReadOnlyCollection<IPoint> IFunctionality.HasPoint => new List<IPoint>(HasPoint);

    private IList<IPoint> hasPoint;

    [Order(216)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
    public IList<IApplicationFunction> IsApplicableFunctionalityOf
    {
      get => isApplicableFunctionalityOf.Required();
      set => isApplicableFunctionalityOf = value;
    }

    IReadOnlyCollection<IApplicationFunction> IFunctionality.IsApplicableFunctionalityOf => new List<IApplicationFunction>(IsApplicableFunctionalityOf);

    private IList<IApplicationFunction> isApplicableFunctionalityOf;

    /// <summary>
    /// IsComposedBy, IsComposedByInput, IsComposedByOutput and HasDatapoint all hold IDatapoint
    /// elements, and each is a separate list, so one datapoint may appear in several of them.
    /// </summary>
    [Order(228)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
    public IList<IDatapoint> IsComposedBy
    {
      get => isComposedBy.Required();
      set => isComposedBy = value;
    }

    IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedBy => new List<IDatapoint>(IsComposedBy);

    private IList<IDatapoint> isComposedBy;

    [Order(240)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
    public IList<IDatapoint> IsComposedByInput
    {
      get => isComposedByInput.Required();
      set => isComposedByInput = value;
    }

    IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByInput => new List<IDatapoint>(IsComposedByInput);

    private IList<IDatapoint> isComposedByInput;

    [Order(252)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
    public IList<IDatapoint> IsComposedByOutput
    {
      get => isComposedByOutput.Required();
      set => isComposedByOutput = value;
    }

    IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByOutput => new List<IDatapoint>(IsComposedByOutput);

    private IList<IDatapoint> isComposedByOutput;

    /// <summary>
    /// Produces a mutable copy. Literal lists and additional properties become new lists holding
    /// the same element references. Related entities in the nine relation lists are each copied
    /// through CopyToEntityScope rather than referenced. Element order is kept, because each Select
    /// maps one source element to one result.
    /// </summary>
    public IMutableChannel CopyToIMutableChannel()
    {
      var copyFrom = this;
      // The target starts empty and is filled only by the assignment block at the end of the
      // method.
      var copyTo = new MutableChannel();
      // The scope is obtained before any nested copy starts and is disposed when this method
      // returns. Every element copy below goes through this one scope object.
      using var copyToEntityScope = CopyToEntityScope.GetOrCreateScope();
      // Registration comes before any related entity is copied, so the scope already holds this
      // source/target pair while the nested copy methods run.
      copyToEntityScope.RegisterCopy(copyFrom, copyTo);
      // The tuples are copied by value into the new list, but each INode inside them is still the
      // same reference.
      var copy__additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
      // Strings are immutable, so sharing the reference is enough here.
      var copy_iri = copyFrom._iri;
      var copyDescription = new List<ILanguageTaggedString>(copyFrom.Description);
      var copyTitle = new List<ILanguageTaggedString>(copyFrom.Title);
      // Each element is dispatched on its runtime type. A mutable block supplies its own
      // CopyToIMutableFunctionalBlock as the copy delegate. Any other element is cast with 'as' to
      // the immutable interface, which yields null for an element that is neither, and that result
      // goes through InvalidOperationWhenNull before its copy method is taken.
      var copyComprises = new List<IFunctionalBlock>(copyFrom.Comprises.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableFunctionalBlock propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IFunctionalBlock, IMutableFunctionalBlock>(propertyToCopy, propertyToCast.CopyToIMutableFunctionalBlock),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IFunctionalBlock, IMutableFunctionalBlock>(propertyToCopy, (propertyToCopy as IImmutableFunctionalBlock).InvalidOperationWhenNull().CopyToIMutableFunctionalBlock),
      }).ToList());
      var copyContainsAsset = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableAsset propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IAsset, IMutableAsset>(propertyToCopy, propertyToCast.CopyToIMutableAsset),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IAsset, IMutableAsset>(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIMutableAsset),
      }).ToList());
      var copyHasActionpoint = new List<IActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableActionpoint propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IActionpoint, IMutableActionpoint>(propertyToCopy, propertyToCast.CopyToIMutableActionpoint),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IActionpoint, IMutableActionpoint>(propertyToCopy, (propertyToCopy as IImmutableActionpoint).InvalidOperationWhenNull().CopyToIMutableActionpoint),
      }).ToList());
      // HasDatapoint and the three IsComposedBy lists below all use this same datapoint dispatch
      // and the same scope.
      var copyHasDatapoint = new List<IDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableDatapoint propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCast.CopyToIMutableDatapoint),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint),
      }).ToList());
      var copyHasEventpoint = new List<IEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableEventpoint propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IEventpoint, IMutableEventpoint>(propertyToCopy, propertyToCast.CopyToIMutableEventpoint),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IEventpoint, IMutableEventpoint>(propertyToCopy, (propertyToCopy as IImmutableEventpoint).InvalidOperationWhenNull().CopyToIMutableEventpoint),
      }).ToList());
      var copyHasPoint = new List<IPoint>(copyFrom.HasPoint.Select(propertyToCopy => propertyToCopy switch
      {
        IMutablePoint propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IPoint, IMutablePoint>(propertyToCopy, propertyToCast.CopyToIMutablePoint),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IPoint, IMutablePoint>(propertyToCopy, (propertyToCopy as IImmutablePoint).InvalidOperationWhenNull().CopyToIMutablePoint),
      }).ToList());
      var copyIsApplicableFunctionalityOf = new List<IApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableApplicationFunction propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IApplicationFunction, IMutableApplicationFunction>(propertyToCopy, propertyToCast.CopyToIMutableApplicationFunction),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IApplicationFunction, IMutableApplicationFunction>(propertyToCopy, (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIMutableApplicationFunction),
      }).ToList());
      var copyIsComposedBy = new List<IDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableDatapoint propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCast.CopyToIMutableDatapoint),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint),
      }).ToList());
      var copyIsComposedByInput = new List<IDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableDatapoint propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCast.CopyToIMutableDatapoint),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint),
      }).ToList());
      // For example, a channel with two output datapoints ends up with a new two-element list,
      // each entry being whatever CopyOrReturnExistingCopy returned for the matching source
      // element.
      var copyIsComposedByOutput = new List<IDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => propertyToCopy switch
      {
        IMutableDatapoint propertyToCast => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCast.CopyToIMutableDatapoint),
        _ => copyToEntityScope.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint),
      }).ToList());
      // Assignment is deferred until every list is built, so copyTo stays with null fields
      // throughout the nested copying and is populated in one block at the end.
      copyTo._additionalProperties = copy__additionalProperties;
      copyTo._iri = copy_iri;
      copyTo.Description = copyDescription;
      copyTo.Title = copyTitle;
      copyTo.Comprises = copyComprises;
      copyTo.ContainsAsset = copyContainsAsset;
      copyTo.HasActionpoint = copyHasActionpoint;
      copyTo.HasDatapoint = copyHasDatapoint;
      copyTo.HasEventpoint = copyHasEventpoint;
      copyTo.HasPoint = copyHasPoint;
      copyTo.IsApplicableFunctionalityOf = copyIsApplicableFunctionalityOf;
      copyTo.IsComposedBy = copyIsComposedBy;
      copyTo.IsComposedByInput = copyIsComposedByInput;
      copyTo.IsComposedByOutput = copyIsComposedByOutput;
      // The returned object shares no list instance with this one, though literal elements and
      // INode values are the same references.
      return copyTo;
    }

    /// <summary>
    /// Delegates to ImmutableChannel.CopyFromIMutableChannel, so the immutable copy logic lives
    /// there rather than in this class.
    /// </summary>
    public IImmutableChannel CopyToIImmutableChannel()
    {
      return ImmutableChannel.CopyFromIMutableChannel(this);
    }

    /// <summary>
    /// The explicit interface methods from here on cover six interfaces: functionality, software,
    /// asset, two thing types and the code-generated entity. Each returns a full channel copy typed
    /// as the narrower interface.
    /// </summary>
    IImmutableFunctionality IMutableFunctionality.CopyToIImmutableFunctionality()
    {
      return CopyToIImmutableChannel();
    }

    IMutableFunctionality IMutableFunctionality.CopyToIMutableFunctionality()
    {
      return CopyToIMutableChannel();
    }

    IImmutableSoftware IMutableSoftware.CopyToIImmutableSoftware()
    {
      return CopyToIImmutableChannel();
    }

    IMutableSoftware IMutableSoftware.CopyToIMutableSoftware()
    {
      return CopyToIMutableChannel();
    }

    IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
    {
      return CopyToIImmutableChannel();
    }

    IMutableAsset IMutableAsset.CopyToIMutableAsset()
    {
      return CopyToIMutableChannel();
    }

    IImmutableThing IMutableThing.CopyToIImmutableThing()
    {
      return CopyToIImmutableChannel();
    }

    IMutableThing IMutableThing.CopyToIMutableThing()
    {
      return CopyToIMutableChannel();
    }

    /// <summary>
    /// Fully qualified because a second IMutableThing, from this file's own namespace imports, is
    /// implemented above with the same method names.
    /// </summary>
    global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
    {
      return CopyToIImmutableChannel();
    }

    global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
    {
      return CopyToIMutableChannel();
    }

    /// <summary>
    /// The non-generic entity interface also resolves to the channel copies, so generic entity code
    /// gets a complete channel.
    /// </summary>
    ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
    {
      return CopyToIImmutableChannel();
    }

    ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
    {
      return CopyToIMutableChannel();
    }

    /// <summary>
    /// Mirrors CopyToIMutableChannel but starts from an immutable channel. It builds a new
    /// MutableChannel, registers it against the immutable source, and copies each relation list.
    /// </summary>
    internal static IMutableChannel CopyFromIImmutableChannel(IImmutableChannel copyFrom)
    {
      var copyTo = new MutableChannel();
      // As in the instance method, the scope is obtained before registration and spans all nested
      // copies until this method returns.
      using var copyToEntityScope = CopyToEntityScope.GetOrCreateScope();
      copyToEntityScope.RegisterCopy(copyFrom, copyTo);
      var copy__additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
      var copy_iri = copyFrom._iri;
      var copyDescription = new List<ILanguageTaggedString>(copyFrom.Description);
      var copyTitle = new List<ILanguageTaggedString>(copyFrom.Title);
      // Elements are already typed as immutable, so no runtime type switch is needed. The list of
      // IMutableFunctionalBlock results is accepted as IEnumerable<IFunctionalBlock> through
      // interface covariance.
      var copyComprises = new List<IFunctionalBlock>(copyFrom.Comprises.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableFunctionalBlock, IMutableFunctionalBlock>(propertyToCopy, propertyToCopy.CopyToIMutableFunctionalBlock)).ToList());
      var copyContainsAsset = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableAsset, IMutableAsset>(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
      var copyHasActionpoint = new List<IActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableActionpoint, IMutableActionpoint>(propertyToCopy, propertyToCopy.CopyToIMutableActionpoint)).ToList());
      var copyHasDatapoint = new List<IDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      var copyHasEventpoint = new List<IEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableEventpoint, IMutableEventpoint>(propertyToCopy, propertyToCopy.CopyToIMutableEventpoint)).ToList());
      var copyHasPoint = new List<IPoint>(copyFrom.HasPoint.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutablePoint, IMutablePoint>(propertyToCopy, propertyToCopy.CopyToIMutablePoint)).ToList());
      var copyIsApplicableFunctionalityOf = new List<IApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableApplicationFunction, IMutableApplicationFunction>(propertyToCopy, propertyToCopy.CopyToIMutableApplicationFunction)).ToList());
      var copyIsComposedBy = new List<IDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      var copyIsComposedByInput = new List<IDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      var copyIsComposedByOutput = new List<IDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      // Fields are set only after all lists are built, in the same order as in
      // CopyToIMutableChannel.
      copyTo._additionalProperties = copy__additionalProperties;
      copyTo._iri = copy_iri;
      copyTo.Description = copyDescription;
      copyTo.Title = copyTitle;
      copyTo.Comprises = copyComprises;
      copyTo.ContainsAsset = copyContainsAsset;
      copyTo.HasActionpoint = copyHasActionpoint;
      copyTo.HasDatapoint = copyHasDatapoint;
      copyTo.HasEventpoint = copyHasEventpoint;
      copyTo.HasPoint = copyHasPoint;
      copyTo.IsApplicableFunctionalityOf = copyIsApplicableFunctionalityOf;
      copyTo.IsComposedBy = copyIsComposedBy;
      copyTo.IsComposedByInput = copyIsComposedByInput;
      copyTo.IsComposedByOutput = copyIsComposedByOutput;
      // The result is typed as IMutableChannel, and its lists are new mutable List instances that
      // the caller may edit freely.
      return copyTo;
    }
  }
}
