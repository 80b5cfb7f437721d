/*
 * Holds a read-only site entity whose values and collections are set once, and converts between it
 * and its mutable form. CopyToIImmutableSite and CopyFromIMutableSite both follow the same order.
 * Each opens a CopyToEntityScope and registers the new instance with it. Each then builds every
 * collection into a fresh ReadOnlyCollection and only at the end assigns all members through
 * private setters. Related entities are handed to that scope to be copied, while strings, tagged
 * strings and the RDF nodes inside tuples are carried over by reference. The explicit interface
 * members send every inherited copy or collection request to these same methods and properties.
 */
using En5009062.Core;
using En5009062.Tag;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VDS.RDF;
using Vcard.Ns;

namespace En5009062.Loc {
  /// <summary>
  ///   <para>Site is a place where part of an installation of a domain is located.</para>
  /// </summary>
  [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Site")]
  public class ImmutableSite : UniqueKimInstance, IImmutableSite, ISite {
    /// <summary>
    /// Builds a new ImmutableSite from this one even though this instance is already immutable. The
    /// result gets its own lists, and each related entity is replaced by whatever the shared scope
    /// returns for it. The private constructor leaves copy empty, so it is filled only by the
    /// assignments at the end of the using block.
    /// </summary>
    public IImmutableSite CopyToIImmutableSite() {
      var readFrom = this;
      var copy = new ImmutableSite();
      // The scope is entered with using, so it is disposed when the block ends, after the return
      // statement has produced copy. Every nested CopyOrReturnExistingCopy call below runs while
      // the scope is still open.
      using (var scope = CopyToEntityScope.GetOrCreateScope()) {
        // The source and copy are registered as a pair before any related entity is copied. The
        // scope therefore already holds this site's copy while nested copies of equipment,
        // locations and the rest are being made.
        scope.RegisterCopy(readFrom, copy);
        // ToList makes a new list that only the ReadOnlyCollection wrapper refers to. The tuples
        // are value types and are copied, but the INode each one holds is a reference, so the copy
        // points at the same RDF nodes as the source.
        var tmpadditionalproperties = (new System.Collections.ObjectModel.ReadOnlyCollection<ValueTuple<string, INode>>(readFrom._additionalProperties.ToList()));
        // The IRI is read through the _iri getter, which passes the field through
        // NullableHelper.Required. The string is reused as is, since strings cannot change.
        var tmpiri = readFrom._iri;
        // Comment, Description and Title each get a new list, but its elements are the same string
        // and ILanguageTaggedString objects as in the source; only the containers are duplicated.
        var tmpcomment = (new System.Collections.ObjectModel.ReadOnlyCollection<System.String>(readFrom.Comment.ToList()));
        var tmpdescription = (new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(
          readFrom.Description.ToList()));
        // Number and State are read without NullableHelper.Required, so a null value is carried
        // into the copy unchanged.
        var tmpnumber = (readFrom.Number);
        var tmpstate = (readFrom.State);
        var tmptitle = (new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(
          readFrom.Title.ToList()));
        // Every related collection follows this pattern. Select hands each element to the scope
        // together with a lambda that calls the element's own copy method. ToList runs the whole
        // sequence while the scope is still open, and it is also needed because the
        // ReadOnlyCollection constructor takes an IList, not a deferred Select. For example, three
        // equipment items give a list of three results in the same order, and an empty collection
        // gives an empty ReadOnlyCollection, not null.
        var tmpcontainsEquipment = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableEquipment>(
           readFrom.ContainsEquipment
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableEquipment())
                )
            ).ToList()));
        // Addresses use the Vcard.Ns interfaces but go through the same scope as the entities of
        // this namespace, so they take part in the same registration of source and copy.
        var tmphasAddress = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAddress>(
           readFrom.HasAddress
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableAddress())
                )
            ).ToList()));
        // HasAdjacentLocation and HasLocation share the element type IImmutableLocation, and
        // HasAdjacentLocation is built first. A location held in both is therefore handed to the
        // scope from here first, and a second time when HasLocation is built.
        var tmphasAdjacentLocation = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(
           readFrom.HasAdjacentLocation
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableLocation())
                )
            ).ToList()));
        var tmphasApplicationFunction = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableApplicationFunction>(
           readFrom.HasApplicationFunction
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableApplicationFunction())
                )
            ).ToList()));
        var tmphasBuilding = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableBuilding>(
           readFrom.HasBuilding
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableBuilding())
                )
            ).ToList()));
        var tmphasFloor = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFloor>(
           readFrom.HasFloor
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableFloor())
                )
            ).ToList()));
        // Same element type as HasAdjacentLocation, but the result is a separate list, so the copy
        // keeps the two relations apart just as the source does.
        var tmphasLocation = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(
           readFrom.HasLocation
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableLocation())
                )
            ).ToList()));
        var tmphasLocationUsage = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocationUsage>(
           readFrom.HasLocationUsage
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableLocationUsage())
                )
            ).ToList()));
        var tmphasOutside = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableOutside>(
           readFrom.HasOutside
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableOutside())
                )
            ).ToList()));
        var tmphasRoom = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoom>(
           readFrom.HasRoom
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableRoom())
                )
            ).ToList()));
        var tmphasRoomSegment = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoomSegment>(
           readFrom.HasRoomSegment
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableRoomSegment())
                )
            ).ToList()));
        var tmphasSiteSegment = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSiteSegment>(
           readFrom.HasSiteSegment
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableSiteSegment())
                )
            ).ToList()));
        var tmphasSpace = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSpace>(
           readFrom.HasSpace
            .Select(
              propertyToCopy => 
                scope.CopyOrReturnExistingCopy(
                  propertyToCopy,
                  (() =>
                    propertyToCopy
                      .CopyToIImmutableSpace())
                )
            ).ToList()));
        // No member of copy is set until every temporary has been computed. If a nested copy
        // throws, the method leaves without assigning anything, and copy is never returned. The
        // assignments use private setters, which only this class can call.
        copy._additionalProperties = tmpadditionalproperties;
        copy._iri = tmpiri;
        copy.Comment = tmpcomment;
        copy.Description = tmpdescription;
        copy.Number = tmpnumber;
        copy.State = tmpstate;
        copy.Title = tmptitle;
        copy.ContainsEquipment = tmpcontainsEquipment;
        copy.HasAddress = tmphasAddress;
        copy.HasAdjacentLocation = tmphasAdjacentLocation;
        copy.HasApplicationFunction = tmphasApplicationFunction;
        copy.HasBuilding = tmphasBuilding;
        copy.HasFloor = tmphasFloor;
        copy.HasLocation = tmphasLocation;
        copy.HasLocationUsage = tmphasLocationUsage;
        copy.HasOutside = tmphasOutside;
        copy.HasRoom = tmphasRoom;
        copy.HasRoomSegment = tmphasRoomSegment;
        copy.HasSiteSegment = tmphasSiteSegment;
        copy.HasSpace = tmphasSpace;
        return copy;
      }
    }
    /// <summary>
    /// Conversion to the mutable form is done by MutableSite, which reads this instance as its
    /// source.
    /// </summary>
    public IMutableSite CopyToIMutableSite() => MutableSite.CopyFromIImmutableSite(this);

    /// <summary>
    /// Each explicit implementation answers a copy request made through a base interface by
    /// returning a full site copy. A caller holding the site as a location, a thing or a generated
    /// entity therefore still gets a site back. The unqualified IImmutableLocation here resolves
    /// through the usings and the Loc namespace, and it must differ from
    /// En5009062.Core.IImmutableLocation, because implementing one member twice would not compile.
    /// </summary>
    IImmutableLocation IImmutableLocation.CopyToIImmutableLocation() => CopyToIImmutableSite();
    IMutableLocation IImmutableLocation.CopyToIMutableLocation() => CopyToIMutableSite();
    /// <summary>
    /// The Core location and thing interfaces are routed to the same two site copy methods, paired
    /// by whether they ask for an immutable or a mutable result.
    /// </summary>
    En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation() => CopyToIImmutableSite();
    En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation() => CopyToIMutableSite();
    En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableSite();
    En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => CopyToIMutableSite();
    /// <summary>
    /// The Owl and ICodeGenerated entries do the same for the library's base interfaces, so every
    /// route ends in CopyToIImmutableSite or in MutableSite.CopyFromIImmutableSite.
    /// </summary>
    Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableSite();
    Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableSite();
    Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableSite();
    Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableSite();
    /// <summary>
    /// Builds an ImmutableSite from a mutable site, using the same scope, temporaries and
    /// assign-last order as CopyToIImmutableSite. The lists are copied with the List constructor at
    /// this moment, so later edits to the mutable source do not reach the new instance. The related
    /// collections differ because their elements may be either mutable or immutable.
    /// </summary>
    internal static IImmutableSite CopyFromIMutableSite(IMutableSite copyFrom) {
      var copy = new ImmutableSite();
      using (var scope = CopyToEntityScope.GetOrCreateScope()) {
        // The mutable source is mapped to the new copy before any nested copy starts.
        scope.RegisterCopy(copyFrom, copy);
        // The tuples are copied out of the mutable source here. The INode references inside them
        // stay shared with the source.
        var tmpadditionalproperties = (new System.Collections.ObjectModel.ReadOnlyCollection<ValueTuple<string, INode>>(new List<ValueTuple<string, INode>>(copyFrom._additionalProperties)));
        var tmpiri = copyFrom._iri;
        var tmpcomment = (new System.Collections.ObjectModel.ReadOnlyCollection<System.String>(new List<string>(copyFrom.Comment)));
        var tmpdescription = (new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(
          new List<ILanguageTaggedString>(copyFrom.Description)));
        var tmpnumber = copyFrom.Number;
        var tmpstate = copyFrom.State;
        var tmptitle = (new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(
          new List<ILanguageTaggedString>(copyFrom.Title)));
        // Each element is first tested against the mutable interface, and on a match its
        // CopyToIImmutableEquipment method group becomes the factory handed to the scope.
        // Otherwise the element is cast to the immutable interface. A failed cast gives null,
        // which goes to NullableHelper.InvalidOperationWhenNull before the method group is formed.
        var tmpcontainsEquipment = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableEquipment>(
           copyFrom.ContainsEquipment
            .Select(
              propertyToCopy => 
                propertyToCopy is En5009062.Core.IMutableEquipment mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableEquipment)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEquipment, null, 552).CopyToIImmutableEquipment)
            ).ToList()));
        // Because these factories are method groups rather than lambdas, each receiver is
        // evaluated when its delegate is created. For an immutable element, the cast and the
        // InvalidOperationWhenNull check therefore run before the scope is consulted, even if the
        // scope then returns a copy it already holds.
        var tmphasAddress = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAddress>(
           copyFrom.HasAddress
            .Select(
              propertyToCopy => 
                propertyToCopy is Vcard.Ns.IMutableAddress mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableAddress)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAddress, null, 560).CopyToIImmutableAddress)
            ).ToList()));
        // An element that is already immutable is not reused directly. Its own
        // CopyToIImmutableLocation is still offered to the scope as the factory.
        var tmphasAdjacentLocation = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(
           copyFrom.HasAdjacentLocation
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableLocation mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableLocation)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocation, null, 568).CopyToIImmutableLocation)
            ).ToList()));
        var tmphasApplicationFunction = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableApplicationFunction>(
           copyFrom.HasApplicationFunction
            .Select(
              propertyToCopy => 
                propertyToCopy is En5009062.Core.IMutableApplicationFunction mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableApplicationFunction)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableApplicationFunction, null, 576).CopyToIImmutableApplicationFunction)
            ).ToList()));
        var tmphasBuilding = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableBuilding>(
           copyFrom.HasBuilding
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableBuilding mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableBuilding)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableBuilding, null, 584).CopyToIImmutableBuilding)
            ).ToList()));
        var tmphasFloor = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFloor>(
           copyFrom.HasFloor
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableFloor mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableFloor)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFloor, null, 592).CopyToIImmutableFloor)
            ).ToList()));
        var tmphasLocation = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(
           copyFrom.HasLocation
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableLocation mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableLocation)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocation, null, 600).CopyToIImmutableLocation)
            ).ToList()));
        // Usages are tested against the Tag namespace's mutable interface. An element that
        // implements neither that interface nor IImmutableLocationUsage reaches
        // InvalidOperationWhenNull as null.
        var tmphasLocationUsage = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocationUsage>(
           copyFrom.HasLocationUsage
            .Select(
              propertyToCopy => 
                propertyToCopy is En5009062.Tag.IMutableLocationUsage mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableLocationUsage)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocationUsage, null, 608).CopyToIImmutableLocationUsage)
            ).ToList()));
        var tmphasOutside = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableOutside>(
           copyFrom.HasOutside
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableOutside mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableOutside)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableOutside, null, 616).CopyToIImmutableOutside)
            ).ToList()));
        var tmphasRoom = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoom>(
           copyFrom.HasRoom
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableRoom mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableRoom)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableRoom, null, 624).CopyToIImmutableRoom)
            ).ToList()));
        var tmphasRoomSegment = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoomSegment>(
           copyFrom.HasRoomSegment
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableRoomSegment mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableRoomSegment)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableRoomSegment, null, 632).CopyToIImmutableRoomSegment)
            ).ToList()));
        var tmphasSiteSegment = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSiteSegment>(
           copyFrom.HasSiteSegment
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableSiteSegment mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableSiteSegment)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableSiteSegment, null, 640).CopyToIImmutableSiteSegment)
            ).ToList()));
        var tmphasSpace = (new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSpace>(
           copyFrom.HasSpace
            .Select(
              propertyToCopy => 
                propertyToCopy is IMutableSpace mutableProperty
                  ? scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      mutableProperty.CopyToIImmutableSpace)
                  : scope.CopyOrReturnExistingCopy(
                      propertyToCopy,
                      NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableSpace, null, 648).CopyToIImmutableSpace)
            ).ToList()));
        // All members are assigned together only after every collection is built, so a failure in
        // any nested copy ends the method before copy is returned.
        copy._additionalProperties = tmpadditionalproperties;
        copy._iri = tmpiri;
        copy.Comment = tmpcomment;
        copy.Description = tmpdescription;
        copy.Number = tmpnumber;
        copy.State = tmpstate;
        copy.Title = tmptitle;
        copy.ContainsEquipment = tmpcontainsEquipment;
        copy.HasAddress = tmphasAddress;
        copy.HasAdjacentLocation = tmphasAdjacentLocation;
        copy.HasApplicationFunction = tmphasApplicationFunction;
        copy.HasBuilding = tmphasBuilding;
        copy.HasFloor = tmphasFloor;
        copy.HasLocation = tmphasLocation;
        copy.HasLocationUsage = tmphasLocationUsage;
        copy.HasOutside = tmphasOutside;
        copy.HasRoom = tmphasRoom;
        copy.HasRoomSegment = tmphasRoomSegment;
        copy.HasSiteSegment = tmphasSiteSegment;
        copy.HasSpace = tmphasSpace;
        return copy;
      }
    }
    /// <summary>
    /// Stores every argument as given. Unlike the copy methods, it neither copies the collections
    /// nor runs elements through a scope, so the instance refers to the caller's own collection
    /// objects and elements. A null collection is met only later, by NullableHelper.Required in the
    /// matching getter, while Number and State have no such getter check.
    /// </summary>
    public ImmutableSite(IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, string number, string state, IReadOnlyCollection<ILanguageTaggedString> title, IReadOnlyCollection<IImmutableEquipment> containsEquipment, IReadOnlyCollection<IImmutableAddress> hasAddress, IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation, IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction, IReadOnlyCollection<IImmutableBuilding> hasBuilding, IReadOnlyCollection<IImmutableFloor> hasFloor, IReadOnlyCollection<IImmutableLocation> hasLocation, IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage, IReadOnlyCollection<IImmutableOutside> hasOutside, IReadOnlyCollection<IImmutableRoom> hasRoom, IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment, IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment, IReadOnlyCollection<IImmutableSpace> hasSpace) {
      this.additionalproperties = additionalproperties;
      this.iri = iri;
      this.comment = comment;
      this.description = description;
      this.number = number;
      this.state = state;
      this.title = title;
      this.containsEquipment = containsEquipment;
      this.hasAddress = hasAddress;
      this.hasAdjacentLocation = hasAdjacentLocation;
      this.hasApplicationFunction = hasApplicationFunction;
      this.hasBuilding = hasBuilding;
      this.hasFloor = hasFloor;
      this.hasLocation = hasLocation;
      this.hasLocationUsage = hasLocationUsage;
      this.hasOutside = hasOutside;
      this.hasRoom = hasRoom;
      this.hasRoomSegment = hasRoomSegment;
      this.hasSiteSegment = hasSiteSegment;
      this.hasSpace = hasSpace;
    }
    /// <summary>
    /// These fields back the properties below. They are null after the private constructor until a
    /// copy method assigns them, and otherwise hold whatever the public constructor received.
    /// </summary>
    private IReadOnlyCollection<System.ValueTuple<string, INode>> additionalproperties;
    private string iri;
    private IReadOnlyCollection<System.String> comment;
    private IReadOnlyCollection<ILanguageTaggedString> description;
    private string number;
    private string state;
    private IReadOnlyCollection<ILanguageTaggedString> title;
    private IReadOnlyCollection<IImmutableEquipment> containsEquipment;
    private IReadOnlyCollection<IImmutableAddress> hasAddress;
    private IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation;
    private IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction;
    private IReadOnlyCollection<IImmutableBuilding> hasBuilding;
    private IReadOnlyCollection<IImmutableFloor> hasFloor;
    private IReadOnlyCollection<IImmutableLocation> hasLocation;
    private IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage;
    private IReadOnlyCollection<IImmutableOutside> hasOutside;
    private IReadOnlyCollection<IImmutableRoom> hasRoom;
    private IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment;
    private IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment;
    private IReadOnlyCollection<IImmutableSpace> hasSpace;
    /// <summary>
    /// This constructor is called only by the two copy methods, which fill the instance through the
    /// private setters once all values are ready.
    /// </summary>
    private ImmutableSite() { ; }
    /// <summary>
    ///   <para>Auxiliary Functionality for codegeneration to handle existing uninterpreted additional properties.</para>
    /// </summary>
    [Order(118)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public IReadOnlyCollection<ValueTuple<string, INode>> _additionalProperties {
      // The _iri getter and every collection getter pass their field through
      // NullableHelper.Required, each with its own number. The setters are private and are used
      // only inside the copy methods, so the values do not change after an instance is returned.
      get => NullableHelper.Required(additionalproperties, null, 122);
      private set => additionalproperties = value;
    }
    /// <summary>
    ///   <para>Auxiliary Functionality for codegeneration that can provide the iri of an entity.</para>
    /// </summary>
    [Order(127)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri {
      get => NullableHelper.Required(iri, null, 131);
      // Both copy methods take the source's _iri unchanged, so a copy reports the same IRI as the
      // entity it came from.
      private set => iri = value;
    }
    /// <summary>
    ///   <para>A comment.</para>
    /// </summary>
    [Order(136)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public IReadOnlyCollection<System.String> Comment {
      get => NullableHelper.Required(comment, null, 141);
      private set => comment = value;
    }
    /// <summary>
    ///   <para>An account of the resource.</para>
    /// </summary>
    [Order(146)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IReadOnlyCollection<ILanguageTaggedString> Description {
      get => NullableHelper.Required(description, null, 151);
      private set => description = value;
    }
    /// <summary>
    ///   <para>
    /// Number which identifies or labels a thing.
    /// Could be a unique identifier. If used together with name, the number should be stored without the name.
    /// </para>
    /// </summary>
    [Order(156)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string Number {
      // Number and State return the field directly, without NullableHelper.Required, so these two
      // may be null on an instance.
      get => number;
      private set => number = value;
    }
    /// <summary>
    ///   <para>
    /// May be used to describe the state. E.g.: operational, maintenance, broken.
    /// </para>
    /// </summary>
    [Order(166)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
    [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    public string State {
      get => state;
      private set => state = value;
    }
    /// <summary>
    ///   <para>A name given to the resource.</para>
    /// </summary>
    [Order(176)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IReadOnlyCollection<ILanguageTaggedString> Title {
      get => NullableHelper.Required(title, null, 181);
      private set => title = value;
    }
    [Order(186)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
    public IReadOnlyCollection<IImmutableEquipment> ContainsEquipment {
      get => NullableHelper.Required(containsEquipment, null, 190);
      private set => containsEquipment = value;
    }
    /// <summary>
    /// The ILocation view returns the same collection object, typed with the wider element
    /// interface. IReadOnlyCollection is covariant in its element type, so no new list is made.
    /// </summary>
    IReadOnlyCollection<IEquipment> ILocation.ContainsEquipment => ContainsEquipment;
    [Order(198)]
    [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
    public IReadOnlyCollection<IImmutableAddress> HasAddress {
      get => NullableHelper.Required(hasAddress, null, 202);
      private set => hasAddress = value;
    }
    IReadOnlyCollection<IAddress> ILocation.HasAddress => HasAddress;
    [Order(210)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
    public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation {
      get => NullableHelper.Required(hasAdjacentLocation, null, 214);
      private set => hasAdjacentLocation = value;
    }
    IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation => HasAdjacentLocation;
    [Order(222)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
    public IReadOnlyCollection<IImmutableApplicationFunction> HasApplicationFunction {
      get => NullableHelper.Required(hasApplicationFunction, null, 226);
      private set => hasApplicationFunction = value;
    }
    IReadOnlyCollection<IApplicationFunction> ILocation.HasApplicationFunction => HasApplicationFunction;
    [Order(234)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
    public IReadOnlyCollection<IImmutableBuilding> HasBuilding {
      get => NullableHelper.Required(hasBuilding, null, 238);
      private set => hasBuilding = value;
    }
    IReadOnlyCollection<IBuilding> ILocation.HasBuilding => HasBuilding;
    [Order(246)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
    public IReadOnlyCollection<IImmutableFloor> HasFloor {
      get => NullableHelper.Required(hasFloor, null, 250);
      private set => hasFloor = value;
    }
    IReadOnlyCollection<IFloor> ILocation.HasFloor => HasFloor;
    [Order(258)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
    public IReadOnlyCollection<IImmutableLocation> HasLocation {
      get => NullableHelper.Required(hasLocation, null, 262);
      private set => hasLocation = value;
    }
    /// <summary>
    /// HasLocation and HasAdjacentLocation both appear as ILocation collections through this
    /// interface, but each returns its own list.
    /// </summary>
    IReadOnlyCollection<ILocation> ILocation.HasLocation => HasLocation;
    [Order(270)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
    public IReadOnlyCollection<IImmutableLocationUsage> HasLocationUsage {
      get => NullableHelper.Required(hasLocationUsage, null, 274);
      private set => hasLocationUsage = value;
    }
    IReadOnlyCollection<ILocationUsage> ILocation.HasLocationUsage => HasLocationUsage;
    [Order(282)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
    public IReadOnlyCollection<IImmutableOutside> HasOutside {
      get => NullableHelper.Required(hasOutside, null, 286);
      private set => hasOutside = value;
    }
    IReadOnlyCollection<IOutside> ILocation.HasOutside => HasOutside;
    [Order(294)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
    public IReadOnlyCollection<IImmutableRoom> HasRoom {
      get => NullableHelper.Required(hasRoom, null, 298);
      private set => hasRoom = value;
    }
    IReadOnlyCollection<IRoom> ILocation.HasRoom => HasRoom;
    [Order(306)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
    public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment {
      get => NullableHelper.Required(hasRoomSegment, null, 310);
      private set => hasRoomSegment = value;
    }
    IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment => HasRoomSegment;
    [Order(318)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
    public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment {
      get => NullableHelper.Required(hasSiteSegment, null, 322);
      private set => hasSiteSegment = value;
    }
    IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment => HasSiteSegment;
    [Order(330)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
    public IReadOnlyCollection<IImmutableSpace> HasSpace {
      get => NullableHelper.Required(hasSpace, null, 334);
      private set => hasSpace = value;
    }
    /// <summary>
    /// As with the other ILocation members, nothing is converted or copied: a caller using the
    /// interface sees exactly the list held by HasSpace.
    /// </summary>
    IReadOnlyCollection<ISpace> ILocation.HasSpace => HasSpace;
  }
}
