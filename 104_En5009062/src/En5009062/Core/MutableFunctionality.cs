/*
 * Holds a mutable Functionality record whose fields are lists of related entities and literal
 * texts, each tied by an Iri attribute to an RDF property, and converts it to and from its
 * immutable counterpart. Each public property reads its backing field through Required(), and the
 * explicit interface members hand out freshly built read-only list snapshots.
 * CopyToIMutableFunctionality and CopyFromIImmutableFunctionality create an empty instance with
 * the private constructor and register it in a CopyToEntityScope. They then copy every related
 * entity through that scope and only then assign all thirteen properties. The remaining copy
 * methods forward to CopyToIMutableFunctionality or to CopyToIImmutableFunctionality, which hands
 * off to ImmutableFunctionality.
 */
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VDS.RDF;

namespace En5009062.Core
{
  /// <summary>
  /// The class IRI and most property IRIs below come from the en50090-6-2 core schema. The
  /// isComposedBy family uses the 2020 cyteza ontology, and description and title use Dublin Core
  /// terms.
  /// </summary>
  [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Functionality")]
  [PublicAPI]
  public class MutableFunctionality : UniqueKimInstance, IMutableFunctionality
  {
    /// <summary>
    /// Extra RDF statements kept as pairs of a property IRI string and a dotNetRDF INode value; the
    /// copy methods and the IThing view name the tuple elements PropertyUri and Value.
    /// </summary>
    private IList<(string, INode)> additionalproperties;

    private string iri;

    private IList<ILanguageTaggedString> description;

    private IList<ILanguageTaggedString> title;

    /// <summary>
    /// This class itself implements IMutableAsset, so entries here may themselves be
    /// functionalities.
    /// </summary>
    private IList<IAsset> containsAsset;

    private IList<IActionpoint> hasActionpoint;

    private IList<IDatapoint> hasDatapoint;

    private IList<IEventpoint> hasEventpoint;

    private IList<IPoint> hasPoint;

    private IList<IApplicationFunction> isApplicableFunctionalityOf;

    /// <summary>
    /// The three composition lists are independent: nothing here checks that entries of
    /// IsComposedByInput or IsComposedByOutput also appear in IsComposedBy.
    /// </summary>
    private IList<IDatapoint> isComposedBy;

    private IList<IDatapoint> isComposedByInput;

    private IList<IDatapoint> isComposedByOutput;

    /// <summary>
    /// Stores every argument as given, without copying, so the caller's lists and this instance
    /// share the same list objects and changes made through either side show in both. No argument
    /// is checked here; how a null field behaves is left to Required() in the matching getter.
    /// </summary>
    public MutableFunctionality(IList<(string, INode)> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title, IList<IAsset> containsAsset, IList<IActionpoint> hasActionpoint, IList<IDatapoint> hasDatapoint, IList<IEventpoint> hasEventpoint, IList<IPoint> hasPoint, IList<IApplicationFunction> isApplicableFunctionalityOf, IList<IDatapoint> isComposedBy, IList<IDatapoint> isComposedByInput, IList<IDatapoint> isComposedByOutput)
    {
      this.additionalproperties = additionalproperties;
      this.iri = iri;
      this.description = description;
      this.title = title;
      this.containsAsset = containsAsset;
      this.hasActionpoint = hasActionpoint;
      this.hasDatapoint = hasDatapoint;
      this.hasEventpoint = hasEventpoint;
      this.hasPoint = hasPoint;
      this.isApplicableFunctionalityOf = isApplicableFunctionalityOf;
      this.isComposedBy = isComposedBy;
      this.isComposedByInput = isComposedByInput;
      this.isComposedByOutput = isComposedByOutput;
    }

    /// <summary>
    /// Leaves every field null; only the two copy methods use it, and both assign all thirteen
    /// properties before returning the instance.
    /// </summary>
    private MutableFunctionality()
    {
    }

    /// <summary>
    /// Every public property reads its field through Required() and writes it unchecked; the setter
    /// replaces the list reference rather than changing its contents.
    /// </summary>
    [Order(90)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public IList<(string, INode)> _additionalProperties { get => additionalproperties.Required(); set => additionalproperties = value; }

    /// <summary>
    /// Builds a new list on every call, so the IThing view is a snapshot: later additions to
    /// _additionalProperties do not appear in a collection already handed out, and callers cannot
    /// change this instance through it. The tuple element names differ from the field's unnamed
    /// tuple, but the element types match, so no conversion is needed.
    /// </summary>
    IReadOnlyCollection<(string, INode)> IThing._additionalProperties => new List<(string PropertyUri, INode Value)>(this._additionalProperties);

    [Order(102)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri { get => iri.Required(); set => iri = value; }
    /// <summary>
    /// Strings are immutable, so the IThing view returns the same value without taking a snapshot.
    /// </summary>
    string IThing._iri => this._iri;

    /// <summary>
    /// LiteralType marks description and title as rdfs:Literal values rather than links to other
    /// entities.
    /// </summary>
    [Order(114)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Description { get => description.Required(); set => description = value; }

    /// <summary>
    /// Snapshot like the other explicit IThing members; only the list is new, while the
    /// ILanguageTaggedString items are the same objects.
    /// </summary>
    IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(this.Description);

    [Order(127)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Title { get => title.Required(); set => title = value; }

    IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(this.Title);

    [Order(140)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
    public IList<IAsset> ContainsAsset { get => containsAsset.Required(); set => containsAsset = value; }
    /// <summary>
    /// Explicit IAsset member. The same snapshot pattern repeats for each IFunctionality list
    /// below.
    /// </summary>
    IReadOnlyCollection<IAsset> IAsset.ContainsAsset => new List<IAsset>(this.ContainsAsset);

    [Order(152)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
    public IList<IActionpoint> HasActionpoint { get => hasActionpoint.Required(); set => hasActionpoint = value; }
    IReadOnlyCollection<IActionpoint> IFunctionality.HasActionpoint => new List<IActionpoint>(this.HasActionpoint);

    [Order(164)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
    public IList<IDatapoint> HasDatapoint { get => hasDatapoint.Required(); set => hasDatapoint = value; }
    IReadOnlyCollection<IDatapoint> IFunctionality.HasDatapoint => new List<IDatapoint>(this.HasDatapoint);

    [Order(176)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
    public IList<IEventpoint> HasEventpoint { get => hasEventpoint.Required(); set => hasEventpoint = value; }
    IReadOnlyCollection<IEventpoint> IFunctionality.HasEventpoint => new List<IEventpoint>(this.HasEventpoint);

    [Order(188)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
    public IList<IPoint> HasPoint { get => hasPoint.Required(); set => hasPoint = value; }
    IReadOnlyCollection<IPoint> IFunctionality.HasPoint => new List<IPoint>(this.HasPoint);

    [Order(200)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
    public IList<IApplicationFunction> IsApplicableFunctionalityOf { get => isApplicableFunctionalityOf.Required(); set => isApplicableFunctionalityOf = value; }
    IReadOnlyCollection<IApplicationFunction> IFunctionality.IsApplicableFunctionalityOf => new List<IApplicationFunction>(this.IsApplicableFunctionalityOf);

    [Order(212)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
    public IList<IDatapoint> IsComposedBy { get => isComposedBy.Required(); set => isComposedBy = value; }
    IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedBy => new List<IDatapoint>(this.IsComposedBy);

    [Order(224)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
    public IList<IDatapoint> IsComposedByInput { get => isComposedByInput.Required(); set => isComposedByInput = value; }
    IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByInput => new List<IDatapoint>(this.IsComposedByInput);

    [Order(236)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
    public IList<IDatapoint> IsComposedByOutput { get => isComposedByOutput.Required(); set => isComposedByOutput = value; }
    IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByOutput => new List<IDatapoint>(this.IsComposedByOutput);

    /// <summary>
    /// Copies related entities through the scope, but copies literals shallowly: the description
    /// and title lists are new, while the tagged strings inside them are the same objects as in the
    /// source.
    /// </summary>
    public IMutableFunctionality CopyToIMutableFunctionality()
    {
      var copyFrom = this;
      var returnVal = new MutableFunctionality();
      // using var disposes the scope at the end of the method, after every list below has been
      // fully built.
      using var scope = CopyToEntityScope.GetOrCreateScope();
      // Registration comes before any related entity is copied, so this functionality is already
      // known to the scope while its related entities are copied.
      scope.RegisterCopy(copyFrom, returnVal);
      // A new list holding the same (IRI, node) pairs; the INode values are not cloned.
      IList<(string PropertyUri, INode Value)> propertyCopyOf_additionalProperties = new List<(string PropertyUri, INode Value)>(copyFrom._additionalProperties);
      var propertyCopyOf_iri = copyFrom._iri;
      IList<ILanguageTaggedString> propertyCopyOf_description = new List<ILanguageTaggedString>(copyFrom.Description);
      IList<ILanguageTaggedString> propertyCopyOf_title = new List<ILanguageTaggedString>(copyFrom.Title);
      // Select is lazy, but ToList forces every element copy to run here, while the scope is still
      // open.
      IList<IAsset> propertyCopyOf_containsAsset = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy =>
        {
          // Mutable elements are copied through their own CopyToIMutableAsset. Any other element
          // is cast to IImmutableAsset, so an element that implements neither interface yields
          // null from the cast, which then goes into InvalidOperationWhenNull.
          if (propertyToCopy is not IMutableAsset propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIMutableAsset);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableAsset);
      }).ToList());
      IList<IActionpoint> propertyCopyOf_hasActionpoint = new List<IActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutableActionpoint propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableActionpoint).InvalidOperationWhenNull().CopyToIMutableActionpoint);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableActionpoint);
      }).ToList());
      // The same type test and scope lookup repeat for each list. The four IDatapoint lists all
      // share one scope, so a datapoint listed in, for example, both HasDatapoint and IsComposedBy
      // is looked up under the same source object each time.
      IList<IDatapoint> propertyCopyOf_hasDatapoint = new List<IDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutableDatapoint propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableDatapoint);
      }).ToList());
      IList<IEventpoint> propertyCopyOf_hasEventpoint = new List<IEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutableEventpoint propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEventpoint).InvalidOperationWhenNull().CopyToIMutableEventpoint);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableEventpoint);
      }).ToList());
      IList<IPoint> propertyCopyOf_hasPoint = new List<IPoint>(copyFrom.HasPoint.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutablePoint propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePoint).InvalidOperationWhenNull().CopyToIMutablePoint);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutablePoint);
      }).ToList());
      IList<IApplicationFunction> propertyCopyOf_isApplicableFunctionalityOf = new List<IApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutableApplicationFunction propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIMutableApplicationFunction);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableApplicationFunction);
      }).ToList());
      IList<IDatapoint> propertyCopyOf_isComposedBy = new List<IDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutableDatapoint propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableDatapoint);
      }).ToList());
      IList<IDatapoint> propertyCopyOf_isComposedByInput = new List<IDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutableDatapoint propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableDatapoint);
      }).ToList());
      IList<IDatapoint> propertyCopyOf_isComposedByOutput = new List<IDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy =>
        {
          if (propertyToCopy is not IMutableDatapoint propertyToCopyMutable)
          {
              return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableDatapoint).InvalidOperationWhenNull().CopyToIMutableDatapoint);
          }
          return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyMutable.CopyToIMutableDatapoint);
      }).ToList());
      // Properties are assigned only after every copy has been built, so returnVal keeps null
      // fields while its related entities are being copied.
      returnVal._additionalProperties = propertyCopyOf_additionalProperties;
      returnVal._iri = propertyCopyOf_iri;
      returnVal.Description = propertyCopyOf_description;
      returnVal.Title = propertyCopyOf_title;
      returnVal.ContainsAsset = propertyCopyOf_containsAsset;
      returnVal.HasActionpoint = propertyCopyOf_hasActionpoint;
      returnVal.HasDatapoint = propertyCopyOf_hasDatapoint;
      returnVal.HasEventpoint = propertyCopyOf_hasEventpoint;
      returnVal.HasPoint = propertyCopyOf_hasPoint;
      returnVal.IsApplicableFunctionalityOf = propertyCopyOf_isApplicableFunctionalityOf;
      returnVal.IsComposedBy = propertyCopyOf_isComposedBy;
      returnVal.IsComposedByInput = propertyCopyOf_isComposedByInput;
      returnVal.IsComposedByOutput = propertyCopyOf_isComposedByOutput;
      return returnVal;
    }

    /// <summary>
    /// Builds the immutable form by passing this instance to
    /// ImmutableFunctionality.CopyFromIMutableFunctionality.
    /// </summary>
    public IImmutableFunctionality CopyToIImmutableFunctionality()
    {
      return ImmutableFunctionality.CopyFromIMutableFunctionality(this);
    }

    /// <summary>
    /// Each explicit base-interface copy method forwards to one of the two Functionality copy
    /// methods. The result is therefore a Functionality copy even when it is requested as software,
    /// asset, thing or generated entity.
    /// </summary>
    IImmutableSoftware IMutableSoftware.CopyToIImmutableSoftware()
    {
      return CopyToIImmutableFunctionality();
    }

    IMutableSoftware IMutableSoftware.CopyToIMutableSoftware()
    {
      return CopyToIMutableFunctionality();
    }

    IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
    {
      return CopyToIImmutableFunctionality();
    }

    IMutableAsset IMutableAsset.CopyToIMutableAsset()
    {
      return CopyToIMutableFunctionality();
    }

    IImmutableThing IMutableThing.CopyToIImmutableThing()
    {
      return CopyToIImmutableFunctionality();
    }

    IMutableThing IMutableThing.CopyToIMutableThing()
    {
      return CopyToIMutableFunctionality();
    }

    /// <summary>
    /// This Owl IMutableThing is a different interface from the unqualified IMutableThing above, so
    /// it needs its own explicit pair of copy methods.
    /// </summary>
    global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
    {
      return CopyToIImmutableFunctionality();
    }

    global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
    {
      return CopyToIMutableFunctionality();
    }

    /// <summary>
    /// Callers that hold only ICodeGeneratedMutableEntity get the same two Functionality copies.
    /// </summary>
    ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
    {
      return CopyToIImmutableFunctionality();
    }

    ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
    {
      return CopyToIMutableFunctionality();
    }

    /// <summary>
    /// Takes the immutable interface, so no per-element type test is needed: every element of an
    /// IImmutableFunctionality list is copied through its own CopyToIMutable method via the scope.
    /// As in the instance method, returnVal is registered before any copying and its properties are
    /// assigned last.
    /// </summary>
    internal static IMutableFunctionality CopyFromIImmutableFunctionality(IImmutableFunctionality copyFrom)
    {
      var returnVal = new MutableFunctionality();
      using var scope = CopyToEntityScope.GetOrCreateScope();
      scope.RegisterCopy(copyFrom, returnVal);
      // ToList puts the pairs into a new list, matching what the List constructor does in the
      // instance method.
      IList<(string, INode)> propertyCopyOf_additionalProperties = copyFrom._additionalProperties.ToList();
      var propertyCopyOf_iri = copyFrom._iri;
      IList<ILanguageTaggedString> propertyCopyOf_description = new List<ILanguageTaggedString>(copyFrom.Description);
      IList<ILanguageTaggedString> propertyCopyOf_title = new List<ILanguageTaggedString>(copyFrom.Title);
      // For example, a ContainsAsset holding two assets yields a new list of two mutable copies,
      // each obtained through the scope.
      IList<IAsset> propertyCopyOf_containsAsset = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
      IList<IActionpoint> propertyCopyOf_hasActionpoint = new List<IActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableActionpoint)).ToList());
      IList<IDatapoint> propertyCopyOf_hasDatapoint = new List<IDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      IList<IEventpoint> propertyCopyOf_hasEventpoint = new List<IEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEventpoint)).ToList());
      IList<IPoint> propertyCopyOf_hasPoint = new List<IPoint>(copyFrom.HasPoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePoint)).ToList());
      IList<IApplicationFunction> propertyCopyOf_isApplicableFunctionalityOf = new List<IApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableApplicationFunction)).ToList());
      IList<IDatapoint> propertyCopyOf_isComposedBy = new List<IDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      IList<IDatapoint> propertyCopyOf_isComposedByInput = new List<IDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      IList<IDatapoint> propertyCopyOf_isComposedByOutput = new List<IDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
      returnVal._additionalProperties = propertyCopyOf_additionalProperties;
      returnVal._iri = propertyCopyOf_iri;
      returnVal.Description = propertyCopyOf_description;
      returnVal.Title = propertyCopyOf_title;
      returnVal.ContainsAsset = propertyCopyOf_containsAsset;
      returnVal.HasActionpoint = propertyCopyOf_hasActionpoint;
      returnVal.HasDatapoint = propertyCopyOf_hasDatapoint;
      returnVal.HasEventpoint = propertyCopyOf_hasEventpoint;
      returnVal.HasPoint = propertyCopyOf_hasPoint;
      returnVal.IsApplicableFunctionalityOf = propertyCopyOf_isApplicableFunctionalityOf;
      returnVal.IsComposedBy = propertyCopyOf_isComposedBy;
      returnVal.IsComposedByInput = propertyCopyOf_isComposedByInput;
      returnVal.IsComposedByOutput = propertyCopyOf_isComposedByOutput;
      return returnVal;
    }
  }
}
