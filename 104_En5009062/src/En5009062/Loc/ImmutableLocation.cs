/*
 * Holds one read-only location record. Its text values and its links to equipment, addresses,
 * buildings, floors, rooms, segments, spaces and other locations are each kept as a read-only
 * collection, and Number and State are the only single nullable values. An instance is filled
 * either by the public constructor, which keeps the caller's collections as given, or by the
 * private empty constructor followed by the private setters inside the copy methods.
 * CopyToIImmutableLocation and CopyFromIMutableLocation build a new instance inside a
 * CopyToEntityScope. They register that target before copying any related entity through the
 * scope. CopyToIMutableLocation hands off to MutableLocation, and every explicit interface member
 * routes to one of these two public copy methods.
 */
#nullable enable

using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using VDS.RDF;
using En5009062.Tag;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Vcard.Ns;
namespace En5009062.Loc
{
   /// <summary>
   /// The class carries its location class IRI; each mapped property below carries its own Iri
   /// attribute, and the literal ones also carry a LiteralType.
   /// </summary>
   [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Location")]
   public class ImmutableLocation :UniqueKimInstance,IImmutableLocation
   {
      /// <summary>
      /// Assigns each argument straight to its property through the private setters, so the
      /// instance holds the very collection objects the caller passed. No list is copied here,
      /// unlike in the copy methods, so if a caller keeps a List behind one of these read-only
      /// views, later changes to that list show through this object. Number and State may be null;
      /// the collection arguments are stored without any null check.
      /// </summary>
      public ImmutableLocation(IReadOnlyCollection<(string iri,INode value)> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, string number, string state, IReadOnlyCollection<ILanguageTaggedString> title, IReadOnlyCollection<IImmutableEquipment> containsEquipment, IReadOnlyCollection<IImmutableAddress> hasAddress, IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation, IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction, IReadOnlyCollection<IImmutableBuilding> hasBuilding, IReadOnlyCollection<IImmutableFloor> hasFloor, IReadOnlyCollection<IImmutableLocation> hasLocation, IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage, IReadOnlyCollection<IImmutableOutside> hasOutside, IReadOnlyCollection<IImmutableRoom> hasRoom, IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment, IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment, IReadOnlyCollection<IImmutableSpace> hasSpace)
      {
         _additionalProperties=additionalproperties;
         _iri=iri;
         Comment=comment;
         Description=description;
         Number=number;
         State=state;
         Title=title;
         ContainsEquipment=containsEquipment;
         HasAddress=hasAddress;
         HasAdjacentLocation=hasAdjacentLocation;
         HasApplicationFunction=hasApplicationFunction;
         HasBuilding=hasBuilding;
         HasFloor=hasFloor;
         HasLocation=hasLocation;
         HasLocationUsage=hasLocationUsage;
         HasOutside=hasOutside;
         HasRoom=hasRoom;
         HasRoomSegment=hasRoomSegment;
         HasSiteSegment=hasSiteSegment;
         HasSpace=hasSpace;
      }
      /// <summary>
      /// Private, so only this class can call it; both copy methods use it to make an empty target,
      /// register it with the copy scope and fill it afterwards. Until then every backing field is
      /// null.
      /// </summary>
      private ImmutableLocation()
      {
      }
      /// <summary>
      /// Backing fields are nullable so that the empty instance from the private constructor can
      /// exist before a copy method assigns them.
      /// </summary>
      private IReadOnlyCollection<(string iri,INode value)>? additionalproperties;
      /// <summary>
      /// Order values rise in declaration order, from 118 here to 330 on HasSpace; a property
      /// inserted between two others needs a value between theirs to keep that sequence.
      /// </summary>
      [Order(118)]
      [Iri("http://iot.cyteza.org/_additionalProperties")]
      public IReadOnlyCollection<(string, INode)> _additionalProperties
      {
         // Returns the field through NullableHelper.Required rather than directly, the same
         // pattern used for _iri and every collection property in this class.
         get=>NullableHelper.Required(additionalproperties);
         private set=>additionalproperties=value;
      }
      private string? iri;
      [Order(127)]
      [Iri("http://iot.cyteza.org/_iri")]
      public string _iri
      {
         // Both copy methods pass this string across unchanged, so a copy keeps the same IRI as
         // its source.
         get=>NullableHelper.Required(iri);
         private set=>iri=value;
      }
      private IReadOnlyCollection<string>? comment;
      [Order(136)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
      [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
      public IReadOnlyCollection<string> Comment
      {
         get=>NullableHelper.Required(comment);
         private set=>comment=value;
      }
      private IReadOnlyCollection<ILanguageTaggedString>? description;
      [Order(146)]
      [Iri("http://purl.org/dc/terms/description")]
      [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
      public IReadOnlyCollection<ILanguageTaggedString> Description
      {
         get=>NullableHelper.Required(description);
         private set=>description=value;
      }
      /// <summary>
      /// Number and State are single optional literals.
      /// </summary>
      private string? number;
      [Order(156)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
      [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
      public string? Number
      {
         // Unlike the collection getters, this returns the field as is, so null is a normal value
         // here; both copy methods pass a null Number or State through unchanged.
         get=>number;
         private set=>number=value;
      }
      private string? state;
      [Order(166)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
      [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
      public string? State
      {
         get=>state;
         private set=>state=value;
      }
      /// <summary>
      /// Title and Description hold language-tagged strings, so one location can carry several
      /// entries, one per language tag.
      /// </summary>
      private IReadOnlyCollection<ILanguageTaggedString>? title;
      [Order(176)]
      [Iri("http://purl.org/dc/terms/title")]
      [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
      public IReadOnlyCollection<ILanguageTaggedString> Title
      {
         get=>NullableHelper.Required(title);
         private set=>title=value;
      }
      private IReadOnlyCollection<IImmutableEquipment>? containsEquipment;
      [Order(186)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
      public IReadOnlyCollection<IImmutableEquipment> ContainsEquipment
      {
         get=>NullableHelper.Required(containsEquipment);
         private set=>containsEquipment=value;
      }
      /// <summary>
      /// Exposes the same IImmutableEquipment collection under its wider ILocation element type.
      /// IReadOnlyCollection&lt;T&gt; is covariant, so no conversion or new list is needed; every
      /// explicit ILocation member below follows this pattern.
      /// </summary>
      IReadOnlyCollection<IEquipment> ILocation.ContainsEquipment=>ContainsEquipment;
      private IReadOnlyCollection<IImmutableAddress>? hasAddress;
      /// <summary>
      /// Uses the vCard hasAddress predicate, whereas most other relations here use the loc
      /// namespace.
      /// </summary>
      [Order(198)]
      [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
      public IReadOnlyCollection<IImmutableAddress> HasAddress
      {
         get=>NullableHelper.Required(hasAddress);
         private set=>hasAddress=value;
      }
      IReadOnlyCollection<IAddress> ILocation.HasAddress=>HasAddress;
      /// <summary>
      /// HasAdjacentLocation and HasLocation both point at other locations, so copying either one
      /// recurses into CopyToIImmutableLocation on those entries.
      /// </summary>
      private IReadOnlyCollection<IImmutableLocation>? hasAdjacentLocation;
      [Order(210)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
      public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
      {
         get=>NullableHelper.Required(hasAdjacentLocation);
         private set=>hasAdjacentLocation=value;
      }
      IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation=>HasAdjacentLocation;
      private IReadOnlyCollection<IImmutableApplicationFunction>? hasApplicationFunction;
      [Order(222)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
      public IReadOnlyCollection<IImmutableApplicationFunction> HasApplicationFunction
      {
         get=>NullableHelper.Required(hasApplicationFunction);
         private set=>hasApplicationFunction=value;
      }
      IReadOnlyCollection<IApplicationFunction> ILocation.HasApplicationFunction=>HasApplicationFunction;
      private IReadOnlyCollection<IImmutableBuilding>? hasBuilding;
      [Order(234)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
      public IReadOnlyCollection<IImmutableBuilding> HasBuilding
      {
         get=>NullableHelper.Required(hasBuilding);
         private set=>hasBuilding=value;
      }
      IReadOnlyCollection<IBuilding> ILocation.HasBuilding=>HasBuilding;
      private IReadOnlyCollection<IImmutableFloor>? hasFloor;
      [Order(246)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
      public IReadOnlyCollection<IImmutableFloor> HasFloor
      {
         get=>NullableHelper.Required(hasFloor);
         private set=>hasFloor=value;
      }
      IReadOnlyCollection<IFloor> ILocation.HasFloor=>HasFloor;
      private IReadOnlyCollection<IImmutableLocation>? hasLocation;
      [Order(258)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
      public IReadOnlyCollection<IImmutableLocation> HasLocation
      {
         get=>NullableHelper.Required(hasLocation);
         private set=>hasLocation=value;
      }
      IReadOnlyCollection<ILocation> ILocation.HasLocation=>HasLocation;
      /// <summary>
      /// HasLocationUsage is mapped to an IRI in the tag namespace rather than loc, which is why
      /// En5009062.Tag is imported.
      /// </summary>
      private IReadOnlyCollection<IImmutableLocationUsage>? hasLocationUsage;
      [Order(270)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
      public IReadOnlyCollection<IImmutableLocationUsage> HasLocationUsage
      {
         get=>NullableHelper.Required(hasLocationUsage);
         private set=>hasLocationUsage=value;
      }
      IReadOnlyCollection<ILocationUsage> ILocation.HasLocationUsage=>HasLocationUsage;
      private IReadOnlyCollection<IImmutableOutside>? hasOutside;
      [Order(282)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
      public IReadOnlyCollection<IImmutableOutside> HasOutside
      {
         get=>NullableHelper.Required(hasOutside);
         private set=>hasOutside=value;
      }
      IReadOnlyCollection<IOutside> ILocation.HasOutside=>HasOutside;
      private IReadOnlyCollection<IImmutableRoom>? hasRoom;
      [Order(294)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
      public IReadOnlyCollection<IImmutableRoom> HasRoom
      {
         get=>NullableHelper.Required(hasRoom);
         private set=>hasRoom=value;
      }
      IReadOnlyCollection<IRoom> ILocation.HasRoom=>HasRoom;
      private IReadOnlyCollection<IImmutableRoomSegment>? hasRoomSegment;
      [Order(306)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
      public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
      {
         get=>NullableHelper.Required(hasRoomSegment);
         private set=>hasRoomSegment=value;
      }
      IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment=>HasRoomSegment;
      private IReadOnlyCollection<IImmutableSiteSegment>? hasSiteSegment;
      [Order(318)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
      public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
      {
         get=>NullableHelper.Required(hasSiteSegment);
         private set=>hasSiteSegment=value;
      }
      IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment=>HasSiteSegment;
      private IReadOnlyCollection<IImmutableSpace>? hasSpace;
      [Order(330)]
      [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
      public IReadOnlyCollection<IImmutableSpace> HasSpace
      {
         get=>NullableHelper.Required(hasSpace);
         private set=>hasSpace=value;
      }
      IReadOnlyCollection<ISpace> ILocation.HasSpace=>HasSpace;


      /// <summary>
      /// Builds a new ImmutableLocation. Its literal collections are fresh lists that hold the same
      /// element references, and its relation collections hold copies obtained through the scope.
      /// For example, Comment ["a","b"] and HasRoom [r1,r2,r3] give a new two-item list with the
      /// same strings and a three-item list built by three CopyOrReturnExistingCopy calls, in
      /// source order, because Select and ToList keep order.
      /// </summary>
      public IImmutableLocation CopyToIImmutableLocation()
      {
         // Naming this as copyFrom keeps the body in the same form as the static
         // CopyFromIMutableLocation below.
         var copyFrom=this;
         var copyToEntity=new En5009062.Loc.ImmutableLocation();
         // The using block disposes the scope when copying ends, including when copying a related
         // entity throws.
         using(var copyScope=CopyToEntityScope.GetOrCreateScope())
         {
            // The target is registered for this source before any relation is copied, and it is
            // the very object that is later filled and returned. So the entry made here already
            // points at the final result while the nested copies below run.
            copyScope.RegisterCopy(copyFrom, copyToEntity);
            // ToList snapshots the source collection into a new list and AsReadOnly wraps it, so
            // the copy shares no list object with the source. The tuples, strings, INode values
            // and tagged strings themselves are not cloned.
            var eAdditionalPropertiesList=copyFrom._additionalProperties.ToList();
            var eAdditionalProperties=eAdditionalPropertiesList.AsReadOnly();
            var eIri=copyFrom._iri;
            var eCommentList=copyFrom.Comment.ToList();
            var eComment=eCommentList.AsReadOnly();
            var eDescriptionList=copyFrom.Description.ToList();
            var eDescription=eDescriptionList.AsReadOnly();
            var eNumber=copyFrom.Number;
            var eState=copyFrom.State;
            var eTitleList=copyFrom.Title.ToList();
            var eTitle=eTitleList.AsReadOnly();
            // Each related entity goes to CopyOrReturnExistingCopy together with its own
            // CopyToIImmutableEquipment as the delegate. ToList forces the lazy Select to run now,
            // inside the scope, rather than later after the using block has ended.
            var eContainsEquipmentList=copyFrom.ContainsEquipment.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEquipment);}).ToList();
            var eContainsEquipment=eContainsEquipmentList.AsReadOnly();
            var eHasAddressList=copyFrom.HasAddress.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableAddress);}).ToList();
            var eHasAddress=eHasAddressList.AsReadOnly();
            // Adjacent locations are copied through this same method, so a chain of adjacent
            // locations is walked recursively within the one scope.
            var eHasAdjacentLocationList=copyFrom.HasAdjacentLocation.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocation);}).ToList();
            var eHasAdjacentLocation=eHasAdjacentLocationList.AsReadOnly();
            var eHasApplicationFunctionList=copyFrom.HasApplicationFunction.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableApplicationFunction);}).ToList();
            var eHasApplicationFunction=eHasApplicationFunctionList.AsReadOnly();
            var eHasBuildingList=copyFrom.HasBuilding.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableBuilding);}).ToList();
            var eHasBuilding=eHasBuildingList.AsReadOnly();
            var eHasFloorList=copyFrom.HasFloor.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableFloor);}).ToList();
            var eHasFloor=eHasFloorList.AsReadOnly();
            var eHasLocationList=copyFrom.HasLocation.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocation);}).ToList();
            var eHasLocation=eHasLocationList.AsReadOnly();
            var eHasLocationUsageList=copyFrom.HasLocationUsage.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocationUsage);}).ToList();
            var eHasLocationUsage=eHasLocationUsageList.AsReadOnly();
            var eHasOutsideList=copyFrom.HasOutside.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableOutside);}).ToList();
            var eHasOutside=eHasOutsideList.AsReadOnly();
            var eHasRoomList=copyFrom.HasRoom.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableRoom);}).ToList();
            var eHasRoom=eHasRoomList.AsReadOnly();
            var eHasRoomSegmentList=copyFrom.HasRoomSegment.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableRoomSegment);}).ToList();
            var eHasRoomSegment=eHasRoomSegmentList.AsReadOnly();
            var eHasSiteSegmentList=copyFrom.HasSiteSegment.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableSiteSegment);}).ToList();
            var eHasSiteSegment=eHasSiteSegmentList.AsReadOnly();
            var eHasSpaceList=copyFrom.HasSpace.Select(propertyToCopy=>{return copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableSpace);}).ToList();
            var eHasSpace=eHasSpaceList.AsReadOnly();
            // Every value is computed before any setter runs, so the registered target stays empty
            // until all relations are copied. If a nested copy throws, nothing is assigned and the
            // target is never returned.
            copyToEntity._additionalProperties=eAdditionalProperties;
            copyToEntity._iri=eIri;
            copyToEntity.Comment=eComment;
            copyToEntity.Description=eDescription;
            copyToEntity.Number=eNumber;
            copyToEntity.State=eState;
            copyToEntity.Title=eTitle;
            copyToEntity.ContainsEquipment=eContainsEquipment;
            copyToEntity.HasAddress=eHasAddress;
            copyToEntity.HasAdjacentLocation=eHasAdjacentLocation;
            copyToEntity.HasApplicationFunction=eHasApplicationFunction;
            copyToEntity.HasBuilding=eHasBuilding;
            copyToEntity.HasFloor=eHasFloor;
            copyToEntity.HasLocation=eHasLocation;
            copyToEntity.HasLocationUsage=eHasLocationUsage;
            copyToEntity.HasOutside=eHasOutside;
            copyToEntity.HasRoom=eHasRoom;
            copyToEntity.HasRoomSegment=eHasRoomSegment;
            copyToEntity.HasSiteSegment=eHasSiteSegment;
            copyToEntity.HasSpace=eHasSpace;
            return copyToEntity;
         }
      }
      /// <summary>
      /// Passes this instance to MutableLocation.CopyFromIImmutableLocation, which builds the
      /// mutable counterpart; the opposite direction is the static CopyFromIMutableLocation at the
      /// end of this class.
      /// </summary>
      public IMutableLocation CopyToIMutableLocation()
      {
         return MutableLocation.CopyFromIImmutableLocation(this);
      }





      #region Explicit interface implementations

      /// <summary>
      /// Each explicit member returns the result of one of the two public copy methods. The
      /// immutable-side calls therefore all give a new ImmutableLocation, and the mutable-side
      /// calls all give MutableLocation's result.
      /// </summary>
      En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation()
      {
         return CopyToIImmutableLocation();
      }

      En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation()
      {
         return CopyToIMutableLocation();
      }

      /// <summary>
      /// Copying through the generic thing interface still yields a full location copy, because the
      /// call is routed to CopyToIImmutableLocation.
      /// </summary>
      IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
      {
         return CopyToIImmutableLocation();
      }

      IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
      {
         return CopyToIMutableLocation();
      }

      /// <summary>
      /// The Owl thing interface in the Kim predefined namespace is a distinct type from
      /// En5009062.Core.IImmutableThing, so it needs its own pair of explicit members with the same
      /// routing.
      /// </summary>
      global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
      {
         return CopyToIImmutableLocation();
      }

      global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
      {
         return CopyToIMutableLocation();
      }

      /// <summary>
      /// The code-generated entity copies route here too, so code that holds only
      /// ICodeGeneratedImmutableEntity still gets a typed location copy.
      /// </summary>
      ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
      {
         return CopyToIImmutableLocation();
      }

      ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
      {
         return CopyToIMutableLocation();
      }

      #endregion

      /// <summary>
      /// Builds an immutable snapshot of a mutable location with the same steps as
      /// CopyToIImmutableLocation, except that each relation element is dispatched by its runtime
      /// type. It is internal, so only code in this assembly can call it.
      /// </summary>
      internal static IImmutableLocation CopyFromIMutableLocation(IMutableLocation copyFrom)
      {
         var copyToEntity=new En5009062.Loc.ImmutableLocation();
         using(var copyScope=CopyToEntityScope.GetOrCreateScope())
         {
            // As above, the empty target is registered for the mutable source before any relation
            // is copied.
            copyScope.RegisterCopy(copyFrom, copyToEntity);
            // new List<T>(source) copies the current elements into a list the mutable source does
            // not hold, so later edits to the mutable location's collections do not reach this
            // copy.
            var eAdditionalPropertiesList=new List<(string iri,INode value)>(copyFrom._additionalProperties);
            var eAdditionalProperties=eAdditionalPropertiesList.AsReadOnly();
            var eIri=copyFrom._iri;
            var eCommentList=new List<string>(copyFrom.Comment);
            var eComment=eCommentList.AsReadOnly();
            var eDescriptionList=new List<ILanguageTaggedString>(copyFrom.Description);
            var eDescription=eDescriptionList.AsReadOnly();
            // Number and State are plain strings, so copying the reference is enough; a null stays
            // null.
            var eNumber=copyFrom.Number;
            var eState=copyFrom.State;
            var eTitleList=new List<ILanguageTaggedString>(copyFrom.Title);
            var eTitle=eTitleList.AsReadOnly();
            // Each element is tested for the mutable interface first and copied through that
            // interface's method; otherwise it is cast to the immutable interface. An element that
            // is neither gives null from the as-cast, and that null is passed to
            // InvalidOperationWhenNull before any copy method is taken. For example, [m, i], with
            // one mutable and one immutable piece of equipment, yields two copies in that order,
            // one through each branch.
            var eContainsEquipmentList=copyFrom.ContainsEquipment.Select(propertyToCopy=>{return propertyToCopy is IMutableEquipment pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableEquipment) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment);}).ToList();
            var eContainsEquipment=eContainsEquipmentList.AsReadOnly();
            var eHasAddressList=copyFrom.HasAddress.Select(propertyToCopy=>{return propertyToCopy is IMutableAddress pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableAddress) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAddress).InvalidOperationWhenNull().CopyToIImmutableAddress);}).ToList();
            var eHasAddress=eHasAddressList.AsReadOnly();
            // Mutable adjacent locations go to their own CopyToIImmutableLocation, and immutable
            // ones go to the instance method above; either way they are copied within the same
            // scope.
            var eHasAdjacentLocationList=copyFrom.HasAdjacentLocation.Select(propertyToCopy=>{return propertyToCopy is IMutableLocation pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableLocation) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation);}).ToList();
            var eHasAdjacentLocation=eHasAdjacentLocationList.AsReadOnly();
            var eHasApplicationFunctionList=copyFrom.HasApplicationFunction.Select(propertyToCopy=>{return propertyToCopy is IMutableApplicationFunction pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableApplicationFunction) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIImmutableApplicationFunction);}).ToList();
            var eHasApplicationFunction=eHasApplicationFunctionList.AsReadOnly();
            var eHasBuildingList=copyFrom.HasBuilding.Select(propertyToCopy=>{return propertyToCopy is IMutableBuilding pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableBuilding) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull().CopyToIImmutableBuilding);}).ToList();
            var eHasBuilding=eHasBuildingList.AsReadOnly();
            var eHasFloorList=copyFrom.HasFloor.Select(propertyToCopy=>{return propertyToCopy is IMutableFloor pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableFloor) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull().CopyToIImmutableFloor);}).ToList();
            var eHasFloor=eHasFloorList.AsReadOnly();
            var eHasLocationList=copyFrom.HasLocation.Select(propertyToCopy=>{return propertyToCopy is IMutableLocation pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableLocation) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation);}).ToList();
            var eHasLocation=eHasLocationList.AsReadOnly();
            var eHasLocationUsageList=copyFrom.HasLocationUsage.Select(propertyToCopy=>{return propertyToCopy is IMutableLocationUsage pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableLocationUsage) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocationUsage).InvalidOperationWhenNull().CopyToIImmutableLocationUsage);}).ToList();
            var eHasLocationUsage=eHasLocationUsageList.AsReadOnly();
            var eHasOutsideList=copyFrom.HasOutside.Select(propertyToCopy=>{return propertyToCopy is IMutableOutside pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableOutside) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull().CopyToIImmutableOutside);}).ToList();
            var eHasOutside=eHasOutsideList.AsReadOnly();
            var eHasRoomList=copyFrom.HasRoom.Select(propertyToCopy=>{return propertyToCopy is IMutableRoom pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableRoom) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull().CopyToIImmutableRoom);}).ToList();
            var eHasRoom=eHasRoomList.AsReadOnly();
            var eHasRoomSegmentList=copyFrom.HasRoomSegment.Select(propertyToCopy=>{return propertyToCopy is IMutableRoomSegment pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableRoomSegment) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull().CopyToIImmutableRoomSegment);}).ToList();
            var eHasRoomSegment=eHasRoomSegmentList.AsReadOnly();
            var eHasSiteSegmentList=copyFrom.HasSiteSegment.Select(propertyToCopy=>{return propertyToCopy is IMutableSiteSegment pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableSiteSegment) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSiteSegment).InvalidOperationWhenNull().CopyToIImmutableSiteSegment);}).ToList();
            var eHasSiteSegment=eHasSiteSegmentList.AsReadOnly();
            var eHasSpaceList=copyFrom.HasSpace.Select(propertyToCopy=>{return propertyToCopy is IMutableSpace pMutable ? copyScope.CopyOrReturnExistingCopy(propertyToCopy, pMutable.CopyToIImmutableSpace) : copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull().CopyToIImmutableSpace);}).ToList();
            var eHasSpace=eHasSpaceList.AsReadOnly();
            // Assignment happens only after every relation copy has finished, matching the order
            // in the instance copy method.
            copyToEntity._additionalProperties=eAdditionalProperties;
            copyToEntity._iri=eIri;
            copyToEntity.Comment=eComment;
            copyToEntity.Description=eDescription;
            copyToEntity.Number=eNumber;
            copyToEntity.State=eState;
            copyToEntity.Title=eTitle;
            copyToEntity.ContainsEquipment=eContainsEquipment;
            copyToEntity.HasAddress=eHasAddress;
            copyToEntity.HasAdjacentLocation=eHasAdjacentLocation;
            copyToEntity.HasApplicationFunction=eHasApplicationFunction;
            copyToEntity.HasBuilding=eHasBuilding;
            copyToEntity.HasFloor=eHasFloor;
            copyToEntity.HasLocation=eHasLocation;
            copyToEntity.HasLocationUsage=eHasLocationUsage;
            copyToEntity.HasOutside=eHasOutside;
            copyToEntity.HasRoom=eHasRoom;
            copyToEntity.HasRoomSegment=eHasRoomSegment;
            copyToEntity.HasSiteSegment=eHasSiteSegment;
            copyToEntity.HasSpace=eHasSpace;
            // Returns the same object that was registered with the scope at the start.
            return copyToEntity;
         }
      }
   }
}
