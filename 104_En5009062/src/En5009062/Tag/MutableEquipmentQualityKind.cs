/*
 * Represents one equipment quality kind as a mutable RDF-mapped entity: each property carries an
 * IRI attribute and an order value, and reads go through a backing field. Each list-valued getter
 * runs its field through Required(), while the single-valued references may be null. Read-only
 * interface views return a fresh list built from the mutable one. The two copy methods build a new
 * instance inside a CopyToEntityScope and register the source with its copy before any referenced
 * entity is copied. The many explicit copy members all route to one of those two methods.
 */
namespace En5009062.Tag
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyteza.Kim.Common;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;
    using Unions;
    using VDS.RDF;
    using Predefined = Cyteza.Kim.Kim.Predefined;
    
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#EquipmentQualityKind")]
    public class MutableEquipmentQualityKind : UniqueKimInstance, IMutableEquipmentQualityKind
    {
        
        /// <summary>
        /// Backing fields start null when the private constructor is used and are filled through
        /// the property setters. Each entry of this list pairs a string with an RDF node from
        /// dotNetRDF.
        /// </summary>
        private IList<ValueTuple<string, INode>> additionalproperties;
        private string iri;
        private IList<ILanguageTaggedString> description;
        private IList<ILanguageTaggedString> title;
        private IEquipmentType hasEquipmentType;
        private IList<ILocality> hasLocality;
        private IPhenomenonType hasPhenomenonType;
        private IQuantityKind hasQuantityKind;
        private IList<Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> hasTag;
        
        /// <summary>
        /// Stores every argument by reference, so lists passed in are shared with the caller rather
        /// than copied: later changes through either side are visible to both.
        /// </summary>
        public MutableEquipmentQualityKind(IList<ValueTuple<string, INode>> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title, IEquipmentType hasEquipmentType, IList<ILocality> hasLocality, IPhenomenonType hasPhenomenonType, IQuantityKind hasQuantityKind, IList<Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> hasTag)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
            this.hasEquipmentType = hasEquipmentType;
            this.hasLocality = hasLocality;
            this.hasPhenomenonType = hasPhenomenonType;
            this.hasQuantityKind = hasQuantityKind;
            this.hasTag = hasTag;
        }
        
        /// <summary>
        /// Used only by the copy methods, which create an empty instance and then fill every field
        /// through the setters once all values are built.
        /// </summary>
        private MutableEquipmentQualityKind()
        {
        }
        
        /// <summary>
        /// Stellt zusätzliche Eigenschaften für KIM-Objekte dar, um sie nicht an zentraler Stelle erfassen zu müssen.
        /// </summary>
        [Order(74)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<ValueTuple<string, INode>> _additionalProperties
        {
            // The getter passes the stored list through Required(), while the setter stores any
            // value, including null, without checks.
            get
            {
                return this.additionalproperties.Required();
            }
            set
            {
                this.additionalproperties = value;
            }
        }
        
        /// <inheritdoc/>
        IReadOnlyCollection<ValueTuple<string, INode>> Core.IThing._additionalProperties
        {
            // ToList builds a new List on each read, so a caller of the read-only view gets a
            // snapshot. Casting it back and changing it does not touch this entity's list.
            get
            {
                return this._additionalProperties.ToList();
            }
        }
        
        /// <summary>
        /// Stellt die standardisierte Form der Repräsentation von weltweit einmaligen Ressourcen dar, die von jedem aus dem Internet referenziert bzw. abgerufen werden können.
        /// </summary>
        [Order(86)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            // Same pattern as the other required values: Required() on read, plain store on write.
            get
            {
                return this.iri.Required();
            }
            set
            {
                this.iri = value;
            }
        }
        
        /// <inheritdoc/>
        string Core.IThing._iri
        {
            get
            {
                return this._iri;
            }
        }
        
        /// <summary>
        /// Ist eine Erläuterung, um das Verständnis zu erleichtern.
        /// </summary>
        [Order(98)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return this.description.Required();
            }
            set
            {
                this.description = value;
            }
        }
        
        /// <inheritdoc/>
        IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Description
        {
            // Returns a new list each time, like the other read-only collection views.
            get
            {
                return this.Description.ToList();
            }
        }
        
        /// <summary>
        /// Ist eine Bezeichnung, zum Suchen und Klassifizieren.
        /// </summary>
        [Order(111)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get
            {
                return this.title.Required();
            }
            set
            {
                this.title = value;
            }
        }
        
        /// <inheritdoc/>
        IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Title
        {
            get
            {
                return this.Title.ToList();
            }
        }
        
        /// <summary>
        /// Gibt den geräteorientierten Aspekt an.
        /// </summary>
        [Order(124)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasEquipmentType")]
        public IEquipmentType HasEquipmentType
        {
            // Unlike the list properties, this single reference is returned as stored without
            // Required(). It may be null, and both copy methods keep null as null.
            get
            {
                return this.hasEquipmentType;
            }
            set
            {
                this.hasEquipmentType = value;
            }
        }
        
        /// <inheritdoc/>
        IEquipmentType IQualityKind.HasEquipmentType
        {
            get
            {
                return this.HasEquipmentType;
            }
        }
        
        /// <summary>
        /// Gibt den räumlichen Aspekt an.
        /// </summary>
        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocality")]
        public IList<ILocality> HasLocality
        {
            // Holds any number of localities, where HasEquipmentType, HasPhenomenonType and
            // HasQuantityKind hold at most one value each.
            get
            {
                return this.hasLocality.Required();
            }
            set
            {
                this.hasLocality = value;
            }
        }
        
        /// <inheritdoc/>
        IReadOnlyCollection<ILocality> IQualityKind.HasLocality
        {
            get
            {
                return this.HasLocality.ToList();
            }
        }
        
        /// <summary>
        /// Gibt den Wirkungsweg des Einflussfaktors an.
        /// </summary>
        [Order(148)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPhenomenonType")]
        public IPhenomenonType HasPhenomenonType
        {
            // May be null; the copy methods test for null before copying it.
            get
            {
                return this.hasPhenomenonType;
            }
            set
            {
                this.hasPhenomenonType = value;
            }
        }
        
        /// <inheritdoc/>
        IPhenomenonType IQualityKind.HasPhenomenonType
        {
            get
            {
                return this.HasPhenomenonType;
            }
        }
        
        /// <summary>
        /// Gibt den Einflussfaktor bzw. den physikalischen Aspekt an.
        /// </summary>
        [Order(160)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasQuantityKind")]
        public IQuantityKind HasQuantityKind
        {
            // May be null, like the other single-valued references.
            get
            {
                return this.hasQuantityKind;
            }
            set
            {
                this.hasQuantityKind = value;
            }
        }
        
        /// <inheritdoc/>
        IQuantityKind IQualityKind.HasQuantityKind
        {
            get
            {
                return this.HasQuantityKind;
            }
        }
        
        /// <summary>
        /// Each element is a union value that may be an equipment type, locality, phenomenon type
        /// or quantity kind. It is copied element by element like HasLocality.
        /// </summary>
        [Order(172)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public IList<Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> HasTag
        {
            get
            {
                return this.hasTag.Required();
            }
            set
            {
                this.hasTag = value;
            }
        }
        
        /// <inheritdoc/>
        IReadOnlyCollection<Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> IQualityKind.HasTag
        {
            get
            {
                return this.HasTag.ToList();
            }
        }
        
        /// <summary>
        /// Produces a deep copy: referenced entities are copied through the scope, while literal
        /// strings and RDF nodes are shared by reference. The copy goes into new lists.
        /// </summary>
        public IMutableEquipmentQualityKind CopyToIMutableEquipmentQualityKind()
        {
            var copyFrom = this;
            var copyTo = new MutableEquipmentQualityKind();
            // GetOrCreateScope lets this copy take part in a scope that an outer copy may already
            // hold, so entities reached twice can map to one copy.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registering the pair before any referenced entity is copied means a nested copy
                // that reaches this source again through CopyOrReturnExistingCopy can be given
                // copyTo instead of starting a second copy.
                scope.RegisterCopy(copyFrom, copyTo);
                // The new lists hold the same elements. The ValueTuple entries are copied by
                // value, but their INode and ILanguageTaggedString references are shared with the
                // source.
                var valueOfAdditionalProperties = new List<ValueTuple<string, INode>>(copyFrom._additionalProperties);
                var valueOfIri = copyFrom._iri;
                var valueOfDescription = new List<ILanguageTaggedString>(copyFrom.Description);
                var valueOfTitle = new List<ILanguageTaggedString>(copyFrom.Title);
                // Null stays null. A mutable value is copied through a lambda, so its copy method
                // runs only if the scope has no copy yet. Any other value is cast to the immutable
                // interface and checked by InvalidOperationWhenNull. Because a method group is
                // bound to its instance when the delegate is created, the cast and that check run
                // even if the scope already holds a copy.
                var valueOfHasEquipmentType = copyFrom.HasEquipmentType == null ? null : copyFrom.HasEquipmentType is IMutableEquipmentType mutableHasEquipmentType ? scope.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, () => mutableHasEquipmentType.CopyToIMutableEquipmentType()) : scope.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, NullableHelper.InvalidOperationWhenNull(copyFrom.HasEquipmentType as IImmutableEquipmentType).CopyToIMutableEquipmentType);
                // Each locality takes the same mutable-or-immutable path as HasEquipmentType, but
                // elements get no null test. ToList forces all copies to run now, while the scope
                // is still open.
                var valueOfHasLocality = new List<ILocality>(
                                                 copyFrom
                                                    .HasLocality.Select(propertyToCopy => propertyToCopy is IMutableLocality propertyToCopyOfType 
                                                                                 ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopyOfType.CopyToIMutableLocality())
                                                                                 : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocality).CopyToIMutableLocality))
                                                    .ToList());
                // Same three-way choice as HasEquipmentType: null, mutable through a deferred
                // lambda, or immutable through a method group bound at once.
                var valueOfHasPhenomenonType = copyFrom.HasPhenomenonType == null ? null : copyFrom.HasPhenomenonType is IMutablePhenomenonType mutableHasPhenomenonType ? scope.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, () => mutableHasPhenomenonType.CopyToIMutablePhenomenonType()) : scope.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, NullableHelper.InvalidOperationWhenNull(copyFrom.HasPhenomenonType as IImmutablePhenomenonType).CopyToIMutablePhenomenonType);
                // Same pattern for the quantity kind.
                var valueOfHasQuantityKind = copyFrom.HasQuantityKind == null ? null : copyFrom.HasQuantityKind is IMutableQuantityKind mutableHasQuantityKind ? scope.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, () => mutableHasQuantityKind.CopyToIMutableQuantityKind()) : scope.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, NullableHelper.InvalidOperationWhenNull(copyFrom.HasQuantityKind as IImmutableQuantityKind).CopyToIMutableQuantityKind);
                // Union elements use the mutable union interface when they match it and the
                // immutable one otherwise. Each is copied into the mutable union form.
                var valueOfHasTag = new List<Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind>(
                                                 copyFrom
                                                    .HasTag.Select(propertyToCopy => propertyToCopy is Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind propertyToCopyOfType 
                                                                                 ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopyOfType.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind())
                                                                                 : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind).CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind))
                                                    .ToList());
                // copyTo's fields stay unset until here: all values are computed first, and only
                // then assigned.
                copyTo._additionalProperties = valueOfAdditionalProperties;
                copyTo._iri = valueOfIri;
                copyTo.Description = valueOfDescription;
                copyTo.Title = valueOfTitle;
                copyTo.HasEquipmentType = valueOfHasEquipmentType;
                copyTo.HasLocality = valueOfHasLocality;
                copyTo.HasPhenomenonType = valueOfHasPhenomenonType;
                copyTo.HasQuantityKind = valueOfHasQuantityKind;
                copyTo.HasTag = valueOfHasTag;
                // Returning inside the using block disposes the scope after copyTo is chosen as
                // the result, so every nested copy has already finished.
                return copyTo;
            }
        }
        
        /// <summary>
        /// Delegates the immutable conversion to ImmutableEquipmentQualityKind, which takes this
        /// instance as its source.
        /// </summary>
        public IImmutableEquipmentQualityKind CopyToIImmutableEquipmentQualityKind()
        {
            return ImmutableEquipmentQualityKind.CopyFromIMutableEquipmentQualityKind(this);
        }

        /// <summary>
        /// Each explicit interface member below sends its call to one of the two typed copy
        /// methods. Any base-interface view of this entity therefore yields an equipment quality
        /// kind copy, typed as the base interface.
        /// </summary>
        IImmutableQualityKind IMutableQualityKind.CopyToIImmutableQualityKind()
        {
            return this.CopyToIImmutableEquipmentQualityKind();
        }

        IMutableQualityKind IMutableQualityKind.CopyToIMutableQualityKind()
        {
            return this.CopyToIMutableEquipmentQualityKind();
        }

        /// <summary>
        /// The tag-set view uses the same routing.
        /// </summary>
        IImmutableTagSet IMutableTagSet.CopyToIImmutableTagSet()
        {
            return this.CopyToIImmutableEquipmentQualityKind();
        }

        IMutableTagSet IMutableTagSet.CopyToIMutableTagSet()
        {
            return this.CopyToIMutableEquipmentQualityKind();
        }

        /// <summary>
        /// The union interface for operation or quality kinds is served by the same typed copies.
        /// </summary>
        Unions.IImmutableOperationKindOrIImmutableQualityKind Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind()
        {
            return this.CopyToIImmutableEquipmentQualityKind();
        }

        Unions.IMutableOperationKindOrIMutableQualityKind Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind()
        {
            return this.CopyToIMutableEquipmentQualityKind();
        }

        /// <summary>
        /// Both thing interfaces, from the Core and predefined OWL namespaces, resolve to the same
        /// copies.
        /// </summary>
        Core.IImmutableThing Core.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableEquipmentQualityKind();
        }

        Core.IMutableThing Core.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableEquipmentQualityKind();
        }

        Predefined.Owl.IImmutableThing Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableEquipmentQualityKind();
        }

        Predefined.Owl.IMutableThing Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableEquipmentQualityKind();
        }

        /// <summary>
        /// The generic code-generated entity interface is served by the same typed copies.
        /// </summary>
        Predefined.ICodeGeneratedImmutableEntity Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableEquipmentQualityKind();
        }

        Predefined.ICodeGeneratedMutableEntity Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableEquipmentQualityKind();
        }

        /// <summary>
        /// Builds a mutable copy from an immutable source within the same scope scheme. Because the
        /// source's references already have immutable types, each one is copied through its own
        /// method with no type test.
        /// </summary>
        internal static IMutableEquipmentQualityKind CopyFromIImmutableEquipmentQualityKind(IImmutableEquipmentQualityKind copyFrom)
        {
            var copyTo = new MutableEquipmentQualityKind();
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registered before the nested copies, for the same reason as in the mutable copy
                // method.
                scope.RegisterCopy(copyFrom, copyTo);
                var valueOfAdditionalProperties = new List<ValueTuple<string, INode>>(copyFrom._additionalProperties);
                var valueOfIri = copyFrom._iri;
                var valueOfDescription = new List<ILanguageTaggedString>(copyFrom.Description);
                var valueOfTitle = new List<ILanguageTaggedString>(copyFrom.Title);
                // The null test comes first because the method group binds
                // copyFrom.HasEquipmentType as its instance when the delegate is created.
                var valueOfHasEquipmentType = copyFrom.HasEquipmentType == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, copyFrom.HasEquipmentType.CopyToIMutableEquipmentType);
                // Elements are not tested for null before their method group is bound. ToList runs
                // all copies while the scope is open.
                var valueOfHasLocality = new List<ILocality>(
                                                 copyFrom
                                                    .HasLocality.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocality))
                                                    .ToList());
                // Same null-guarded copy as HasEquipmentType.
                var valueOfHasPhenomenonType = copyFrom.HasPhenomenonType == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, copyFrom.HasPhenomenonType.CopyToIMutablePhenomenonType);
                var valueOfHasQuantityKind = copyFrom.HasQuantityKind == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, copyFrom.HasQuantityKind.CopyToIMutableQuantityKind);
                // Each immutable union element supplies its own conversion to the mutable union
                // form.
                var valueOfHasTag = new List<Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind>(
                                                 copyFrom
                                                    .HasTag.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind))
                                                    .ToList());
                // Assignment again happens only after every value is built, matching the mutable
                // copy path.
                copyTo._additionalProperties = valueOfAdditionalProperties;
                copyTo._iri = valueOfIri;
                copyTo.Description = valueOfDescription;
                copyTo.Title = valueOfTitle;
                copyTo.HasEquipmentType = valueOfHasEquipmentType;
                copyTo.HasLocality = valueOfHasLocality;
                copyTo.HasPhenomenonType = valueOfHasPhenomenonType;
                copyTo.HasQuantityKind = valueOfHasQuantityKind;
                copyTo.HasTag = valueOfHasTag;
                return copyTo;
            }
        }
    }
}
