/*
 * Holds an editable application program record whose fields map to RDF property IRIs through
 * attributes, and converts it to and from immutable counterparts. Each public property reads a
 * nullable backing field through Required() and writes it without checks. The IThing, IAsset and
 * IApplicationProgram views expose the same data, with each list returned as a fresh read-only
 * snapshot. CopyToIMutableApplicationProgram and the static CopyFromIImmutableApplicationProgram
 * both open a CopyToEntityScope, register the new object first, copy scalars and plain lists, then
 * copy each contained asset and implemented functionality through the scope. Every base-interface
 * copy method forwards to one of the two application-program copy methods.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using System.Collections.Generic;
using System.Linq;
using VDS.RDF;

namespace En5009062.Core
{
   /// <summary>
   /// The class itself is bound to the ApplicationProgram IRI, and each property below carries its
   /// own IRI and an Order value.
   /// </summary>
   [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationProgram")]
   public class MutableApplicationProgram : UniqueKimInstance, IMutableApplicationProgram, 
      ICodeGeneratedMutableEntity, ICodeGeneratedEntity
   {
       /// <summary>
       /// Extra RDF data not covered by the typed properties, kept as pairs of a string and a
       /// dotNetRDF node.
       /// </summary>
       private IList<(string, INode)>? additionalproperties;
       private string? iri;
       private string? certificationStatus;
       private IList<ILanguageTaggedString>? description;
       private string? manufacturer;
       /// <summary>
       /// Model and version are held as long although their literal type is positiveInteger;
       /// nothing in this class checks that the value is above zero.
       /// </summary>
       private long? model;
       private IList<ILanguageTaggedString>? title;
       private long? version;
       private IList<IAsset>? containsAsset;
       private IList<IFunctionality>? implements;

       /// <summary>
       /// Stores every argument as given, list references included, without copying or checking
       /// them, so the caller and this object share the same list instances.
       /// </summary>
       public MutableApplicationProgram(IList<(string, INode)> additionalproperties, string iri, string certificationStatus, IList<ILanguageTaggedString> description, string manufacturer, long model, IList<ILanguageTaggedString> title, long version, IList<IAsset> containsAsset, IList<IFunctionality> implements)
       {
         this.additionalproperties = additionalproperties;
         this.iri = iri;
         this.certificationStatus = certificationStatus;
         this.description = description;
         this.manufacturer = manufacturer;
         this.model = model;
         this.title = title;
         this.version = version;
         this.containsAsset = containsAsset;
         this.implements = implements;
       }

       /// <summary>
       /// Leaves every backing field null; both copy methods call it and then assign every property
       /// before they return the object.
       /// </summary>
       private MutableApplicationProgram()
       {}

      #region IThingProperties

      // This property is inherited from Thing
      [Order(78)]
      [Iri("http://iot.cyteza.org/_additionalProperties")]
      public IList<(string, INode)> _additionalProperties
      {
          // Returns the stored list itself, not a copy, so additions made through this getter
          // change this object's data.
          get
          {
            return (this.additionalproperties).Required();
          }
          set { this.additionalproperties = value; }
      }


      // This property is inherited from Thing
      [Order(90)]
      [Iri("http://iot.cyteza.org/_iri")]
      public string _iri
      {
          get
          {
            return (this.iri).Required();
          }
          set { this.iri = value; }
      }


      [Order(102)]
      [Iri("http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
      [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
      public string CertificationStatus
      {
          // Like every getter here, it passes the nullable field through Required() rather than
          // returning it directly.
          get
          {
            return (this.certificationStatus).Required();
          }
          set { this.certificationStatus = value; }
      }


      // This property is inherited from Thing
      [Order(115)]
      [Iri("http://purl.org/dc/terms/description")]
      [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
      public IList<ILanguageTaggedString> Description
      {
          get
          {
            return (this.description).Required();
          }
          set { this.description = value; }
      }


      [Order(128)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
      [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
      public string Manufacturer
      {
          get
          {
            return (this.manufacturer).Required();
          }
          set { this.manufacturer = value; }
      }


      [Order(141)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#model")]
      [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
      public long Model
      {
          // The long? field is unwrapped through Required(), so Model reads as a plain long.
          get
          {
            return (this.model).Required();
          }
          set { this.model = value; }
      }


      // This property is inherited from Thing
      [Order(154)]
      [Iri("http://purl.org/dc/terms/title")]
      [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
      public IList<ILanguageTaggedString> Title
      {
          get
          {
            return (this.title).Required();
          }
          set { this.title = value; }
      }


      [Order(167)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#version")]
      [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
      public long Version
      {
          get
          {
            return (this.version).Required();
          }
          set { this.version = value; }
      }


      [Order(180)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
      public IList<IAsset> ContainsAsset {
          // Callers get the live list; the IAsset view further down hands out a snapshot copy of
          // it instead.
          get
          {
            return (this.containsAsset).Required();
          }
          set { this.containsAsset = value; }
      }


      [Order(192)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#implements")]
      public IList<IFunctionality> Implements {
          get
          {
            return (this.implements).Required();
          }
          set { this.implements = value; }
      }


      #endregion IThingProperties

      #region IThingMethods
      // Implementing IThingProperties from them parent-interface Thing in MutableApplicationProgram as type-less interface
      IReadOnlyCollection<(string, INode)> IThing._additionalProperties => new List<(string, INode)>(_additionalProperties);

      // Implementing IThingProperties from them parent-interface Thing in MutableApplicationProgram as type-less interface
      string IThing._iri => _iri;

      // Implementing IThingProperties from them parent-interface Thing in MutableApplicationProgram as type-less interface
      IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(Description);

      // Implementing IThingProperties from them parent-interface Thing in MutableApplicationProgram as type-less interface
      IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(Title);

      // IThingMethods not having any forward declared(Imported) members.

      #endregion IThingMethods

      #region IAssetMethods
      // Implementing IAssetProperties from them parent-interface Asset in MutableApplicationProgram as type-less interface
      IReadOnlyCollection<IAsset> IAsset.ContainsAsset => new List<IAsset>(ContainsAsset);

      // IAssetMethods not having any forward declared(Imported) members.

      #endregion IAssetMethods

      #region IApplicationProgramProperties

      // Implementing IApplicationProgramProperties from them parent-interface ApplicationProgram in MutableApplicationProgram as type-less interface
      string IApplicationProgram.CertificationStatus => CertificationStatus;


      // Implementing IApplicationProgramProperties from them parent-interface ApplicationProgram in MutableApplicationProgram as type-less interface
      string IApplicationProgram.Manufacturer => Manufacturer;


      // Implementing IApplicationProgramProperties from them parent-interface ApplicationProgram in MutableApplicationProgram as type-less interface
      long IApplicationProgram.Model => Model;


      // Implementing IApplicationProgramProperties from them parent-interface ApplicationProgram in MutableApplicationProgram as type-less interface
      long IApplicationProgram.Version => Version;


      // Implementing IApplicationProgramProperties from them parent-interface ApplicationProgram in MutableApplicationProgram as type-less interface
      IReadOnlyCollection<IFunctionality> IApplicationProgram.Implements => new List<IFunctionality>(Implements);

      #endregion IApplicationProgramProperties

      #region IApplicationProgramMethods
      /// <summary>
      /// Sort of a shallow copy assigning all properties of a IApplicationProgram to a IMutableApplicationProgram
      /// </summary>
      /// <returns></returns>
      public IMutableApplicationProgram CopyToIMutableApplicationProgram()
      {
         // The local alias makes this method read the same as the static
         // CopyFromIImmutableApplicationProgram, which works on a copyFrom parameter.
         var thisMutableApplicationProgram = this;

         // The private constructor gives an empty shell that is filled in only after all values
         // have been gathered.
         var copiedMutableApplicationProgram = new MutableApplicationProgram();

         // The scope is disposed when the method returns, after all contained assets and
         // functionalities have been copied within it.
         using var copyToEntityScope = CopyToEntityScope.GetOrCreateScope();

         // The source-to-copy pair is registered before any child is copied, so any lookup made
         // through this scope while the children are copied can find this copy.
         copyToEntityScope.RegisterCopy(thisMutableApplicationProgram, copiedMutableApplicationProgram);

         // New lists are built here, so the copy can be edited without changing this object's
         // lists, but the string and node pairs inside are shared.
         var additionalPropertiesValue = new List<(string, INode)>(thisMutableApplicationProgram._additionalProperties);
         var _iriValue = thisMutableApplicationProgram._iri;
         var certificationStatusValue = thisMutableApplicationProgram.CertificationStatus;
         // Description and title lists are new, but the language-tagged string objects inside them
         // are shared with the source.
         var descriptionValue = new List<ILanguageTaggedString>(thisMutableApplicationProgram.Description);
         var manufacturerValue = thisMutableApplicationProgram.Manufacturer;
         var modelValue = thisMutableApplicationProgram.Model;
         var titleValue = new List<ILanguageTaggedString>(thisMutableApplicationProgram.Title);
         var versionValue = thisMutableApplicationProgram.Version;
         // Each contained asset goes through CopyOrReturnExistingCopy, so an asset reached twice
         // within one scope can map to the copy made the first time.
         var containsAssetValue = new List<IAsset>(thisMutableApplicationProgram.ContainsAsset.Select(propertyToCopy => // Kind of a deep copy
         {
           // A mutable asset copies itself; any other item is cast to IImmutableAsset, and an item
           // that is neither reaches InvalidOperationWhenNull as null.
           if (!(propertyToCopy is IMutableAsset mutablePropertyToCopy))
           {
             // doesn't support copying or return immutable type
             return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIMutableAsset);
           }
           return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutablePropertyToCopy.CopyToIMutableAsset);
         }).ToList());
         // Implemented functionalities follow the same two-branch rule as the contained assets
         // above, using the functionality copy methods.
         var implementsValue = new List<IFunctionality>(thisMutableApplicationProgram.Implements.Select(propertyToCopy => // Kind of a deep copy
         {
           if (!(propertyToCopy is IMutableFunctionality mutablePropertyToCopy))
           {
             // doesn't support copying or return immutable type
             return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFunctionality).InvalidOperationWhenNull().CopyToIMutableFunctionality);
           }
           return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutablePropertyToCopy.CopyToIMutableFunctionality);
         }).ToList());

         // Assignment through the public setters happens only after every value, including the
         // child copies, has been built.
         copiedMutableApplicationProgram._additionalProperties = additionalPropertiesValue;
         copiedMutableApplicationProgram._iri = _iriValue;
         copiedMutableApplicationProgram.CertificationStatus = certificationStatusValue;
         copiedMutableApplicationProgram.Description = descriptionValue;
         copiedMutableApplicationProgram.Manufacturer = manufacturerValue;
         copiedMutableApplicationProgram.Model = modelValue;
         copiedMutableApplicationProgram.Title = titleValue;
         copiedMutableApplicationProgram.Version = versionValue;
         copiedMutableApplicationProgram.ContainsAsset = containsAssetValue;
         copiedMutableApplicationProgram.Implements = implementsValue;

         return copiedMutableApplicationProgram;
      }

      /// <summary>
      /// Sort of a shallow copy assigning all properties of a IApplicationProgram to a IImmutableApplicationProgram
      /// </summary>
      /// <returns></returns>
      public IImmutableApplicationProgram CopyToIImmutableApplicationProgram() => ImmutableApplicationProgram.CopyFromIMutableApplicationProgram(this);

      #endregion IApplicationProgramMethods

      #region ISoftware implementation

      /// <summary>
      /// Asking this object for a software copy, mutable or immutable, yields a copy typed as an
      /// application program.
      /// </summary>
      IImmutableSoftware IMutableSoftware.CopyToIImmutableSoftware() => CopyToIImmutableApplicationProgram();

      IMutableSoftware IMutableSoftware.CopyToIMutableSoftware() => CopyToIMutableApplicationProgram();

      #endregion ISoftware implementation

      #region IAsset implementation

      /// <summary>
      /// The IAsset copy methods likewise forward to the application-program copy methods.
      /// </summary>
      IImmutableAsset IMutableAsset.CopyToIImmutableAsset() => CopyToIImmutableApplicationProgram();

      IMutableAsset IMutableAsset.CopyToIMutableAsset() => CopyToIMutableApplicationProgram();

      #endregion IAsset implementation

      #region IThing implementation

      /// <summary>
      /// Both IThing copy methods forward to the application-program copy methods as well.
      /// </summary>
      IImmutableThing IMutableThing.CopyToIImmutableThing() => CopyToIImmutableApplicationProgram();

      IMutableThing IMutableThing.CopyToIMutableThing() => CopyToIMutableApplicationProgram();

      #endregion IThing implementation

      #region IOwlThing implementation

      /// <summary>
      /// The Owl thing interface is a separate type from IThing above, so its two copy methods need
      /// their own explicit forwarding.
      /// </summary>
      Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableApplicationProgram();

      Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => CopyToIMutableApplicationProgram();

      #endregion IOwlThing implementation

      #region ICodeGeneratedMutableEntity implementation

      /// <summary>
      /// Generic entity copying ends in the same two application-program copy methods.
      /// </summary>
      ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity() => CopyToIImmutableApplicationProgram();

      ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()=> CopyToIMutableApplicationProgram();

      #endregion ICodeGeneratedMutableEntity implementation

      /// <summary>
      /// Builds a mutable program from an immutable one; ImmutableApplicationProgram can reach this
      /// internal method from within the same assembly.
      /// </summary>
      internal static IMutableApplicationProgram CopyFromIImmutableApplicationProgram(IImmutableApplicationProgram copyFrom)
      {
         var copiedMutableApplicationProgram = new MutableApplicationProgram();

         using var copyToEntityScope = CopyToEntityScope.GetOrCreateScope();

         // Registering before the children are copied follows the same order as the instance copy
         // method.
         copyToEntityScope.RegisterCopy(copyFrom, copiedMutableApplicationProgram);

         var additionalPropertiesValue = new List<(string, INode)>(copyFrom._additionalProperties);
         var _iriValue = copyFrom._iri;
         var certificationStatusValue = copyFrom.CertificationStatus;
         var descriptionValue = new List<ILanguageTaggedString>(copyFrom.Description);
         var manufacturerValue = copyFrom.Manufacturer;
         var modelValue = copyFrom.Model;
         var titleValue = new List<ILanguageTaggedString>(copyFrom.Title);
         var versionValue = copyFrom.Version;
         // Unlike the instance method, it calls CopyToIMutableAsset on each element directly, with
         // no check for mutable or immutable type. The result is built as a list and then copied
         // into a second list.
         var containsAssetValue = new List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
         // Functionalities are copied the same way, through the shared scope and each element's
         // CopyToIMutableFunctionality.
         var implementsValue = new List<IFunctionality>(copyFrom.Implements.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionality)).ToList());

         // As in the instance copy, the setters run only once all values exist, so the returned
         // object has every field set.
         copiedMutableApplicationProgram._additionalProperties = additionalPropertiesValue;
         copiedMutableApplicationProgram._iri = _iriValue;
         copiedMutableApplicationProgram.CertificationStatus = certificationStatusValue;
         copiedMutableApplicationProgram.Description = descriptionValue;
         copiedMutableApplicationProgram.Manufacturer = manufacturerValue;
         copiedMutableApplicationProgram.Model = modelValue;
         copiedMutableApplicationProgram.Title = titleValue;
         copiedMutableApplicationProgram.Version = versionValue;
         copiedMutableApplicationProgram.ContainsAsset = containsAssetValue;
         copiedMutableApplicationProgram.Implements = implementsValue;

         return copiedMutableApplicationProgram;
      }
   }
}
