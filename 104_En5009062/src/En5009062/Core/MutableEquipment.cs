/*
 * Holds one equipment entity as a mutable object and copies it, together with the entities it
 * references, into new mutable or immutable objects. Each association is stored as a list field,
 * except the single product reference. Each list is exposed twice: once as an IList that callers
 * can change, and once, through an explicit interface, as a fresh read-only snapshot. The copy
 * methods build all copies inside one CopyToEntityScope, registering the source and target pair
 * first and sending every referenced entity through CopyOrReturnExistingCopy. Every
 * interface-level copy request is routed to the two equipment-specific copy methods.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using VDS.RDF;
using En5009062.Loc;
using En5009062.Tag;

namespace En5009062.Core
{
    /// <summary>
    /// Maps the class to its ontology term; the Iri attributes on the properties below map each
    /// member to its predicate in the same way.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Equipment")]
    public class MutableEquipment : UniqueKimInstance, IMutableEquipment
    {
        /// <summary>
        /// Extra RDF statements kept with the entity, each stored as a pair of a string and a
        /// VDS.RDF node.
        /// </summary>
        private System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties;
        private string iri;
        private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
        private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;
        private System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> actsOnPhenomenonQualityKind;
        private System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> adjustsEquipmentQualityKind;
        private System.Collections.Generic.IList<En5009062.Core.IAsset> containsAsset;
        private System.Collections.Generic.IList<En5009062.Core.IEquipment> hasPart;
        /// <summary>
        /// The only single-valued association. It is nullable, whereas every other association
        /// field is a list.
        /// </summary>
        private En5009062.Core.IProduct hasProduct;
        private System.Collections.Generic.IList<En5009062.Tag.IQualityKind> hasQualityKind;
        private System.Collections.Generic.IList<En5009062.Loc.ILocation> isEquipmentOf;
        private System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> measuresEquipmentQualityKind;
        private System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> observesPhenomenonQualityKind;

        /// <summary>
        /// Stores every argument as given, without copying. A list passed in here is shared with
        /// the caller, so later changes made through either reference are seen by both.
        /// </summary>
        public MutableEquipment(System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties, string iri, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title, System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> actsOnPhenomenonQualityKind, System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> adjustsEquipmentQualityKind, System.Collections.Generic.IList<En5009062.Core.IAsset> containsAsset, System.Collections.Generic.IList<En5009062.Core.IEquipment> hasPart, En5009062.Core.IProduct hasProduct, System.Collections.Generic.IList<En5009062.Tag.IQualityKind> hasQualityKind, System.Collections.Generic.IList<En5009062.Loc.ILocation> isEquipmentOf, System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> measuresEquipmentQualityKind, System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> observesPhenomenonQualityKind)
        {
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
        /// Leaves every field null. It is used only by the copy methods, which assign all thirteen
        /// properties before they return the object.
        /// </summary>
        private MutableEquipment()
        {
        }

        /// <summary>
        /// The getter passes the field through Required() instead of returning it raw, so a null
        /// field is never handed out unchecked. The setter stores whatever list it is given,
        /// including a list the caller goes on to change.
        /// </summary>
        [Order(90)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> _additionalProperties
        {
            get
            {
                return additionalproperties.Required();
            }

            set
            {
                additionalproperties = value;
            }
        }

        /// <summary>
        /// Builds a new List on each read, so the caller gets a snapshot. For example, adding a
        /// fourth tuple to a returned list of three leaves the entity with three. Each read
        /// allocates a new list.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<System.ValueTuple<string, VDS.RDF.INode>> IThing._additionalProperties
        {
            get
            {
                return new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(_additionalProperties);
            }
        }

        /// <summary>
        /// The string is immutable, so unlike the lists it needs no copy when shared.
        /// </summary>
        [Order(102)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return iri.Required();
            }

            set
            {
                iri = value;
            }
        }

        /// <summary>
        /// Reads through the public property rather than the field, so the Required() check applies
        /// here too.
        /// </summary>
        string IThing._iri
        {
            get
            {
                return _iri;
            }
        }

        /// <summary>
        /// The LiteralType attribute marks the entries as RDF literals. Each entry is a
        /// language-tagged string, so one entity can carry descriptions in several languages.
        /// </summary>
        [Order(114)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            get
            {
                return description.Required();
            }

            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Only the list is new; the tagged-string objects in it are the same instances the entity
        /// holds.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Description
        {
            get
            {
                return new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(Description);
            }
        }

        [Order(127)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            get
            {
                return title.Required();
            }

            set
            {
                title = value;
            }
        }

        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Title
        {
            get
            {
                return new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(Title);
            }
        }

        /// <summary>
        /// The list elements are phenomenon quality kinds, while the Adjusts and Measures lists
        /// below hold equipment quality kinds; the copy methods keep these element types apart.
        /// </summary>
        [Order(140)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind
        {
            get
            {
                return actsOnPhenomenonQualityKind.Required();
            }

            set
            {
                actsOnPhenomenonQualityKind = value;
            }
        }

        /// <summary>
        /// Like every other explicit list implementation here, it copies the list on each access,
        /// so it never exposes the backing list itself.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(ActsOnPhenomenonQualityKind);
            }
        }

        [Order(152)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind
        {
            get
            {
                return adjustsEquipmentQualityKind.Required();
            }

            set
            {
                adjustsEquipmentQualityKind = value;
            }
        }

        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(AdjustsEquipmentQualityKind);
            }
        }

        [Order(164)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.IList<En5009062.Core.IAsset> ContainsAsset
        {
            get
            {
                return containsAsset.Required();
            }

            set
            {
                containsAsset = value;
            }
        }

        /// <summary>
        /// This property is implemented for IAsset rather than IEquipment, because ContainsAsset
        /// comes from the asset-level interface that equipment also satisfies.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IAsset> IAsset.ContainsAsset
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Core.IAsset>(ContainsAsset);
            }
        }

        /// <summary>
        /// Elements are equipment themselves, so a part can be another MutableEquipment, and
        /// copying goes down through the parts recursively.
        /// </summary>
        [Order(176)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
        public System.Collections.Generic.IList<En5009062.Core.IEquipment> HasPart
        {
            get
            {
                return hasPart.Required();
            }

            set
            {
                hasPart = value;
            }
        }

        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IEquipment> IEquipment.HasPart
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Core.IEquipment>(HasPart);
            }
        }

        /// <summary>
        /// Unlike the list properties, the getter returns the field without Required(), so null is
        /// a valid value and callers must allow for it.
        /// </summary>
        [Order(188)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
        public En5009062.Core.IProduct HasProduct
        {
            get
            {
                return hasProduct;
            }

            set
            {
                hasProduct = value;
            }
        }

        /// <summary>
        /// Returns the same product instance the entity holds; no copy is made for a single
        /// reference.
        /// </summary>
        En5009062.Core.IProduct IEquipment.HasProduct
        {
            get
            {
                return HasProduct;
            }
        }

        [Order(200)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IQualityKind> HasQualityKind
        {
            get
            {
                return hasQualityKind.Required();
            }

            set
            {
                hasQualityKind = value;
            }
        }

        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IQualityKind> IEquipment.HasQualityKind
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Tag.IQualityKind>(HasQualityKind);
            }
        }

        /// <summary>
        /// The element type comes from the Loc namespace, unlike the Core and Tag element types of
        /// the other lists.
        /// </summary>
        [Order(212)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
        public System.Collections.Generic.IList<En5009062.Loc.ILocation> IsEquipmentOf
        {
            get
            {
                return isEquipmentOf.Required();
            }

            set
            {
                isEquipmentOf = value;
            }
        }

        /// <summary>
        /// The snapshot holds the same location objects, so changes to a location are still visible
        /// through the entity.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Loc.ILocation>(IsEquipmentOf);
            }
        }

        [Order(224)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind
        {
            get
            {
                return measuresEquipmentQualityKind.Required();
            }

            set
            {
                measuresEquipmentQualityKind = value;
            }
        }

        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(MeasuresEquipmentQualityKind);
            }
        }

        [Order(236)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind
        {
            get
            {
                return observesPhenomenonQualityKind.Required();
            }

            set
            {
                observesPhenomenonQualityKind = value;
            }
        }

        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind
        {
            get
            {
                return new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(ObservesPhenomenonQualityKind);
            }
        }

        /// <summary>
        /// Builds a new MutableEquipment that has its own lists. Each referenced entity is replaced
        /// by the result of CopyOrReturnExistingCopy, so the copy shares no list instance with the
        /// source. Tuples, tagged strings and the IRI string are carried over as they are.
        /// </summary>
        public IMutableEquipment CopyToIMutableEquipment()
        {
            MutableEquipment source = this;
            // Starts with null fields; nothing reads them before the assignments at the end.
            MutableEquipment target = new MutableEquipment();
            // The using block disposes the scope whether the copy returns or throws. Nested copy
            // calls made inside this block, such as those for parts, also go through
            // GetOrCreateScope.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registers the pairing before any referenced entity is copied, so the source and
                // target pair is already in the scope while the nested copies run.
                scope.RegisterCopy(source, target);
                // The tuples are value types and are copied into the new list, but the INode
                // objects inside them are the same references.
                var _additionalPropertiesCopy = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(source._additionalProperties);
                var _iriCopy = source._iri;
                var DescriptionCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(source.Description);
                var TitleCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(source.Title);
                // Each element is mapped to a copy. Passing the copy method as a method group
                // creates a delegate without calling it; the call happens only if
                // CopyOrReturnExistingCopy invokes it.
                var ActsOnPhenomenonQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(source.ActsOnPhenomenonQualityKind.Select(propertyToCopy =>
                {
                    // Mutable elements supply their own copy method directly, without any cast.
                    if (propertyToCopy is IMutablePhenomenonQualityKind typedProperty)
                    {
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutablePhenomenonQualityKind);
                    }

                    // Otherwise the element is cast to the immutable interface. The as cast yields
                    // null when the element implements neither interface, and that result passes
                    // through InvalidOperationWhenNull before the copy method is taken from it.
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind);
                }).ToList());
                var AdjustsEquipmentQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(source.AdjustsEquipmentQualityKind.Select(propertyToCopy =>
                {
                    if (propertyToCopy is IMutableEquipmentQualityKind typedProperty)
                    {
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutableEquipmentQualityKind);
                    }

                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind);
                }).ToList());
                var ContainsAssetCopy = new System.Collections.Generic.List<En5009062.Core.IAsset>(source.ContainsAsset.Select(propertyToCopy =>
                {
                    if (propertyToCopy is IMutableAsset typedProperty)
                    {
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutableAsset);
                    }

                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIMutableAsset);
                }).ToList());
                // For example, with two parts, one a MutableEquipment and one an immutable
                // equipment, the first takes the branch below and the second the cast branch. Both
                // come back typed as IMutableEquipment.
                var HasPartCopy = new System.Collections.Generic.List<En5009062.Core.IEquipment>(source.HasPart.Select(propertyToCopy =>
                {
                    if (propertyToCopy is IMutableEquipment typedProperty)
                    {
                        // A MutableEquipment part re-enters this same method, so copying follows
                        // the parts down through the whole hierarchy.
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutableEquipment);
                    }

                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIMutableEquipment);
                }).ToList());
                // A null product stays null in the copy. Otherwise the same mutable-or-immutable
                // choice used for the list elements is made for this single reference.
                var HasProductCopy = source.HasProduct == null ? null : source.HasProduct is IMutableProduct typedProduct ? scope.CopyOrReturnExistingCopy(source.HasProduct, typedProduct.CopyToIMutableProduct) : scope.CopyOrReturnExistingCopy(source.HasProduct, (source.HasProduct as IImmutableProduct).InvalidOperationWhenNull().CopyToIMutableProduct);
                var HasQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IQualityKind>(source.HasQualityKind.Select(propertyToCopy =>
                {
                    if (propertyToCopy is IMutableQualityKind typedProperty)
                    {
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutableQualityKind);
                    }

                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableQualityKind).InvalidOperationWhenNull().CopyToIMutableQualityKind);
                }).ToList());
                var IsEquipmentOfCopy = new System.Collections.Generic.List<En5009062.Loc.ILocation>(source.IsEquipmentOf.Select(propertyToCopy =>
                {
                    // The Loc namespace is written out in full here because the location
                    // interfaces live outside Core and Tag.
                    if (propertyToCopy is En5009062.Loc.IMutableLocation typedProperty)
                    {
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutableLocation);
                    }

                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull().CopyToIMutableLocation);
                }).ToList());
                var MeasuresEquipmentQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(source.MeasuresEquipmentQualityKind.Select(propertyToCopy =>
                {
                    if (propertyToCopy is IMutableEquipmentQualityKind typedProperty)
                    {
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutableEquipmentQualityKind);
                    }

                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind);
                }).ToList());
                var ObservesPhenomenonQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(source.ObservesPhenomenonQualityKind.Select(propertyToCopy =>
                {
                    if (propertyToCopy is IMutablePhenomenonQualityKind typedProperty)
                    {
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, typedProperty.CopyToIMutablePhenomenonQualityKind);
                    }

                    return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind);
                }).ToList());
                // The copies are assigned only after every one has been built, so the target's
                // fields are all set together once the nested copies have finished.
                target._additionalProperties = _additionalPropertiesCopy;
                target._iri = _iriCopy;
                target.Description = DescriptionCopy;
                target.Title = TitleCopy;
                target.ActsOnPhenomenonQualityKind = ActsOnPhenomenonQualityKindCopy;
                target.AdjustsEquipmentQualityKind = AdjustsEquipmentQualityKindCopy;
                target.ContainsAsset = ContainsAssetCopy;
                target.HasPart = HasPartCopy;
                target.HasProduct = HasProductCopy;
                target.HasQualityKind = HasQualityKindCopy;
                target.IsEquipmentOf = IsEquipmentOfCopy;
                target.MeasuresEquipmentQualityKind = MeasuresEquipmentQualityKindCopy;
                target.ObservesPhenomenonQualityKind = ObservesPhenomenonQualityKindCopy;
                // Returned from inside the using block, so the scope is disposed after the target
                // is complete.
                return target;
            }
        }

        /// <summary>
        /// Building the immutable form is left entirely to
        /// ImmutableEquipment.CopyFromIMutableEquipment, which receives this object.
        /// </summary>
        public IImmutableEquipment CopyToIImmutableEquipment()
        {
            return ImmutableEquipment.CopyFromIMutableEquipment(this);
        }

        /// <summary>
        /// Asset-level copy requests return the full equipment copy, so the result keeps every
        /// equipment field instead of being reduced to an asset.
        /// </summary>
        IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
        {
            return this.CopyToIImmutableEquipment();
        }

        IMutableAsset IMutableAsset.CopyToIMutableAsset()
        {
            return this.CopyToIMutableEquipment();
        }

        /// <summary>
        /// This IMutableThing and the Owl-qualified IMutableThing below are two separate
        /// interfaces, so each needs its own explicit implementation. Both send requests to the
        /// same equipment methods.
        /// </summary>
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableEquipment();
        }

        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableEquipment();
        }

        /// <summary>
        /// Thing-level requests from the Owl interface also produce the full equipment copy.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableEquipment();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableEquipment();
        }

        /// <summary>
        /// Generic entity copy requests end up at the same two equipment-specific methods as all
        /// the other interfaces.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableEquipment();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableEquipment();
        }

        /// <summary>
        /// Builds a mutable equipment from an immutable one. It follows the same steps as
        /// CopyToIMutableEquipment, but without the type checks, because each element reached
        /// through the immutable interface is called directly to produce its mutable copy.
        /// </summary>
        internal static IMutableEquipment CopyFromIImmutableEquipment(IImmutableEquipment copyFrom)
        {
            MutableEquipment target = new MutableEquipment();
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // The immutable source, not an earlier mutable object, is the key registered for
                // this target.
                scope.RegisterCopy(copyFrom, target);
                var _additionalPropertiesCopy = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
                var _iriCopy = copyFrom._iri;
                var DescriptionCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
                var TitleCopy = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
                // Each element's CopyToIMutable method is handed over as a delegate, so it runs
                // only when CopyOrReturnExistingCopy calls it.
                var ActsOnPhenomenonQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
                var AdjustsEquipmentQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
                var ContainsAssetCopy = new System.Collections.Generic.List<En5009062.Core.IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
                var HasPartCopy = new System.Collections.Generic.List<En5009062.Core.IEquipment>(copyFrom.HasPart.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment)).ToList());
                // A null product gives a null product on the new mutable object; a product that is
                // present is copied through the scope like a list element.
                var HasProductCopy = copyFrom.HasProduct == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, copyFrom.HasProduct.CopyToIMutableProduct);
                var HasQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableQualityKind)).ToList());
                var IsEquipmentOfCopy = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
                var MeasuresEquipmentQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
                var ObservesPhenomenonQualityKindCopy = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
                target._additionalProperties = _additionalPropertiesCopy;
                target._iri = _iriCopy;
                target.Description = DescriptionCopy;
                target.Title = TitleCopy;
                target.ActsOnPhenomenonQualityKind = ActsOnPhenomenonQualityKindCopy;
                target.AdjustsEquipmentQualityKind = AdjustsEquipmentQualityKindCopy;
                target.ContainsAsset = ContainsAssetCopy;
                target.HasPart = HasPartCopy;
                target.HasProduct = HasProductCopy;
                target.HasQualityKind = HasQualityKindCopy;
                target.IsEquipmentOf = IsEquipmentOfCopy;
                target.MeasuresEquipmentQualityKind = MeasuresEquipmentQualityKindCopy;
                target.ObservesPhenomenonQualityKind = ObservesPhenomenonQualityKindCopy;
                // Every property has been set from a new list or copied value, so changes made
                // later to the returned object do not reach the immutable source.
                return target;
            }
        }
    }
}
