/*
 * Holds a cabinet as a mutable object: each linked value sits in a private field and is exposed
 * twice, once as a settable list or reference for editing and once through explicit read-only
 * interface members that hand out a fresh list on every read. Instances come from the public
 * constructor, which keeps the caller's list objects as they are, or from the private constructor
 * used by the copy methods, which fill every property afterwards. CopyToIMutableCabinet and
 * CopyFromIImmutableCabinet build new mutable cabinets, passing each linked entity through a
 * CopyToEntityScope, while CopyToIImmutableCabinet hands the work to ImmutableCabinet. The
 * explicit copy members of the base interfaces route to these cabinet copy methods.
 */
#nullable enable
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using En5009062.Tag;
using En5009062.Loc;
using Cyteza.Kim.Common.TaggedString.Interfaces;

namespace En5009062.Core;

/// <summary>
/// Class Representing 'cabinet:Cabinet'
/// </summary>
[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Cabinet")]
public class MutableCabinet: UniqueKimInstance, IMutableCabinet
{
 /// <summary>
 /// Each entry pairs a key with an INode that may be null; the list is read through
 /// _additionalProperties, which passes it through Required before returning it.
 /// </summary>
 private IList<(string key, INode? value)> additionalproperties;
 private string iri;
 private IList<string> comment;
 private IList<ILanguageTaggedString> description;
 private IList<ILanguageTaggedString> title;
 private IList<IPhenomenonQualityKind> actsOnPhenomenonQualityKind;
 private IList<IEquipmentQualityKind> adjustsEquipmentQualityKind;
 private IList<IAsset> containsAsset;
 private IList<IEquipment> hasPart;
 /// <summary>
 /// The only single-valued link: unlike the list fields, its property getter returns it without
 /// Required, so it can be null, and both copy methods check for that.
 /// </summary>
 private IProduct hasProduct;
 private IList<IQualityKind> hasQualityKind;
 private IList<En5009062.Loc.ILocation> isEquipmentOf;
 private IList<IEquipmentQualityKind> measuresEquipmentQualityKind;
 private IList<IPhenomenonQualityKind> observesPhenomenonQualityKind;

  /// <summary>
  /// Constructor which sets initial values for all properties.
  /// </summary>
  /// <param name="additionalproperties">List containing all additional properties, not defined in this ontology's classes</param>
  /// <param name="iri">Property representing relative and absolute identification</param>
  /// <param name="comment">Property Representing: Comment describing the subject resource.</param>
  /// <param name="description">Property Representing: An account of the resource.</param>
  /// <param name="title">Property Representing: Title of the subject</param>
  /// <param name="actsOnPhenomenonQualityKind">Property Representing: Identifies the phenomenonQualityKind(s) that is/are measured by a piece of Equipment.</param>
  /// <param name="adjustsEquipmentQualityKind">Property Representing: adjustsEquipmentQualityKind</param>
  /// <param name="containsAsset">Property Representing: containsAsset</param>
  /// <param name="hasPart">Property Representing: hasPart</param>
  /// <param name="hasProduct">Property Representing: hasProduct</param>
  /// <param name="hasQualityKind">Property Representing: Identifies the QualityKind(s) that is/are associated with a piece of equipment. This concept is specialized for measurement (EquipmentPhenomenonLink) and manipulation (AdjustsEquipmentQualitKind) separately. Thus, specialization via hasQualityKind could be considered anti-pattern, since it is a superProperty, and updating them (moving to another subset) requires property migration. However, while this looks deprecable, we can do so, once we saw emerging applications of IoT devices that do not require a direction of the quality kind. This does not happen regularly and for the sake of stability we should currently consider this property anti-pattern.</param>
  /// <param name="isEquipmentOf">Property Representing: isEquipmentOf</param>
  /// <param name="measuresEquipmentQualityKind">Property Representing: measuresEquipmentQualityKind</param>
  /// <param name="observesPhenomenonQualityKind">Property Representing: Identifies the phenomenonQualityKind(s) that is/are measured by a piece of Equipment.</param>
 public MutableCabinet (IList<(string key, INode? value)> additionalproperties, string iri, IList<string> comment, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title, IList<IPhenomenonQualityKind> actsOnPhenomenonQualityKind, IList<IEquipmentQualityKind> adjustsEquipmentQualityKind, IList<IAsset> containsAsset, IList<IEquipment> hasPart, IProduct hasProduct, IList<IQualityKind> hasQualityKind, IList<En5009062.Loc.ILocation> isEquipmentOf, IList<IEquipmentQualityKind> measuresEquipmentQualityKind, IList<IPhenomenonQualityKind> observesPhenomenonQualityKind)
 {
   // The constructor stores the given references without copying them, so a list passed in stays
   // shared: adding to it later also changes this cabinet, and edits made through the cabinet's
   // list properties show up in the caller's list.
   this.additionalproperties = additionalproperties;
   this.iri = iri;
   this.comment = comment;
   this.description = description;
   this.title = title;
   this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
   this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
   this.containsAsset = containsAsset;
   this.hasPart = hasPart;
   this.hasProduct = hasProduct;
   this.hasQualityKind = hasQualityKind;
   this.isEquipmentOf = isEquipmentOf;
   this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
   this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
 }

 /// <summary>
 /// The Iri attributes tie each property to the ontology term given, and the Order values grow from
 /// the first property to the last in declaration order.
 /// </summary>
 [Order(94)]
 [Iri("http://iot.cyteza.org/_additionalProperties")]
 public IList<(string, INode?)> _additionalProperties {
   // Every list getter, like this one, returns the stored list itself after Required, so edits
   // made through the returned list change this cabinet directly.
   get => additionalproperties.Required(null, 98);
   set => additionalproperties = value;
 }
  
 IReadOnlyCollection<(string, INode?)> IThing._additionalProperties
 {
   // The read-only view builds a new List on each access, which is a snapshot: later edits to the
   // cabinet do not show in it, and its elements are shared, not copied.
   get => new List<(string key, INode? value)>(_additionalProperties);
 }

 [Order(106)]
 [Iri("http://iot.cyteza.org/_iri")]
 public string _iri {
   // _iri is the one scalar string, and it is read through Required like the lists.
   get => iri.Required(null, 110);
   set => iri = value;
 }
  
 string IThing._iri
 {
   get => _iri;
 }

 [Order(118)]
 [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
 [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
 public IList<string> Comment {
   get => comment.Required(null, 123);
   set => comment = value;
 }
  
 /// <summary>
 /// Each explicit read-only member below follows the same pattern, copying the matching mutable
 /// list on every read, so callers holding only the interface cannot change the cabinet's lists.
 /// </summary>
 IReadOnlyCollection<string> ICabinet.Comment
 {
   get => new List<string>(Comment);
 }

 [Order(131)]
 [Iri("http://purl.org/dc/terms/description")]
 [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
 public IList<ILanguageTaggedString> Description {
   get => description.Required(null, 136);
   set => description = value;
 }
  
 IReadOnlyCollection<ILanguageTaggedString> IThing.Description
 {
   get => new List<ILanguageTaggedString>(Description);
 }

 [Order(144)]
 [Iri("http://purl.org/dc/terms/title")]
 [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
 public IList<ILanguageTaggedString> Title {
   get => title.Required(null, 149);
   set => title = value;
 }
  
 IReadOnlyCollection<ILanguageTaggedString> IThing.Title
 {
   get => new List<ILanguageTaggedString>(Title);
 }

 [Order(157)]
 [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
 public IList<IPhenomenonQualityKind> ActsOnPhenomenonQualityKind {
   get => actsOnPhenomenonQualityKind.Required(null, 161);
   set => actsOnPhenomenonQualityKind = value;
 }
  
 IReadOnlyCollection<IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind
 {
   get => new List<IPhenomenonQualityKind>(ActsOnPhenomenonQualityKind);
 }

 [Order(169)]
 [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
 public IList<IEquipmentQualityKind> AdjustsEquipmentQualityKind {
   get => adjustsEquipmentQualityKind.Required(null, 173);
   set => adjustsEquipmentQualityKind = value;
 }
  
 IReadOnlyCollection<IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind
 {
   get => new List<IEquipmentQualityKind>(AdjustsEquipmentQualityKind);
 }

 [Order(181)]
 [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
 public IList<IAsset> ContainsAsset {
   get => containsAsset.Required(null, 185);
   set => containsAsset = value;
 }
  
 IReadOnlyCollection<IAsset> IAsset.ContainsAsset
 {
   get => new List<IAsset>(ContainsAsset);
 }

 [Order(193)]
 [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
 public IList<IEquipment> HasPart {
   get => hasPart.Required(null, 197);
   set => hasPart = value;
 }
  
 IReadOnlyCollection<IEquipment> IEquipment.HasPart
 {
   get => new List<IEquipment>(HasPart);
 }

 [Order(205)]
 [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
 public IProduct HasProduct {
   // Returns the field as it is, including null when no product is set; the explicit IEquipment
   // member below passes the same value through.
   get => hasProduct;
   set => hasProduct = value;
 }
  
 IProduct IEquipment.HasProduct
 {
   get => HasProduct;
 }

 [Order(217)]
 [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
 public IList<IQualityKind> HasQualityKind {
   get => hasQualityKind.Required(null, 221);
   set => hasQualityKind = value;
 }
  
 IReadOnlyCollection<IQualityKind> IEquipment.HasQualityKind
 {
   get => new List<IQualityKind>(HasQualityKind);
 }

 [Order(229)]
 [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
 public IList<En5009062.Loc.ILocation> IsEquipmentOf {
   get => isEquipmentOf.Required(null, 233);
   set => isEquipmentOf = value;
 }
  
 IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf
 {
   get => new List<En5009062.Loc.ILocation>(IsEquipmentOf);
 }

 [Order(241)]
 [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
 public IList<IEquipmentQualityKind> MeasuresEquipmentQualityKind {
   get => measuresEquipmentQualityKind.Required(null, 245);
   set => measuresEquipmentQualityKind = value;
 }
  
 IReadOnlyCollection<IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind
 {
   get => new List<IEquipmentQualityKind>(MeasuresEquipmentQualityKind);
 }

 [Order(253)]
 [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
 public IList<IPhenomenonQualityKind> ObservesPhenomenonQualityKind {
   get => observesPhenomenonQualityKind.Required(null, 257);
   set => observesPhenomenonQualityKind = value;
 }
  
 IReadOnlyCollection<IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind
 {
   get => new List<IPhenomenonQualityKind>(ObservesPhenomenonQualityKind);
 }
/// <summary>
/// Leaves every field null. Only the copy methods use it, and they set all properties before
/// returning, so getters called on the new object before those assignments would be handed null
/// fields.
/// </summary>
private MutableCabinet() { }



  /// <summary>
  /// Builds a new mutable cabinet from this one: literal lists become new lists with the same
  /// elements, and each linked entity is replaced by whatever the copy scope returns for it.
  /// </summary>
  public IMutableCabinet CopyToIMutableCabinet() {
    MutableCabinet copyFrom = this;
    MutableCabinet copyTo = new MutableCabinet();
    // The scope is held with using, so it is disposed when this method returns, after every nested
    // copy below has gone through it.
    using var copyScope = CopyToEntityScope.GetOrCreateScope();
    // The pairing of source and target is recorded before any linked entity is copied; copyTo is
    // still empty at this point, because its properties are only assigned at the end.
    copyScope.RegisterCopy(copyFrom, copyTo);
      // These are shallow copies: the tuple list, the comment strings and the tagged strings get
      // new lists, but each INode and tagged string object is shared with the source.
      var additionalProperties = new List<(string key, INode? value)>(copyFrom._additionalProperties);
      var iri = copyFrom._iri;
      var comment = new List<string>(copyFrom.Comment);
      var description = new List<ILanguageTaggedString>(copyFrom.Description);
      var title = new List<ILanguageTaggedString>(copyFrom.Title);
      // For each element, a mutable element supplies its own CopyToIMutable method; otherwise the
      // element is cast to the immutable interface and checked with InvalidOperationWhenNull
      // before its copy method is used. In both cases the scope receives the source element
      // together with the copy method, not a finished copy.
      var actsOnPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as IMutablePhenomenonQualityKind;
          // The as cast yields null for an element that implements neither interface, and that
          // null is what InvalidOperationWhenNull receives.
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull(null, 291).CopyToIMutablePhenomenonQualityKind));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutablePhenomenonQualityKind);
      }).ToList());
      // AdjustsEquipmentQualityKind and MeasuresEquipmentQualityKind share one element type, so a
      // quality kind present in both lists reaches the scope twice, both times as the same source
      // object.
      var adjustsEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as IMutableEquipmentQualityKind;
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull(null, 299).CopyToIMutableEquipmentQualityKind));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutableEquipmentQualityKind);
      }).ToList());
      var containsAsset = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as IMutableAsset;
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull(null, 307).CopyToIMutableAsset));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutableAsset);
      }).ToList());
      var hasPart = new List<IEquipment>(copyFrom.HasPart.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as IMutableEquipment;
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull(null, 315).CopyToIMutableEquipment));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutableEquipment);
      }).ToList());
      // Null stays null. A mutable product copies itself, and any other product must cast to
      // IImmutableProduct, following the same rule as the list elements.
      var hasProduct = copyFrom.HasProduct is null ? null : (copyFrom.HasProduct is IMutableProduct copyToMutableProduct
          ? copyScope.CopyOrReturnExistingCopy(copyFrom.HasProduct, copyToMutableProduct.CopyToIMutableProduct)
          : copyScope.CopyOrReturnExistingCopy(copyFrom.HasProduct, ( (copyFrom.HasProduct as IImmutableProduct).InvalidOperationWhenNull(null, 324).CopyToIMutableProduct)));
      // hasQualityKind may hold objects that also appear in the more specific quality kind lists;
      // each one reaches the scope with its own source reference.
      var hasQualityKind = new List<IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as IMutableQualityKind;
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as IImmutableQualityKind).InvalidOperationWhenNull(null, 330).CopyToIMutableQualityKind));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutableQualityKind);
      }).ToList());
      // Elements here come from the location namespace, so both the mutable and the immutable
      // interfaces are written with their full names.
      var isEquipmentOf = new List<En5009062.Loc.ILocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as En5009062.Loc.IMutableLocation;
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull(null, 338).CopyToIMutableLocation));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutableLocation);
      }).ToList());
      var measuresEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as IMutableEquipmentQualityKind;
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull(null, 346).CopyToIMutableEquipmentQualityKind));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutableEquipmentQualityKind);
      }).ToList());
      var observesPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy =>
      {
          var copyToMutableProperty = propertyToCopy as IMutablePhenomenonQualityKind;
          if(copyToMutableProperty is null) return copyScope.CopyOrReturnExistingCopy(propertyToCopy, ( (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull(null, 354).CopyToIMutablePhenomenonQualityKind));
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, copyToMutableProperty.CopyToIMutablePhenomenonQualityKind);
      }).ToList());
      // All values are computed before any assignment, so copyTo receives its properties together.
      // If copying an element throws, copyTo is left partly empty, but it is never returned.
      copyTo._additionalProperties = additionalProperties;
      copyTo._iri = iri;
      copyTo.Comment = comment;
      copyTo.Description = description;
      copyTo.Title = title;
      copyTo.ActsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
      copyTo.AdjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
      copyTo.ContainsAsset = containsAsset;
      copyTo.HasPart = hasPart;
      copyTo.HasProduct = hasProduct;
      copyTo.HasQualityKind = hasQualityKind;
      copyTo.IsEquipmentOf = isEquipmentOf;
      copyTo.MeasuresEquipmentQualityKind = measuresEquipmentQualityKind;
      copyTo.ObservesPhenomenonQualityKind = observesPhenomenonQualityKind;
    // Returned as IMutableCabinet, though the object is a MutableCabinet with every property set.
    return copyTo;
  }
  
  /// <summary>
  /// The immutable copy is built by ImmutableCabinet, which is passed this cabinet as the source.
  /// </summary>
  public IImmutableCabinet CopyToIImmutableCabinet() {
    return ImmutableCabinet.CopyFromIMutableCabinet(this);
  }
  


    /// <summary>
    /// Copying through a base interface, such as equipment, asset, either thing interface or the
    /// generated entity interfaces, produces a whole cabinet rather than an object of the narrower
    /// type.
    /// </summary>
    IImmutableEquipment IMutableEquipment.CopyToIImmutableEquipment()
        => CopyToIImmutableCabinet();
    
    IMutableEquipment IMutableEquipment.CopyToIMutableEquipment()
        => CopyToIMutableCabinet();

    IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
        => CopyToIImmutableCabinet();
    
    IMutableAsset IMutableAsset.CopyToIMutableAsset()
        => CopyToIMutableCabinet();

    IImmutableThing IMutableThing.CopyToIImmutableThing()
        => CopyToIImmutableCabinet();
    
    IMutableThing IMutableThing.CopyToIMutableThing()
        => CopyToIMutableCabinet();

    Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        => CopyToIImmutableCabinet();
    
    Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        => CopyToIMutableCabinet();
    
    /// <summary>
    /// These two members back the generic entity copy calls with the same two cabinet copy methods.
    /// </summary>
    ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        => CopyToIImmutableCabinet();
    
    ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        => CopyToIMutableCabinet();

  /// <summary>
  /// The counterpart of CopyToIMutableCabinet for an immutable source. The result gets new mutable
  /// lists, so later edits to the result do not reach the source's collections.
  /// </summary>
  internal static IMutableCabinet CopyFromIImmutableCabinet(IImmutableCabinet copyFrom) {
    MutableCabinet copyTo = new MutableCabinet();
    using var copyScope = CopyToEntityScope.GetOrCreateScope();
    // Here the immutable source is the key recorded with the scope, paired with the new mutable
    // target.
    copyScope.RegisterCopy(copyFrom, copyTo);
      var additionalProperties = new List<(string key, INode? value)>(copyFrom._additionalProperties);
      var iri = copyFrom._iri;
      var comment = new List<string>(copyFrom.Comment);
      var description = new List<ILanguageTaggedString>(copyFrom.Description);
      var title = new List<ILanguageTaggedString>(copyFrom.Title);
      // No type test is needed here: elements read from the immutable cabinet call their
      // CopyToIMutable method directly, and each is passed to the scope as a method group together
      // with the source element.
      var actsOnPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind);
      }).ToList());
      var adjustsEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind);
      }).ToList());
      var containsAsset = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAsset);
      }).ToList());
      var hasPart = new List<IEquipment>(copyFrom.HasPart.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment);
      }).ToList());
      // For the single product only the null check remains; a product that is set is copied by its
      // own CopyToIMutableProduct through the scope.
      var hasProduct = copyFrom.HasProduct is null ? null : copyScope.CopyOrReturnExistingCopy(copyFrom.HasProduct, (copyFrom.HasProduct.CopyToIMutableProduct));
      var hasQualityKind = new List<IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableQualityKind);
      }).ToList());
      var isEquipmentOf = new List<En5009062.Loc.ILocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation);
      }).ToList());
      var measuresEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind);
      }).ToList());
      var observesPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy =>
      {
          return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind);
      }).ToList());
      // As in the instance copy, the properties are set only after every list and reference has
      // been built.
      copyTo._additionalProperties = additionalProperties;
      copyTo._iri = iri;
      copyTo.Comment = comment;
      copyTo.Description = description;
      copyTo.Title = title;
      copyTo.ActsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
      copyTo.AdjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
      copyTo.ContainsAsset = containsAsset;
      copyTo.HasPart = hasPart;
      copyTo.HasProduct = hasProduct;
      copyTo.HasQualityKind = hasQualityKind;
      copyTo.IsEquipmentOf = isEquipmentOf;
      copyTo.MeasuresEquipmentQualityKind = measuresEquipmentQualityKind;
      copyTo.ObservesPhenomenonQualityKind = observesPhenomenonQualityKind;
    return copyTo;
  }
}
