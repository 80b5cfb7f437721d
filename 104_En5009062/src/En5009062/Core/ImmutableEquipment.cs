/*
 * Holds one immutable Equipment entity whose values are fixed either by the public constructor or
 * by one of the two copy methods, and exposes each value as a property tagged with an IRI and an
 * Order. The collection getters pass their field through NullableHelper.Required, while HasProduct
 * is returned as stored and may be null. Explicit interface members show the same collections
 * under less specific element interfaces, and they route every inherited copy request to
 * CopyToIImmutableEquipment or CopyToIMutableEquipment. Both internal copy paths follow one
 * pattern: open a CopyToEntityScope, register the target, build every property value, and only
 * then assign them all to the target.
 */
using En5009062.Loc;
using En5009062.Tag;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyteza.Kim.Common;
using VDS.RDF;

namespace En5009062.Core
{
  /// <summary>
  /// The setters are private and are called only from the copy methods in this class, so once an
  /// instance has been handed out, no member shown here changes its fields.
  /// </summary>
  [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Equipment")]
  public class ImmutableEquipment: UniqueKimInstance, IImmutableEquipment
  {
    /// <summary>
    /// Stores each argument in its field by reference, without copying the collections and without
    /// the NullableHelper.Required check, so a null collection is accepted here and reaches
    /// Required only when its getter is read.
    /// </summary>
    public ImmutableEquipment(
      IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties, 
      string iri, 
      IReadOnlyCollection<ILanguageTaggedString> description, 
      IReadOnlyCollection<ILanguageTaggedString> title, 
      // Tag
      IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind,       
      // Tag
      IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind,           
      // Core
      IReadOnlyCollection<IImmutableAsset> containsAsset,         
      // Core
      IReadOnlyCollection<IImmutableEquipment> hasPart,         
      // Core
      IImmutableProduct hasProduct,         
      // Tag
      IReadOnlyCollection<IImmutableQualityKind> hasQualityKind,         
      // Loc
      IReadOnlyCollection<En5009062.Loc.IImmutableLocation> isEquipmentOf,         
      // Tag
      IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind,         
      // Tag
      IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind)       
    {
      // Writing the fields directly skips the private setters, which would store the same values
      // in the same fields anyway.
      this.additionalproperties = additionalproperties; 
      this.iri = iri; 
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
    /// Each entry pairs a string with a dotNetRDF INode, so values here can be any RDF node rather
    /// than one fixed type.
    /// </summary>
    [Order(90)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]    
    public IReadOnlyCollection<ValueTuple<string, INode>> _additionalProperties
    {
      get
      {
        return NullableHelper.Required(additionalproperties);
      }

      private set
      {
        additionalproperties = value;
      }
    }


    /// <summary>
    /// The entity's own identifier; both copy methods carry it over unchanged, so a copy and its
    /// source have equal _iri values.
    /// </summary>
    [Order(99)]
    [Iri("http://iot.cyteza.org/_iri")]    
    public string _iri
    {
      get
      {
        return NullableHelper.Required(iri);
      }

      private set
      {
        iri = value;
      }
    }


    /// <summary>
    /// Several language-tagged strings may be held at once, for example one per language; nothing
    /// in this class checks for duplicate tags.
    /// </summary>
    [Order(108)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]    
    public IReadOnlyCollection<ILanguageTaggedString> Description
    {
      get
      {
        return NullableHelper.Required(description);
      }

      private set
      {
        description = value;
      }
    }


    [Order(118)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]    
    public IReadOnlyCollection<ILanguageTaggedString> Title
    {
      get
      {
        return NullableHelper.Required(title);
      }

      private set
      {
        title = value;
      }
    }


    /// <summary>
    /// Holds immutable quality kinds; IEquipment.ActsOnPhenomenonQualityKind below exposes this
    /// same field under the broader element type.
    /// </summary>
    [Order(128)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]    
    public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind
    {
      get
      {
        return NullableHelper.Required(actsOnPhenomenonQualityKind);
      }

      private set
      {
        actsOnPhenomenonQualityKind = value;
      }
    }


    /// <summary>
    /// Returns the same collection object, only viewed through IEquipment's element type. The cast
    /// relies on IReadOnlyCollection&lt;out T&gt; being covariant from
    /// IImmutablePhenomenonQualityKind to IPhenomenonQualityKind, and a reference cast builds no
    /// new collection.
    /// </summary>
    IReadOnlyCollection<IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind
    {
      get
      {
        return (IReadOnlyCollection<IPhenomenonQualityKind>)ActsOnPhenomenonQualityKind;
      }
    }


    [Order(140)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]    
    public IReadOnlyCollection<IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind
    {
      get
      {
        return NullableHelper.Required(adjustsEquipmentQualityKind);
      }

      private set
      {
        adjustsEquipmentQualityKind = value;
      }
    }


    /// <summary>
    /// Same reference cast as the other explicit collection members, here from the immutable
    /// equipment quality kind to IEquipmentQualityKind.
    /// </summary>
    IReadOnlyCollection<IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind
    {
      get
      {
        return (IReadOnlyCollection<IEquipmentQualityKind>)AdjustsEquipmentQualityKind;
      }
    }


    [Order(152)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]    
    public IReadOnlyCollection<IImmutableAsset> ContainsAsset
    {
      get
      {
        return NullableHelper.Required(containsAsset);
      }

      private set
      {
        containsAsset = value;
      }
    }


    /// <summary>
    /// Implemented for IAsset rather than IEquipment, because ContainsAsset is reached here through
    /// IAsset; like the other explicit members it returns the stored collection, cast.
    /// </summary>
    IReadOnlyCollection<IAsset> IAsset.ContainsAsset
    {
      get
      {
        return (IReadOnlyCollection<IAsset>)ContainsAsset;
      }
    }


    /// <summary>
    /// Parts are themselves ImmutableEquipment-compatible entities, so the copy methods recurse
    /// into them and a part graph may lead back to this instance.
    /// </summary>
    [Order(164)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]    
    public IReadOnlyCollection<IImmutableEquipment> HasPart
    {
      get
      {
        return NullableHelper.Required(hasPart);
      }

      private set
      {
        hasPart = value;
      }
    }


    IReadOnlyCollection<IEquipment> IEquipment.HasPart
    {
      get
      {
        return (IReadOnlyCollection<IEquipment>)HasPart;
      }
    }


    /// <summary>
    /// Unlike the collection properties, this getter returns the field without
    /// NullableHelper.Required, so an equipment may have no product. Both copy methods keep a null
    /// here as null.
    /// </summary>
    [Order(176)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]    
    public IImmutableProduct HasProduct
    {
      get
      {
        return hasProduct;
      }

      private set
      {
        hasProduct = value;
      }
    }


    /// <summary>
    /// A null HasProduct casts to a null IProduct, so this member also allows the no-product case.
    /// </summary>
    IProduct IEquipment.HasProduct
    {
      get
      {
        return (IProduct)HasProduct;
      }
    }


    [Order(188)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]    
    public IReadOnlyCollection<IImmutableQualityKind> HasQualityKind
    {
      get
      {
        return NullableHelper.Required(hasQualityKind);
      }

      private set
      {
        hasQualityKind = value;
      }
    }


    IReadOnlyCollection<IQualityKind> IEquipment.HasQualityKind
    {
      get
      {
        return (IReadOnlyCollection<IQualityKind>)HasQualityKind;
      }
    }


    /// <summary>
    /// The Loc namespace is spelled out in full for the location type, both here and in the
    /// matching field.
    /// </summary>
    [Order(200)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]    
    public IReadOnlyCollection<En5009062.Loc.IImmutableLocation> IsEquipmentOf
    {
      get
      {
        return NullableHelper.Required(isEquipmentOf);
      }

      private set
      {
        isEquipmentOf = value;
      }
    }


    IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf
    {
      get
      {
        return (IReadOnlyCollection<En5009062.Loc.ILocation>)IsEquipmentOf;
      }
    }


    [Order(212)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]    
    public IReadOnlyCollection<IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind
    {
      get
      {
        return NullableHelper.Required(measuresEquipmentQualityKind);
      }

      private set
      {
        measuresEquipmentQualityKind = value;
      }
    }


    IReadOnlyCollection<IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind
    {
      get
      {
        return (IReadOnlyCollection<IEquipmentQualityKind>)MeasuresEquipmentQualityKind;
      }
    }


    [Order(224)]
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]    
    public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind
    {
      get
      {
        return NullableHelper.Required(observesPhenomenonQualityKind);
      }

      private set
      {
        observesPhenomenonQualityKind = value;
      }
    }


    IReadOnlyCollection<IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind
    {
      get
      {
        return (IReadOnlyCollection<IPhenomenonQualityKind>)ObservesPhenomenonQualityKind;
      }
    }


    /// <summary>
    /// Builds an independent immutable copy of this equipment and of every entity it refers to,
    /// sharing one copy scope so that each related entity is copied at most once per scope.
    /// </summary>
    public IImmutableEquipment CopyToIImmutableEquipment()
    {
      var copyFrom = this;
      // The private constructor leaves every field null; copyTo stays in that state until the
      // assignments at the end of the using block.
      var copyTo   = new ImmutableEquipment();

      // The nested CopyTo methods called below obtain their scope through the same
      // GetOrCreateScope call, and that is how a copy made deeper in the graph can find the pairs
      // registered in this block.
      using (var copyScope = CopyToEntityScope.GetOrCreateScope())
      {
        //Let's register a new copy and the source to avoid recursion getting us into trouble
        copyScope.RegisterCopy(copyFrom, copyTo);

        // Each plain-valued collection gets a fresh list wrapped in a ReadOnlyCollection; the list
        // is new, but its INode and tagged-string elements are the same object references as in
        // the source.
        var copy__additionalProperties
          = new ReadOnlyCollection<ValueTuple<string, INode>>(
              copyFrom._additionalProperties.ToList());

        var copy_iri
          = copyFrom._iri;

        var copyDescription
          = new ReadOnlyCollection<ILanguageTaggedString>(
              copyFrom.Description.ToList());

        var copyTitle
          = new ReadOnlyCollection<ILanguageTaggedString>(
              copyFrom.Title.ToList());

        // Each related entity goes through the scope, with its own CopyToIImmutable method as the
        // fallback. ToList runs the Select right away, while the scope is still open; left lazy,
        // the copies would be made only after the using block had ended.
        var copyActsOnPhenomenonQualityKind
          = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(
              copyFrom.ActsOnPhenomenonQualityKind.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutablePhenomenonQualityKind)).ToList());

        var copyAdjustsEquipmentQualityKind
          = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(
              copyFrom.AdjustsEquipmentQualityKind.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutableEquipmentQualityKind)).ToList());

        var copyContainsAsset
          = new ReadOnlyCollection<IImmutableAsset>(
              copyFrom.ContainsAsset.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutableAsset)).ToList());

        // A part that refers back to this equipment gets copyTo from the scope, because copyTo was
        // registered before any property was copied. At that moment copyTo's properties are still
        // unset and are filled in only by the assignments below.
        var copyHasPart
          = new ReadOnlyCollection<IImmutableEquipment>(
              copyFrom.HasPart.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutableEquipment)).ToList());

        // The null test has to come first, because turning
        // copyFrom.HasProduct.CopyToIImmutableProduct into a delegate reads HasProduct as the
        // delegate target.
        var copyHasProduct
          = copyFrom.HasProduct == null ? null : copyScope.CopyOrReturnExistingCopy(
              copyFrom.HasProduct, 
              copyPropertyToTo: copyFrom.HasProduct.CopyToIImmutableProduct);

        var copyHasQualityKind
          = new ReadOnlyCollection<IImmutableQualityKind>(
              copyFrom.HasQualityKind.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutableQualityKind)).ToList());

        var copyIsEquipmentOf
          = new ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(
              copyFrom.IsEquipmentOf.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutableLocation)).ToList());

        var copyMeasuresEquipmentQualityKind
          = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(
              copyFrom.MeasuresEquipmentQualityKind.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutableEquipmentQualityKind)).ToList());

        var copyObservesPhenomenonQualityKind
          = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(
              copyFrom.ObservesPhenomenonQualityKind.Select(
                propertyToCopy => 
                  copyScope.CopyOrReturnExistingCopy(
                    propertyToCopy, 
                    copyPropertyToTo: propertyToCopy.CopyToIImmutablePhenomenonQualityKind)).ToList());

        // The assignments come after every value has been built, so copyTo is complete by the time
        // the method returns, even though nested copies may have received a reference to it
        // earlier.
        copyTo._additionalProperties = copy__additionalProperties;
        copyTo._iri = copy_iri;
        copyTo.Description = copyDescription;
        copyTo.Title = copyTitle;
        copyTo.ActsOnPhenomenonQualityKind = copyActsOnPhenomenonQualityKind;
        copyTo.AdjustsEquipmentQualityKind = copyAdjustsEquipmentQualityKind;
        copyTo.ContainsAsset = copyContainsAsset;
        copyTo.HasPart = copyHasPart;
        copyTo.HasProduct = copyHasProduct;
        copyTo.HasQualityKind = copyHasQualityKind;
        copyTo.IsEquipmentOf = copyIsEquipmentOf;
        copyTo.MeasuresEquipmentQualityKind = copyMeasuresEquipmentQualityKind;
        copyTo.ObservesPhenomenonQualityKind = copyObservesPhenomenonQualityKind;

        return copyTo;
      }
    }


    /// <summary>
    /// The mutable copy is built by MutableEquipment from this instance, so the rules for that
    /// direction live in MutableEquipment.CopyFromIImmutableEquipment.
    /// </summary>
    public IMutableEquipment CopyToIMutableEquipment()
    {
      return En5009062.Core.MutableEquipment.CopyFromIImmutableEquipment(this);
    }


    /// <summary>
    /// Every inherited copy method forwards to the two Equipment methods, so a caller holding this
    /// as an asset, a thing or a generic entity still gets a full Equipment copy with all its
    /// properties.
    /// </summary>
    IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
    {
      return this.CopyToIImmutableEquipment();
    }


    IMutableAsset IImmutableAsset.CopyToIMutableAsset()
    {
      return this.CopyToIMutableEquipment();
    }


    /// <summary>
    /// The unqualified IImmutableThing is a different interface from the fully qualified Owl
    /// IImmutableThing below, because two explicit implementations of one member could not coexist;
    /// each one therefore needs its own pair of forwarding methods.
    /// </summary>
    IImmutableThing IImmutableThing.CopyToIImmutableThing()
    {
      return this.CopyToIImmutableEquipment();
    }


    IMutableThing IImmutableThing.CopyToIMutableThing()
    {
      return this.CopyToIMutableEquipment();
    }


    Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
    {
      return this.CopyToIImmutableEquipment();
    }


    Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
    {
      return this.CopyToIMutableEquipment();
    }


    /// <summary>
    /// The generic entity copy methods also forward to the Equipment-specific ones, so code that
    /// works only with ICodeGeneratedImmutableEntity still gets the full Equipment copy.
    /// </summary>
    Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
    {
      return this.CopyToIImmutableEquipment();
    }


    Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
    {
      return this.CopyToIMutableEquipment();
    }


    internal static IImmutableEquipment CopyFromIMutableEquipment(IMutableEquipment copyFrom)
    {
      var copyTo = new ImmutableEquipment();

      using (var copyScope = CopyToEntityScope.GetOrCreateScope())
      {
        //Let's register a new copy and the source to avoid recursion getting us into trouble
        copyScope.RegisterCopy(copyFrom, copyTo);

        // Passing the mutable source's collection to new List takes a snapshot of its current
        // contents, so later edits to the mutable equipment's collections do not show up in the
        // copy; the elements themselves are shared.
        var copy__additionalProperties
          = new ReadOnlyCollection<ValueTuple<string, INode>>(
              new List<ValueTuple<string, INode>>(
                copyFrom._additionalProperties));

        var copy_iri
          = copyFrom._iri;

        var copyDescription
          = new ReadOnlyCollection<ILanguageTaggedString>(
              new List<ILanguageTaggedString>(
                copyFrom.Description));

        var copyTitle
          = new ReadOnlyCollection<ILanguageTaggedString>(
              new List<ILanguageTaggedString>(
                copyFrom.Title));

        // Elements held by a mutable equipment may be mutable or immutable. A mutable element is
        // converted through its own CopyToIImmutable method. Any other element is cast with as,
        // which yields null for an element of neither kind, and passed to
        // InvalidOperationWhenNull. In both branches the original element stays the scope key.
        var copyActsOnPhenomenonQualityKind
          = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(
              copyFrom.ActsOnPhenomenonQualityKind.Select(
                propertyToCopy => propertyToCopy is IMutablePhenomenonQualityKind mutablePhenomenonQualityKind ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutablePhenomenonQualityKind.CopyToIImmutablePhenomenonQualityKind) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIImmutablePhenomenonQualityKind)).ToList());

        // In the second branch, the cast and InvalidOperationWhenNull are evaluated as soon as the
        // method-group delegate is formed, which happens before CopyOrReturnExistingCopy is
        // entered. They therefore run even for an element the scope has already copied.
        var copyAdjustsEquipmentQualityKind
          = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(
              copyFrom.AdjustsEquipmentQualityKind.Select(
                propertyToCopy => propertyToCopy is IMutableEquipmentQualityKind mutableEquipmentQualityKind ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutableEquipmentQualityKind.CopyToIImmutableEquipmentQualityKind) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIImmutableEquipmentQualityKind)).ToList());

        var copyContainsAsset
          = new ReadOnlyCollection<IImmutableAsset>(
              copyFrom.ContainsAsset.Select(
                propertyToCopy => propertyToCopy is IMutableAsset mutableAsset ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutableAsset.CopyToIImmutableAsset) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIImmutableAsset)).ToList());

        // Mutable parts go through their own CopyToIImmutableEquipment, which may be this method
        // again, and they reuse the open scope; immutable parts go through
        // ImmutableEquipment.CopyToIImmutableEquipment.
        var copyHasPart
          = new ReadOnlyCollection<IImmutableEquipment>(
              copyFrom.HasPart.Select(
                propertyToCopy => propertyToCopy is IMutableEquipment mutableEquipment ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutableEquipment.CopyToIImmutableEquipment) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment)).ToList());

        // Three cases: a null product stays null, a mutable product is converted through its own
        // method, and any other product must be an IImmutableProduct; the null test comes first
        // because both later branches dereference HasProduct.
        var copyHasProduct
          = (copyFrom.HasProduct == null ? null : (copyFrom.HasProduct is IMutableProduct mutableProduct ? 
                  copyScope.CopyOrReturnExistingCopy(
                    copyFrom.HasProduct, 
                    copyPropertyToTo: mutableProduct.CopyToIImmutableProduct) : 
                  copyScope.CopyOrReturnExistingCopy(
                    copyFrom.HasProduct, 
                    copyPropertyToTo: (copyFrom.HasProduct as IImmutableProduct).InvalidOperationWhenNull().CopyToIImmutableProduct)));

        var copyHasQualityKind
          = new ReadOnlyCollection<IImmutableQualityKind>(
              copyFrom.HasQualityKind.Select(
                propertyToCopy => propertyToCopy is IMutableQualityKind mutableQualityKind ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutableQualityKind.CopyToIImmutableQualityKind) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as IImmutableQualityKind).InvalidOperationWhenNull().CopyToIImmutableQualityKind)).ToList());

        var copyIsEquipmentOf
          = new ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(
              copyFrom.IsEquipmentOf.Select(
                propertyToCopy => propertyToCopy is En5009062.Loc.IMutableLocation mutableLocation ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutableLocation.CopyToIImmutableLocation) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation)).ToList());

        var copyMeasuresEquipmentQualityKind
          = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(
              copyFrom.MeasuresEquipmentQualityKind.Select(
                propertyToCopy => propertyToCopy is IMutableEquipmentQualityKind mutableEquipmentQualityKind ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutableEquipmentQualityKind.CopyToIImmutableEquipmentQualityKind) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIImmutableEquipmentQualityKind)).ToList());

        var copyObservesPhenomenonQualityKind
          = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(
              copyFrom.ObservesPhenomenonQualityKind.Select(
                propertyToCopy => propertyToCopy is IMutablePhenomenonQualityKind mutablePhenomenonQualityKind ? 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: mutablePhenomenonQualityKind.CopyToIImmutablePhenomenonQualityKind) : 
                    copyScope.CopyOrReturnExistingCopy(
                      propertyToCopy, 
                      copyPropertyToTo: (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIImmutablePhenomenonQualityKind)).ToList());

        // As in CopyToIImmutableEquipment, the assignments come last, so copyTo is filled only
        // after every nested copy has been built.
        copyTo._additionalProperties = copy__additionalProperties;
        copyTo._iri = copy_iri;
        copyTo.Description = copyDescription;
        copyTo.Title = copyTitle;
        copyTo.ActsOnPhenomenonQualityKind = copyActsOnPhenomenonQualityKind;
        copyTo.AdjustsEquipmentQualityKind = copyAdjustsEquipmentQualityKind;
        copyTo.ContainsAsset = copyContainsAsset;
        copyTo.HasPart = copyHasPart;
        copyTo.HasProduct = copyHasProduct;
        copyTo.HasQualityKind = copyHasQualityKind;
        copyTo.IsEquipmentOf = copyIsEquipmentOf;
        copyTo.MeasuresEquipmentQualityKind = copyMeasuresEquipmentQualityKind;
        copyTo.ObservesPhenomenonQualityKind = copyObservesPhenomenonQualityKind;

        return copyTo;
      }
    }


    /// <summary>
    /// Used only by the copy methods, which register the empty instance in the scope before setting
    /// any of its fields through the private setters.
    /// </summary>
    private ImmutableEquipment()
    {
    }


    /// <summary>
    /// Each backing field is set once, either by the public constructor or by the assignment block
    /// of one copy method, and is never changed afterwards.
    /// </summary>
    IReadOnlyCollection<IImmutableAsset> containsAsset;

    IReadOnlyCollection<IImmutableEquipment> hasPart;

    IImmutableProduct hasProduct;

    IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind;

    IReadOnlyCollection<IImmutableQualityKind> hasQualityKind;

    IReadOnlyCollection<En5009062.Loc.IImmutableLocation> isEquipmentOf;

    IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind;

    IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind;

    IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind;

    IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties;

    string iri;

    IReadOnlyCollection<ILanguageTaggedString> description;

    IReadOnlyCollection<ILanguageTaggedString> title;
  }
}
