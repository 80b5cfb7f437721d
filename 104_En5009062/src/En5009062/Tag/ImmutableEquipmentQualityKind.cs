/*
 * Holds an immutable equipment quality kind with its IRI, extra predicate/node pairs, a
 * language-tagged description and title, one equipment type, phenomenon type and quantity kind,
 * and collections of localities and tags. Attributes map each of these properties to an IRI. An
 * instance is filled either by the public constructor, or by the private parameterless constructor
 * followed by private setters, which only the two copy routines use. Both copy routines open a
 * copy scope and register the new target before copying anything nested. They then snapshot each
 * collection into a fresh read-only list and pass every referenced entity through that scope. Each
 * explicit interface copy method forwards to one of the two public copy methods.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using En5009062.Core;

namespace En5009062.Tag
{
    /// <summary>
    /// The class-level IRI attribute ties this type to its schema term. Its wider interface
    /// contracts (quality kind, tag set, both thing interfaces, code-generated entity and the
    /// operation-or-quality union) are met by the explicit members further down.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#EquipmentQualityKind")]
    public class ImmutableEquipmentQualityKind : UniqueKimInstance, IImmutableEquipmentQualityKind

    {
        /// <summary>
        /// Each argument is stored by reference with no check and no copy, so the instance shares
        /// the caller's collections. If the caller later changes a list behind one of these
        /// read-only views, this instance sees the change.
        /// </summary>
        public ImmutableEquipmentQualityKind(
            IReadOnlyCollection<(string Predicate, INode Object)> additionalproperties, 
            string iri, 
            IReadOnlyCollection<ILanguageTaggedString> description, 
            IReadOnlyCollection<ILanguageTaggedString> title, 
            IImmutableEquipmentType hasEquipmentType, 
            IReadOnlyCollection<IImmutableLocality> hasLocality, 
            IImmutablePhenomenonType hasPhenomenonType, 
            IImmutableQuantityKind hasQuantityKind, 
            IReadOnlyCollection<Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> hasTag)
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
        /// Leaves every backing field at its default null so that a copy routine can create and
        /// register the target first, then fill it through the private setters.
        /// </summary>
        private ImmutableEquipmentQualityKind()
        {
        }
        [Order(74)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Each collection property, and the IRI, reads its nullable backing field through
            // Required(). The four single-reference properties below return their fields directly.
            get => additionalproperties.Required();
            private set => additionalproperties = value;
        }
        
        /// <summary>
        /// Nullable only because the private constructor leaves it unset until a copy routine
        /// assigns it.
        /// </summary>
        private IReadOnlyCollection<(string Predicate, INode Object)>? additionalproperties;
        [Order(83)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => iri.Required();
            private set => iri = value;
        }
        
        private string? iri;
        [Order(92)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => description.Required();
            private set => description = value;
        }
        
        private IReadOnlyCollection<ILanguageTaggedString>? description;
        [Order(102)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => title.Required();
            private set => title = value;
        }
        
        private IReadOnlyCollection<ILanguageTaggedString>? title;
        [Order(112)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasEquipmentType")]
        public IImmutableEquipmentType HasEquipmentType
        {
            // The field is returned without Required(), so a null stored by a copy routine comes
            // back here unchanged.
            get => hasEquipmentType;
            private set => hasEquipmentType = value;
        }
        
        private IImmutableEquipmentType hasEquipmentType;
        /// <summary>
        /// Returns the same object under the IQualityKind member's wider type. The same bridge is
        /// repeated below for locality, phenomenon type, quantity kind and tag.
        /// </summary>
        IEquipmentType IQualityKind.HasEquipmentType => HasEquipmentType;
        [Order(124)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocality")]
        public IReadOnlyCollection<IImmutableLocality> HasLocality
        {
            get => hasLocality.Required();
            private set => hasLocality = value;
        }
        
        private IReadOnlyCollection<IImmutableLocality>? hasLocality;
        /// <summary>
        /// IReadOnlyCollection&lt;T&gt; is covariant, so the immutable-locality collection is
        /// returned as a collection of ILocality without building a new list.
        /// </summary>
        IReadOnlyCollection<ILocality> IQualityKind.HasLocality => HasLocality;
        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPhenomenonType")]
        public IImmutablePhenomenonType HasPhenomenonType
        {
            get => hasPhenomenonType;
            private set => hasPhenomenonType = value;
        }
        
        private IImmutablePhenomenonType hasPhenomenonType;
        IPhenomenonType IQualityKind.HasPhenomenonType => HasPhenomenonType;
        [Order(148)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasQuantityKind")]
        public IImmutableQuantityKind HasQuantityKind
        {
            get => hasQuantityKind;
            private set => hasQuantityKind = value;
        }
        
        private IImmutableQuantityKind hasQuantityKind;
        IQuantityKind IQualityKind.HasQuantityKind => HasQuantityKind;
        [Order(160)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public IReadOnlyCollection<Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> HasTag
        {
            get => hasTag.Required();
            private set => hasTag = value;
        }
        
        private IReadOnlyCollection<Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>? hasTag;
        IReadOnlyCollection<Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> IQualityKind.HasTag => HasTag;
        /// <summary>
        /// Builds a new immutable instance that owns fresh collection snapshots. Referenced
        /// entities are obtained through the shared copy scope rather than by calling their copy
        /// methods directly.
        /// </summary>
        public IImmutableEquipmentQualityKind CopyToIImmutableEquipmentQualityKind()
        {
            var copyFrom = this;
            var copyTo = new ImmutableEquipmentQualityKind();
               // The using declaration disposes the scope when this method returns, after every
               // nested copy below has run inside it.
               using var copyScope = CopyToEntityScope.GetOrCreateScope();
                // Registration happens before any nested entity is copied, so the scope already
                // holds this source/target pair while those nested copies run.
                copyScope.RegisterCopy(copyFrom, copyTo);
            var additionalpropertiesToCopy = copyFrom._additionalProperties;
            // ToList takes a snapshot, so the copy keeps the same number of entries in the same
            // order. For example, a source with three pairs yields a new list of the same three
            // tuples. Later changes to the source's underlying list do not reach the copy.
            var additionalpropertiesCopy = new System.Collections.ObjectModel.ReadOnlyCollection<(string Predicate, INode Object)>(additionalpropertiesToCopy.ToList());
            var iriToCopy = copyFrom._iri;
            // A string is immutable, so the reference is reused rather than duplicated.
            var iriCopy = iriToCopy;
            var descriptionToCopy = copyFrom.Description;
            var descriptionCopy = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(descriptionToCopy.ToList());
            var titleToCopy = copyFrom.Title;
            var titleCopy = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(titleToCopy.ToList());
            var hasEquipmentTypeToCopy = copyFrom.HasEquipmentType;
            // A null reference stays null. Otherwise the scope receives the source and the
            // entity's own copy method as an uncalled delegate, leaving the scope to decide
            // whether that method runs.
            var hasEquipmentTypeCopy = hasEquipmentTypeToCopy == null ? null : copyScope.CopyOrReturnExistingCopy(hasEquipmentTypeToCopy, hasEquipmentTypeToCopy.CopyToIImmutableEquipmentType);
            var hasLocalityToCopy = copyFrom.HasLocality;
            // Each locality goes through the scope separately and Select keeps the source order.
            // Two localities in give two scope results in the same positions out.
            var hasLocalityCopy = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocality>(hasLocalityToCopy.Select(propertyToCopy =>copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocality)).ToList());
            var hasPhenomenonTypeToCopy = copyFrom.HasPhenomenonType;
            var hasPhenomenonTypeCopy = hasPhenomenonTypeToCopy == null ? null : copyScope.CopyOrReturnExistingCopy(hasPhenomenonTypeToCopy, hasPhenomenonTypeToCopy.CopyToIImmutablePhenomenonType);
            var hasQuantityKindToCopy = copyFrom.HasQuantityKind;
            var hasQuantityKindCopy = hasQuantityKindToCopy == null ? null : copyScope.CopyOrReturnExistingCopy(hasQuantityKindToCopy, hasQuantityKindToCopy.CopyToIImmutableQuantityKind);
            var hasTagToCopy = copyFrom.HasTag;
            var hasTagCopy = new System.Collections.ObjectModel.ReadOnlyCollection<Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(hasTagToCopy.Select(propertyToCopy =>copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind)).ToList());
            // Every value is computed before any is assigned, so the target stays empty while the
            // nested copies above run and is filled only here.
            copyTo._additionalProperties = additionalpropertiesCopy;
            copyTo._iri = iriCopy;
            copyTo.Description = descriptionCopy;
            copyTo.Title = titleCopy;
            copyTo.HasEquipmentType = hasEquipmentTypeCopy;
            copyTo.HasLocality = hasLocalityCopy;
            copyTo.HasPhenomenonType = hasPhenomenonTypeCopy;
            copyTo.HasQuantityKind = hasQuantityKindCopy;
            copyTo.HasTag = hasTagCopy;
            return copyTo;
        }
    
    
        
        /// <summary>
        /// Delegates to the static factory on MutableEquipmentQualityKind, which builds the mutable
        /// counterpart from this instance.
        /// </summary>
        public IMutableEquipmentQualityKind CopyToIMutableEquipmentQualityKind()
        {
            var result = MutableEquipmentQualityKind.CopyFromIImmutableEquipmentQualityKind(this);
            return result;
        }
        
        /// <summary>
        /// Each explicit copy member from here on forwards to one of the two public copy methods:
        /// immutable variants to the immutable copy, mutable variants to the mutable one. The
        /// returned object is therefore always a full equipment quality kind, whichever interface
        /// type the caller asked for.
        /// </summary>
        IImmutableQualityKind IImmutableQualityKind.CopyToIImmutableQualityKind()
        {
            var result = CopyToIImmutableEquipmentQualityKind();
            return result;
        }
        
        IMutableQualityKind IImmutableQualityKind.CopyToIMutableQualityKind()
        {
            var result = CopyToIMutableEquipmentQualityKind();
            return result;
        }
        
        /// <summary>
        /// The tag set view also copies the whole object, not just its tag-related properties.
        /// </summary>
        IImmutableTagSet IImmutableTagSet.CopyToIImmutableTagSet()
        {
            var result = CopyToIImmutableEquipmentQualityKind();
            return result;
        }
        
        IMutableTagSet IImmutableTagSet.CopyToIMutableTagSet()
        {
            var result = CopyToIMutableEquipmentQualityKind();
            return result;
        }
        
        /// <summary>
        /// The union view returns the same full copy, so a caller holding the union type still
        /// receives an equipment quality kind.
        /// </summary>
        Unions.IImmutableOperationKindOrIImmutableQualityKind Unions.IImmutableOperationKindOrIImmutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind()
        {
            var result = CopyToIImmutableEquipmentQualityKind();
            return result;
        }
        
        Unions.IMutableOperationKindOrIMutableQualityKind Unions.IImmutableOperationKindOrIImmutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind()
        {
            var result = CopyToIMutableEquipmentQualityKind();
            return result;
        }
        
        /// <summary>
        /// The namespace-qualified thing interface is kept apart from the predefined OWL one below,
        /// and both forward to the same copy.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            var result = CopyToIImmutableEquipmentQualityKind();
            return result;
        }
        
        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            var result = CopyToIMutableEquipmentQualityKind();
            return result;
        }
        
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            var result = CopyToIImmutableEquipmentQualityKind();
            return result;
        }
        
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            var result = CopyToIMutableEquipmentQualityKind();
            return result;
        }
        
        /// <summary>
        /// The code-generated entity contract reuses the same two copy paths, so generic entity
        /// copying and typed copying produce equal results.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            var result = CopyToIImmutableEquipmentQualityKind();
            return result;
        }
        
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            var result = CopyToIMutableEquipmentQualityKind();
            return result;
        }
    
        /// <summary>
        /// The static counterpart of the immutable copy builds an immutable instance from a mutable
        /// source. It follows the same steps: register first, compute every value, then assign.
        /// </summary>
        internal static IImmutableEquipmentQualityKind CopyFromIMutableEquipmentQualityKind(IMutableEquipmentQualityKind copyFrom)
        {
            var copyTo = new ImmutableEquipmentQualityKind();
               // The scope is obtained and disposed here exactly as in the immutable copy, so
               // nested copies started from this method share it.
               using var copyScope = CopyToEntityScope.GetOrCreateScope();
                copyScope.RegisterCopy(copyFrom, copyTo);
            var additionalpropertiesToCopy = copyFrom._additionalProperties;
            // Passing the source to the List constructor snapshots it as ToList does. The new
            // instance never shares the mutable source's lists.
            var additionalpropertiesCopy = new System.Collections.ObjectModel.ReadOnlyCollection<(string Predicate, INode Object)>(new System.Collections.Generic.List<(string Predicate, INode Object)>(additionalpropertiesToCopy));
            var iriToCopy = copyFrom._iri;
            // The IRI string is reused as is. Because strings are immutable, a later change to the
            // source's IRI replaces its reference and leaves this copy untouched.
            var iriCopy = iriToCopy;
            var descriptionToCopy = copyFrom.Description;
            var descriptionCopy = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(descriptionToCopy));
            var titleToCopy = copyFrom.Title;
            var titleCopy = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(titleToCopy));
            var hasEquipmentTypeToCopy = copyFrom.HasEquipmentType;
            // A mutable equipment type is turned into an immutable one by its own copy method.
            // Otherwise the value is cast with as to the immutable interface, and a value that is
            // neither yields null. That null goes to InvalidOperationWhenNull before the copy
            // method is bound.
            var hasEquipmentTypeCopy = hasEquipmentTypeToCopy == null ? null : hasEquipmentTypeToCopy is IMutableEquipmentType  hasEquipmentTypeToCopyAsIMutableEquipmentType ?  copyScope.CopyOrReturnExistingCopy(hasEquipmentTypeToCopy, hasEquipmentTypeToCopyAsIMutableEquipmentType.CopyToIImmutableEquipmentType) :  copyScope.CopyOrReturnExistingCopy(hasEquipmentTypeToCopy, (hasEquipmentTypeToCopy as IImmutableEquipmentType).InvalidOperationWhenNull().CopyToIImmutableEquipmentType);
            var hasLocalityToCopy = copyFrom.HasLocality;
            // The same mutable-or-immutable test is applied to each locality in turn. A list can
            // therefore mix both kinds, and every entry still becomes an immutable locality in its
            // original position.
            var hasLocalityCopy = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocality>(hasLocalityToCopy.Select(propertyToCopy =>propertyToCopy is IMutableLocality  propertyToCopyAsIMutableLocality ?  copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyAsIMutableLocality.CopyToIImmutableLocality) :  copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocality).InvalidOperationWhenNull().CopyToIImmutableLocality)).ToList());
            var hasPhenomenonTypeToCopy = copyFrom.HasPhenomenonType;
            // Phenomenon type follows the equipment type rule: null stays null, a mutable value
            // uses its own immutable copy, and any other value goes through the
            // immutable-interface cast.
            var hasPhenomenonTypeCopy = hasPhenomenonTypeToCopy == null ? null : hasPhenomenonTypeToCopy is IMutablePhenomenonType  hasPhenomenonTypeToCopyAsIMutablePhenomenonType ?  copyScope.CopyOrReturnExistingCopy(hasPhenomenonTypeToCopy, hasPhenomenonTypeToCopyAsIMutablePhenomenonType.CopyToIImmutablePhenomenonType) :  copyScope.CopyOrReturnExistingCopy(hasPhenomenonTypeToCopy, (hasPhenomenonTypeToCopy as IImmutablePhenomenonType).InvalidOperationWhenNull().CopyToIImmutablePhenomenonType);
            var hasQuantityKindToCopy = copyFrom.HasQuantityKind;
            // Quantity kind uses the same three-way choice: null, mutable copy, or cast to the
            // immutable interface.
            var hasQuantityKindCopy = hasQuantityKindToCopy == null ? null : hasQuantityKindToCopy is IMutableQuantityKind  hasQuantityKindToCopyAsIMutableQuantityKind ?  copyScope.CopyOrReturnExistingCopy(hasQuantityKindToCopy, hasQuantityKindToCopyAsIMutableQuantityKind.CopyToIImmutableQuantityKind) :  copyScope.CopyOrReturnExistingCopy(hasQuantityKindToCopy, (hasQuantityKindToCopy as IImmutableQuantityKind).InvalidOperationWhenNull().CopyToIImmutableQuantityKind);
            var hasTagToCopy = copyFrom.HasTag;
            // Tag elements are tested against the mutable union interface instead of a single
            // entity type. For example, a mutable locality held as a tag goes through the union's
            // mutable copy method, while an immutable one goes through the cast.
            var hasTagCopy = new System.Collections.ObjectModel.ReadOnlyCollection<Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(hasTagToCopy.Select(propertyToCopy =>propertyToCopy is Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind  propertyToCopyAsIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind ?  copyScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopyAsIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind) :  copyScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind).InvalidOperationWhenNull().CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind)).ToList());
            // Assignment waits until every nested copy has returned, as in the immutable copy, so
            // the target registered above stays unfilled until this point.
            copyTo._additionalProperties = additionalpropertiesCopy;
            copyTo._iri = iriCopy;
            copyTo.Description = descriptionCopy;
            copyTo.Title = titleCopy;
            copyTo.HasEquipmentType = hasEquipmentTypeCopy;
            copyTo.HasLocality = hasLocalityCopy;
            copyTo.HasPhenomenonType = hasPhenomenonTypeCopy;
            copyTo.HasQuantityKind = hasQuantityKindCopy;
            copyTo.HasTag = hasTagCopy;
            // The result is returned as the immutable interface. The mutable source and its
            // collections are left unchanged.
            return copyTo;
        }
        
    }
        
}
#nullable restore
