/*
 * Holds one location entity as a mutable object whose values are plain lists and nullable strings,
 * keyed by an IRI and annotated with the RDF predicate each property maps to. Through the explicit
 * interface members it also offers read-only views, each built as a fresh List filled from the
 * current backing list. CopyToIMutableLocation and CopyFromIImmutableLocation work the same way:
 * they create an empty instance, register it in a CopyToEntityScope, copy every literal list, copy
 * each linked entity through that scope, and only then assign all properties.
 * CopyToIImmutableLocation hands the work to ImmutableLocation.CopyFromIMutableLocation, and every
 * inherited copy member forwards to one of these methods.
 */
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using VDS.RDF;
using VDS.RDF.Parsing;
using Vcard.Ns;

#nullable enable

namespace En5009062.Loc
{
    /// <summary>
    /// The Iri attribute ties the class to the location class IRI shown. The base class
    /// UniqueKimInstance and the interface IMutableLocation define the contracts that the explicit
    /// members below implement.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Location")]
    public class MutableLocation :UniqueKimInstance, IMutableLocation {

        /// <summary>
        /// Stores every argument as given, without copying it. The object keeps the caller's list
        /// instances, so later edits the caller makes to those lists show up here, and the reverse.
        /// Any list argument may be null. That property then stays unset, and its getter passes a
        /// null field to Required. Number and State are the only properties whose getters return
        /// null without going through Required.
        /// </summary>
        public MutableLocation(System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>>? additionalproperties, string iri, System.Collections.Generic.IList<string>? comment, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? description, string? number, string? state, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? title, System.Collections.Generic.IList<En5009062.Core.IEquipment>? containsEquipment, System.Collections.Generic.IList<Vcard.Ns.IAddress>? hasAddress, System.Collections.Generic.IList<En5009062.Loc.ILocation>? hasAdjacentLocation, System.Collections.Generic.IList<En5009062.Core.IApplicationFunction>? hasApplicationFunction, System.Collections.Generic.IList<En5009062.Loc.IBuilding>? hasBuilding, System.Collections.Generic.IList<En5009062.Loc.IFloor>? hasFloor, System.Collections.Generic.IList<En5009062.Loc.ILocation>? hasLocation, System.Collections.Generic.IList<En5009062.Tag.ILocationUsage>? hasLocationUsage, System.Collections.Generic.IList<En5009062.Loc.IOutside>? hasOutside, System.Collections.Generic.IList<En5009062.Loc.IRoom>? hasRoom, System.Collections.Generic.IList<En5009062.Loc.IRoomSegment>? hasRoomSegment, System.Collections.Generic.IList<En5009062.Loc.ISiteSegment>? hasSiteSegment, System.Collections.Generic.IList<En5009062.Loc.ISpace>? hasSpace) {
            this.additionalproperties =  additionalproperties;
            // iri is declared as a non-nullable parameter but is kept in a nullable field. The
            // private constructor leaves that same field null.
            this.iri =  iri;
            this.comment =  comment;
            this.description =  description;
            this.number =  number;
            this.state =  state;
            this.title =  title;
            this.containsEquipment =  containsEquipment;
            this.hasAddress =  hasAddress;
            this.hasAdjacentLocation =  hasAdjacentLocation;
            this.hasApplicationFunction =  hasApplicationFunction;
            this.hasBuilding =  hasBuilding;
            this.hasFloor =  hasFloor;
            this.hasLocation =  hasLocation;
            this.hasLocationUsage =  hasLocationUsage;
            this.hasOutside =  hasOutside;
            this.hasRoom =  hasRoom;
            this.hasRoomSegment =  hasRoomSegment;
            this.hasSiteSegment =  hasSiteSegment;
            this.hasSpace =  hasSpace;
        }

        /// <summary>
        /// Only the copy methods in this class call this constructor. They fill every property once
        /// the nested copies are done, and all fields stay null until then.
        /// </summary>
        private MutableLocation()
        {
        }
        /// <summary>
        /// Backing field for _additionalProperties, a list of pairs of a string key and an RDF
        /// node. It is nullable because the private constructor leaves it unset.
        /// </summary>
        private System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>>? additionalproperties;

        [Iri("http://iot.cyteza.org/_additionalProperties")]
        [Order(118)]
        public  System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> _additionalProperties
        {
            // The getter returns the backing field through Required, as every list property and
            // _iri do. The setter stores the list reference as given, so assigning a list shares
            // it rather than copying it.
            get => this.additionalproperties.Required(null, 122);set
            {
                this.additionalproperties= value;
            }
        }
        /// <summary>
        /// Callers reading through IThing get a new List filled from the current property, so
        /// adding to or removing from that view never changes this object. The string keys and
        /// INode references inside the tuples are still the same objects.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<System.ValueTuple<string, VDS.RDF.INode>> En5009062.Core.IThing._additionalProperties => new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(this._additionalProperties);
        private string? iri;

        [Iri("http://iot.cyteza.org/_iri")]
        [Order(130)]
        public  string _iri
        {
            // _iri goes through the same Required path as the lists, unlike Number and State
            // below.
            get => this.iri.Required(null, 134);set
            {
                this.iri= value;
            }
        }
        /// <summary>
        /// The interface view returns the same string instance, since a string cannot be changed
        /// and needs no copy.
        /// </summary>
        string En5009062.Core.IThing._iri => this._iri;
        private System.Collections.Generic.IList<string>? comment;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [Order(142)]
        public  System.Collections.Generic.IList<string> Comment
        {
            // Comment holds plain strings, one entry per value. Like the other list properties it
            // may be empty, and an empty list is still a non-null field.
            get => this.comment.Required(null, 147);set
            {
                this.comment= value;
            }
        }
        /// <summary>
        /// Snapshot for ILocation readers. For a location with 3 comments, each read of this member
        /// allocates a new 3-element List, so reading it repeatedly in a loop copies it every time.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<string> En5009062.Loc.ILocation.Comment => new System.Collections.Generic.List<string>(this.Comment);
        private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? description;

        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(155)]
        public  System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            get => this.description.Required(null, 160);set
            {
                this.description= value;
            }
        }
        /// <summary>
        /// Description and Title hold ILanguageTaggedString entries. The snapshot copies only the
        /// references, so the tagged strings themselves are shared with this object.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> En5009062.Core.IThing.Description => new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Description);
        private string? number;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [Order(168)]
        public  string? Number
        {
            // Number is optional. The getter returns the field directly, so null here simply means
            // the value is absent.
            get => this.number;set
            {
                this.number= value;
            }
        }
        /// <summary>
        /// The ILocation view passes the nullable value straight through, null included.
        /// </summary>
        string? En5009062.Loc.ILocation.Number => this.Number;
        private string? state;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [Order(181)]
        public  string? State
        {
            // State behaves like Number: a single nullable string with no Required check on read.
            get => this.state;set
            {
                this.state= value;
            }
        }
        string? En5009062.Loc.ILocation.State => this.State;
        private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? title;

        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(194)]
        public  System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            // Title follows the same pattern as Description, under the title predicate.
            get => this.title.Required(null, 199);set
            {
                this.title= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> En5009062.Core.IThing.Title => new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Title);
        private System.Collections.Generic.IList<En5009062.Core.IEquipment>? containsEquipment;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        [Order(207)]
        public  System.Collections.Generic.IList<En5009062.Core.IEquipment> ContainsEquipment
        {
            // From here on, each property links to other entities rather than holding literals, so
            // none carries a LiteralType attribute. These are the lists the copy methods walk
            // element by element.
            get => this.containsEquipment.Required(null, 211);set
            {
                this.containsEquipment= value;
            }
        }
        /// <summary>
        /// The view copies only the list. The IEquipment objects in it are the same instances this
        /// location holds.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IEquipment> En5009062.Loc.ILocation.ContainsEquipment => new System.Collections.Generic.List<En5009062.Core.IEquipment>(this.ContainsEquipment);
        private System.Collections.Generic.IList<Vcard.Ns.IAddress>? hasAddress;

        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        [Order(219)]
        public  System.Collections.Generic.IList<Vcard.Ns.IAddress> HasAddress
        {
            get => this.hasAddress.Required(null, 223);set
            {
                this.hasAddress= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<Vcard.Ns.IAddress> En5009062.Loc.ILocation.HasAddress => new System.Collections.Generic.List<Vcard.Ns.IAddress>(this.HasAddress);
        private System.Collections.Generic.IList<En5009062.Loc.ILocation>? hasAdjacentLocation;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        [Order(231)]
        public  System.Collections.Generic.IList<En5009062.Loc.ILocation> HasAdjacentLocation
        {
            get => this.hasAdjacentLocation.Required(null, 235);set
            {
                this.hasAdjacentLocation= value;
            }
        }
        /// <summary>
        /// HasAdjacentLocation and HasLocation both hold ILocation. A location can therefore appear
        /// in its own lists, or point back to a location that lists it, and the copy methods send
        /// these links through the scope like any other element.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ILocation> En5009062.Loc.ILocation.HasAdjacentLocation => new System.Collections.Generic.List<En5009062.Loc.ILocation>(this.HasAdjacentLocation);
        private System.Collections.Generic.IList<En5009062.Core.IApplicationFunction>? hasApplicationFunction;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        [Order(243)]
        public  System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> HasApplicationFunction
        {
            get => this.hasApplicationFunction.Required(null, 247);set
            {
                this.hasApplicationFunction= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IApplicationFunction> En5009062.Loc.ILocation.HasApplicationFunction => new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(this.HasApplicationFunction);
        private System.Collections.Generic.IList<En5009062.Loc.IBuilding>? hasBuilding;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        [Order(255)]
        public  System.Collections.Generic.IList<En5009062.Loc.IBuilding> HasBuilding
        {
            get => this.hasBuilding.Required(null, 259);set
            {
                this.hasBuilding= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IBuilding> En5009062.Loc.ILocation.HasBuilding => new System.Collections.Generic.List<En5009062.Loc.IBuilding>(this.HasBuilding);
        private System.Collections.Generic.IList<En5009062.Loc.IFloor>? hasFloor;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        [Order(267)]
        public  System.Collections.Generic.IList<En5009062.Loc.IFloor> HasFloor
        {
            get => this.hasFloor.Required(null, 271);set
            {
                this.hasFloor= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IFloor> En5009062.Loc.ILocation.HasFloor => new System.Collections.Generic.List<En5009062.Loc.IFloor>(this.HasFloor);
        private System.Collections.Generic.IList<En5009062.Loc.ILocation>? hasLocation;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        [Order(279)]
        public  System.Collections.Generic.IList<En5009062.Loc.ILocation> HasLocation
        {
            get => this.hasLocation.Required(null, 283);set
            {
                this.hasLocation= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ILocation> En5009062.Loc.ILocation.HasLocation => new System.Collections.Generic.List<En5009062.Loc.ILocation>(this.HasLocation);
        private System.Collections.Generic.IList<En5009062.Tag.ILocationUsage>? hasLocationUsage;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        [Order(291)]
        public  System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> HasLocationUsage
        {
            get => this.hasLocationUsage.Required(null, 295);set
            {
                this.hasLocationUsage= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.ILocationUsage> En5009062.Loc.ILocation.HasLocationUsage => new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(this.HasLocationUsage);
        private System.Collections.Generic.IList<En5009062.Loc.IOutside>? hasOutside;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        [Order(303)]
        public  System.Collections.Generic.IList<En5009062.Loc.IOutside> HasOutside
        {
            get => this.hasOutside.Required(null, 307);set
            {
                this.hasOutside= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IOutside> En5009062.Loc.ILocation.HasOutside => new System.Collections.Generic.List<En5009062.Loc.IOutside>(this.HasOutside);
        private System.Collections.Generic.IList<En5009062.Loc.IRoom>? hasRoom;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        [Order(315)]
        public  System.Collections.Generic.IList<En5009062.Loc.IRoom> HasRoom
        {
            get => this.hasRoom.Required(null, 319);set
            {
                this.hasRoom= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IRoom> En5009062.Loc.ILocation.HasRoom => new System.Collections.Generic.List<En5009062.Loc.IRoom>(this.HasRoom);
        private System.Collections.Generic.IList<En5009062.Loc.IRoomSegment>? hasRoomSegment;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        [Order(327)]
        public  System.Collections.Generic.IList<En5009062.Loc.IRoomSegment> HasRoomSegment
        {
            get => this.hasRoomSegment.Required(null, 331);set
            {
                this.hasRoomSegment= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IRoomSegment> En5009062.Loc.ILocation.HasRoomSegment => new System.Collections.Generic.List<En5009062.Loc.IRoomSegment>(this.HasRoomSegment);
        private System.Collections.Generic.IList<En5009062.Loc.ISiteSegment>? hasSiteSegment;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        [Order(339)]
        public  System.Collections.Generic.IList<En5009062.Loc.ISiteSegment> HasSiteSegment
        {
            get => this.hasSiteSegment.Required(null, 343);set
            {
                this.hasSiteSegment= value;
            }
        }
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ISiteSegment> En5009062.Loc.ILocation.HasSiteSegment => new System.Collections.Generic.List<En5009062.Loc.ISiteSegment>(this.HasSiteSegment);
        private System.Collections.Generic.IList<En5009062.Loc.ISpace>? hasSpace;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        [Order(351)]
        public  System.Collections.Generic.IList<En5009062.Loc.ISpace> HasSpace
        {
            get => this.hasSpace.Required(null, 355);set
            {
                this.hasSpace= value;
            }
        }
        /// <summary>
        /// Last of the linked-entity properties. Its interface view follows the same copy-on-read
        /// rule as the others.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ISpace> En5009062.Loc.ILocation.HasSpace => new System.Collections.Generic.List<En5009062.Loc.ISpace>(this.HasSpace);
        /// <summary>
        /// Builds a deep copy of this location. Literal lists are copied into new lists, and each
        /// linked entity is replaced by a copy obtained through a CopyToEntityScope. All copies are
        /// computed into locals first and assigned to result at the end, so result's properties
        /// stay unset while the nested copies run.
        /// </summary>
        public IMutableLocation CopyToIMutableLocation()
        {
            // original names this instance. The copy code reads it only through the public
            // getters, so every list field, null or not, passes through Required before copying
            // begins.
            MutableLocation original = this;
            // Created with the private constructor, so every field starts out null.
            MutableLocation result = new MutableLocation() ;
            // The using declaration keeps scope alive until the method returns, which is after
            // result has been fully assigned. The braced block below is only a nested block, not
            // the body of the using.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            {
                // The pair is registered before any property is read or any nested copy starts.
                // Every later CopyOrReturnExistingCopy call in this scope therefore runs after
                // original and result have been handed to the scope, while result's fields are all
                // still null. For example, if location A lists B as adjacent and B lists A,
                // copying A registers A first; copying B then re-enters this method and calls
                // CopyOrReturnExistingCopy with A as the key.
                scope.RegisterCopy(original, result);
                // Literal values are copied shallowly. The new list holds the same tuples, strings
                // and node references, so editing the copy's lists leaves the original's lists
                // unchanged.
                var additionalpropertiesPropCopy = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(original._additionalProperties);
                // Strings, including Number and State below, are shared as they are, and nullable
                // ones stay null.
                var _iriPropCopy = original._iri;
                var commentPropCopy = new System.Collections.Generic.List<string>(original.Comment);
                var descriptionPropCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(original.Description);
                var numberPropCopy = original.Number;
                var statePropCopy = original.State;
                var titlePropCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(original.Title);
                // ToList runs the Select at once, so every element copy happens here while the
                // scope is alive. The outer List constructor then copies that list once more into
                // the final list.
                var containsEquipmentPropCopy = new System.Collections.Generic.List<En5009062.Core.IEquipment>(original.ContainsEquipment.Select(propertyToCopy =>
                {
                    // An element that is IMutableEquipment is copied through a lambda, which runs
                    // only if the scope calls it. Any other element is cast with as to
                    // IImmutableEquipment; an element that matches neither interface yields null,
                    // and that null is passed to InvalidOperationWhenNull. In that branch the
                    // method group CopyToIMutableEquipment is bound immediately, so the cast and
                    // the null check run for each such element even when the scope hands back an
                    // existing copy.
                    return propertyToCopy is En5009062.Core.IMutableEquipment
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Core.IMutableEquipment)propertyToCopy)
                                .CopyToIMutableEquipment()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Core.IImmutableEquipment)
                                .InvalidOperationWhenNull(null, 395)
                                .CopyToIMutableEquipment
                        );
                }).ToList()
                );
                // Addresses use the same two-branch dispatch, over IMutableAddress and
                // IImmutableAddress.
                var hasAddressPropCopy = new System.Collections.Generic.List<Vcard.Ns.IAddress>(original.HasAddress.Select(propertyToCopy =>
                {
                    return propertyToCopy is Vcard.Ns.IMutableAddress
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((Vcard.Ns.IMutableAddress)propertyToCopy)
                                .CopyToIMutableAddress()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as Vcard.Ns.IImmutableAddress)
                                .InvalidOperationWhenNull(null, 403)
                                .CopyToIMutableAddress
                        );
                }).ToList()
                );
                // Adjacent locations dispatch on IMutableLocation. For a MutableLocation the
                // lambda re-enters this method, which calls GetOrCreateScope again while this
                // scope is still open.
                var hasAdjacentLocationPropCopy = new System.Collections.Generic.List<En5009062.Loc.ILocation>(original.HasAdjacentLocation.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableLocation
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableLocation)propertyToCopy)
                                .CopyToIMutableLocation()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableLocation)
                                .InvalidOperationWhenNull(null, 411)
                                .CopyToIMutableLocation
                        );
                }).ToList()
                );
                // Application functions follow the same pattern, each with its own mutable and
                // immutable interface.
                var hasApplicationFunctionPropCopy = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(original.HasApplicationFunction.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Core.IMutableApplicationFunction
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Core.IMutableApplicationFunction)propertyToCopy)
                                .CopyToIMutableApplicationFunction()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Core.IImmutableApplicationFunction)
                                .InvalidOperationWhenNull(null, 419)
                                .CopyToIMutableApplicationFunction
                        );
                }).ToList()
                );
                // Buildings, and floors below, are copied the same way, with the immutable branch
                // binding its method group before the scope decides.
                var hasBuildingPropCopy = new System.Collections.Generic.List<En5009062.Loc.IBuilding>(original.HasBuilding.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableBuilding
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableBuilding)propertyToCopy)
                                .CopyToIMutableBuilding()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableBuilding)
                                .InvalidOperationWhenNull(null, 427)
                                .CopyToIMutableBuilding
                        );
                }).ToList()
                );
                var hasFloorPropCopy = new System.Collections.Generic.List<En5009062.Loc.IFloor>(original.HasFloor.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableFloor
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableFloor)propertyToCopy)
                                .CopyToIMutableFloor()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableFloor)
                                .InvalidOperationWhenNull(null, 435)
                                .CopyToIMutableFloor
                        );
                }).ToList()
                );
                // HasLocation uses the same location dispatch as HasAdjacentLocation. A location
                // present in both lists is passed to CopyOrReturnExistingCopy twice, with the same
                // element as the key.
                var hasLocationPropCopy = new System.Collections.Generic.List<En5009062.Loc.ILocation>(original.HasLocation.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableLocation
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableLocation)propertyToCopy)
                                .CopyToIMutableLocation()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableLocation)
                                .InvalidOperationWhenNull(null, 443)
                                .CopyToIMutableLocation
                        );
                }).ToList()
                );
                // Location usages come from the Tag namespace but are copied the same way.
                var hasLocationUsagePropCopy = new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(original.HasLocationUsage.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Tag.IMutableLocationUsage
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Tag.IMutableLocationUsage)propertyToCopy)
                                .CopyToIMutableLocationUsage()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Tag.IImmutableLocationUsage)
                                .InvalidOperationWhenNull(null, 451)
                                .CopyToIMutableLocationUsage
                        );
                }).ToList()
                );
                // The outside, room, room-segment, site-segment and space lists repeat this
                // pattern, each with its own pair of interfaces.
                var hasOutsidePropCopy = new System.Collections.Generic.List<En5009062.Loc.IOutside>(original.HasOutside.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableOutside
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableOutside)propertyToCopy)
                                .CopyToIMutableOutside()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableOutside)
                                .InvalidOperationWhenNull(null, 459)
                                .CopyToIMutableOutside
                        );
                }).ToList()
                );
                var hasRoomPropCopy = new System.Collections.Generic.List<En5009062.Loc.IRoom>(original.HasRoom.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableRoom
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableRoom)propertyToCopy)
                                .CopyToIMutableRoom()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableRoom)
                                .InvalidOperationWhenNull(null, 467)
                                .CopyToIMutableRoom
                        );
                }).ToList()
                );
                var hasRoomSegmentPropCopy = new System.Collections.Generic.List<En5009062.Loc.IRoomSegment>(original.HasRoomSegment.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableRoomSegment
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableRoomSegment)propertyToCopy)
                                .CopyToIMutableRoomSegment()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableRoomSegment)
                                .InvalidOperationWhenNull(null, 475)
                                .CopyToIMutableRoomSegment
                        );
                }).ToList()
                );
                var hasSiteSegmentPropCopy = new System.Collections.Generic.List<En5009062.Loc.ISiteSegment>(original.HasSiteSegment.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableSiteSegment
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableSiteSegment)propertyToCopy)
                                .CopyToIMutableSiteSegment()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableSiteSegment)
                                .InvalidOperationWhenNull(null, 483)
                                .CopyToIMutableSiteSegment
                        );
                }).ToList()
                );
                var hasSpacePropCopy = new System.Collections.Generic.List<En5009062.Loc.ISpace>(original.HasSpace.Select(propertyToCopy =>
                {
                    return propertyToCopy is En5009062.Loc.IMutableSpace
                        ? scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            () => ((En5009062.Loc.IMutableSpace)propertyToCopy)
                                .CopyToIMutableSpace()
                        )
                        : scope.CopyOrReturnExistingCopy(
                            propertyToCopy,
                            (propertyToCopy as En5009062.Loc.IImmutableSpace)
                                .InvalidOperationWhenNull(null, 491)
                                .CopyToIMutableSpace
                        );
                }).ToList()
                );
                // Assignment happens only after every nested copy has finished. Each setter stores
                // the fresh list directly, so the copy owns lists that the original does not hold.
                // The linked entities inside those lists are the objects returned by the scope.
                result._additionalProperties = additionalpropertiesPropCopy;
                result._iri = _iriPropCopy;
                result.Comment = commentPropCopy;
                result.Description = descriptionPropCopy;
                result.Number = numberPropCopy;
                result.State = statePropCopy;
                result.Title = titlePropCopy;
                result.ContainsEquipment = containsEquipmentPropCopy;
                result.HasAddress = hasAddressPropCopy;
                result.HasAdjacentLocation = hasAdjacentLocationPropCopy;
                result.HasApplicationFunction = hasApplicationFunctionPropCopy;
                result.HasBuilding = hasBuildingPropCopy;
                result.HasFloor = hasFloorPropCopy;
                result.HasLocation = hasLocationPropCopy;
                result.HasLocationUsage = hasLocationUsagePropCopy;
                result.HasOutside = hasOutsidePropCopy;
                result.HasRoom = hasRoomPropCopy;
                result.HasRoomSegment = hasRoomSegmentPropCopy;
                result.HasSiteSegment = hasSiteSegmentPropCopy;
                result.HasSpace = hasSpacePropCopy;
                // The return value is produced before the method exits, and the scope is disposed
                // only on that exit.
                return result;
            }
        }
        /// <summary>
        /// Produces the immutable form by passing this instance as the source to
        /// ImmutableLocation.CopyFromIMutableLocation.
        /// </summary>
        public IImmutableLocation CopyToIImmutableLocation()
        {
        return ImmutableLocation.CopyFromIMutableLocation(this);
        }
        /// <summary>
        /// These explicit members send every copy request from the inherited interfaces to the two
        /// public methods. Requests for an immutable form end in CopyToIImmutableLocation, and the
        /// rest end in CopyToIMutableLocation.
        /// </summary>
        En5009062.Core.IImmutableLocation En5009062.Core.IMutableLocation.CopyToIImmutableLocation() => this.CopyToIImmutableLocation();
        En5009062.Core.IMutableLocation En5009062.Core.IMutableLocation.CopyToIMutableLocation() => this.CopyToIMutableLocation();
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing() => this.CopyToIImmutableLocation();
        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing() => this.CopyToIMutableLocation();
        /// <summary>
        /// The Owl thing interfaces get the same two targets.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => this.CopyToIImmutableLocation();
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => this.CopyToIMutableLocation();
        /// <summary>
        /// The generic entity interfaces use them too, so a caller holding only
        /// ICodeGeneratedMutableEntity still receives a location copy.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity() => this.CopyToIImmutableLocation();
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity() => this.CopyToIMutableLocation();
        /// <summary>
        /// Builds a mutable location from an immutable one by the same steps as
        /// CopyToIMutableLocation. It reads copyFrom through IImmutableLocation and needs no
        /// per-element type test, because each element is asked directly for its mutable copy.
        /// </summary>
        internal static IMutableLocation CopyFromIImmutableLocation(IImmutableLocation copyFrom)
        {
            // The fields start null and stay null until the assignments at the end.
            MutableLocation result = new MutableLocation() ;
            using var scope = CopyToEntityScope.GetOrCreateScope();
            {
                // Here the key paired with result is copyFrom, the immutable source, and the pair
                // is registered before any nested copy starts.
                scope.RegisterCopy(copyFrom, result);
                // Values read from copyFrom are placed into new mutable lists, so the result can
                // be edited without touching copyFrom.
                var additionalpropertiesPropCopy = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
                var _iriPropCopy = copyFrom._iri;
                var commentPropCopy = new System.Collections.Generic.List<string>(copyFrom.Comment);
                var descriptionPropCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
                var numberPropCopy = copyFrom.Number;
                var statePropCopy = copyFrom.State;
                var titlePropCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
                // There is no ToList here, but the List constructor enumerates the Select
                // immediately. The element copies therefore still happen inside the scope, before
                // it is disposed.
                var containsEquipmentPropCopy = new System.Collections.Generic.List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy =>
                {
                    // The lambda is deferred, so the element's CopyToIMutableEquipment runs only
                    // when the scope calls it.
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableEquipment());
                })
                );
                var hasAddressPropCopy = new System.Collections.Generic.List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableAddress());
                })
                );
                var hasAdjacentLocationPropCopy = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy =>
                {
                    // Adjacent locations, and contained locations below, are copied through each
                    // element's own CopyToIMutableLocation, called from inside this scope.
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocation());
                })
                );
                var hasApplicationFunctionPropCopy = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableApplicationFunction());
                })
                );
                var hasBuildingPropCopy = new System.Collections.Generic.List<En5009062.Loc.IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableBuilding());
                })
                );
                var hasFloorPropCopy = new System.Collections.Generic.List<En5009062.Loc.IFloor>(copyFrom.HasFloor.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableFloor());
                })
                );
                var hasLocationPropCopy = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.HasLocation.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocation());
                })
                );
                var hasLocationUsagePropCopy = new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocationUsage());
                })
                );
                var hasOutsidePropCopy = new System.Collections.Generic.List<En5009062.Loc.IOutside>(copyFrom.HasOutside.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableOutside());
                })
                );
                var hasRoomPropCopy = new System.Collections.Generic.List<En5009062.Loc.IRoom>(copyFrom.HasRoom.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableRoom());
                })
                );
                var hasRoomSegmentPropCopy = new System.Collections.Generic.List<En5009062.Loc.IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableRoomSegment());
                })
                );
                var hasSiteSegmentPropCopy = new System.Collections.Generic.List<En5009062.Loc.ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableSiteSegment());
                })
                );
                var hasSpacePropCopy = new System.Collections.Generic.List<En5009062.Loc.ISpace>(copyFrom.HasSpace.Select(propertyToCopy =>
                {
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableSpace());
                })
                );
                // As in CopyToIMutableLocation, the result's properties are set only after every
                // list is complete.
                result._additionalProperties = additionalpropertiesPropCopy;
                result._iri = _iriPropCopy;
                result.Comment = commentPropCopy;
                result.Description = descriptionPropCopy;
                result.Number = numberPropCopy;
                result.State = statePropCopy;
                result.Title = titlePropCopy;
                result.ContainsEquipment = containsEquipmentPropCopy;
                result.HasAddress = hasAddressPropCopy;
                result.HasAdjacentLocation = hasAdjacentLocationPropCopy;
                result.HasApplicationFunction = hasApplicationFunctionPropCopy;
                result.HasBuilding = hasBuildingPropCopy;
                result.HasFloor = hasFloorPropCopy;
                result.HasLocation = hasLocationPropCopy;
                result.HasLocationUsage = hasLocationUsagePropCopy;
                result.HasOutside = hasOutsidePropCopy;
                result.HasRoom = hasRoomPropCopy;
                result.HasRoomSegment = hasRoomSegmentPropCopy;
                result.HasSiteSegment = hasSiteSegmentPropCopy;
                result.HasSpace = hasSpacePropCopy;
                // The returned object shares no list instance with copyFrom. The scope is disposed
                // when the method exits.
                return result;
            }
        }
    }
}
