/*
 * Wraps an equipment-type tag as a mutable object holding four values: extra predicate/object
 * pairs, an IRI, and language-tagged description and title lists. Each public property reads its
 * backing field through NullableHelper.Required and writes it directly, while the explicit IThing
 * members hand out fresh list snapshots. Copying runs inside a CopyToEntityScope: the new instance
 * is registered against its source before any field is read, then each list is rebuilt as a new
 * List over the same elements. Every inherited CopyTo member, whatever interface it comes from,
 * delegates to CopyToIMutableEquipmentType or CopyToIImmutableEquipmentType.
 */
using System.Collections.Generic;
using System;
using VDS.RDF;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Unions;
using En5009062.Tag;
using En5009062.Core;
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Tag
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#EquipmentType")]
    public class MutableEquipmentType : UniqueKimInstance, IMutableEquipmentType
    {
        /// <summary>
        /// Stores the four arguments as given, without copying, so a list passed in stays shared
        /// with the caller and later edits by either side show in both.
        /// </summary>
        public MutableEquipmentType(IList<(string Predicate, INode Object)> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Leaves every field unset; only the copy methods below use it, and they assign all four
        /// properties before returning the instance.
        /// </summary>
        private MutableEquipmentType()
        {
        }

        private IList<(string Predicate, INode Object)> additionalproperties;
        
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(additionalproperties); }
            set { additionalproperties = value; }
        }
        /// <summary>
        /// Builds a new List on each read, so an IThing consumer gets a snapshot: items added to
        /// _additionalProperties afterwards do not appear in a collection already returned.
        /// </summary>
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties
        {
            get
            {
                return new List<(string Predicate, INode Object)>(_additionalProperties);
            }
        }
        private string iri;
        
        [Order(66)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(iri); }
            set { iri = value; }
        }
        string IThing._iri
        {
            get
            {
                return _iri;
            }
        }
        private IList<ILanguageTaggedString> description;
        
        [Order(78)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(description); }
            set { description = value; }
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description
        {
            get
            {
                return new List<ILanguageTaggedString>(Description);
            }
        }
        private IList<ILanguageTaggedString> title;
        
        [Order(91)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(title); }
            set { title = value; }
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title
        {
            get
            {
                return new List<ILanguageTaggedString>(Title);
            }
        }

        /// <summary>
        /// Produces a shallow copy: the copy gets its own lists, but the tuples, their INode
        /// objects and the tagged strings are the same references as in this instance. For example,
        /// if Title holds two entries, the copy's Title holds those same two objects, and adding a
        /// third to the copy leaves this instance at two.
        /// </summary>
        public IMutableEquipmentType CopyToIMutableEquipmentType()
        {
            var copyfromInstance = this;
            var mutableEquipmentType = new MutableEquipmentType();
            // The scope is obtained or created here and disposed when the using block ends, which
            // is after the return value has been fully built.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registration happens before any property is read, so the source-to-copy pairing
                // is already known to the scope while the fields are copied.
                scope.RegisterCopy(copyfromInstance, mutableEquipmentType);
                var additionalproperties = new List<(string Predicate, INode Object)>(copyfromInstance._additionalProperties);
                var iri = (string)copyfromInstance._iri;
                var description = new List<ILanguageTaggedString>(copyfromInstance.Description);
                var title = new List<ILanguageTaggedString>(copyfromInstance.Title);
                mutableEquipmentType._additionalProperties = additionalproperties;
                mutableEquipmentType._iri = iri;
                mutableEquipmentType.Description = description;
                mutableEquipmentType.Title = title;
                return mutableEquipmentType;
            }
        }
        /// <summary>
        /// The immutable copy is built by ImmutableEquipmentType from this instance rather than
        /// here.
        /// </summary>
        public IImmutableEquipmentType CopyToIImmutableEquipmentType()
        {
            return ImmutableEquipmentType.CopyFromIMutableEquipmentType(this);
        }

        /// <summary>
        /// Each explicit CopyTo member below, whether from the tag, the four-way union, the thing
        /// or the generated-entity interface, only forwards to one of the two typed copy methods,
        /// so changes to copying belong in those two.
        /// </summary>
        IImmutableTag IMutableTag.CopyToIImmutableTag()
        {
            return CopyToIImmutableEquipmentType();
        }

        IMutableTag IMutableTag.CopyToIMutableTag()
        {
            return CopyToIMutableEquipmentType();
        }

        IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind()
        {
            return CopyToIImmutableEquipmentType();
        }

        IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind()
        {
            return CopyToIMutableEquipmentType();
        }

        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableEquipmentType();
        }

        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableEquipmentType();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableEquipmentType();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableEquipmentType();
        }

        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableEquipmentType();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableEquipmentType();
        }

        /// <summary>
        /// Follows the same register-then-copy steps as CopyToIMutableEquipmentType but reads from
        /// an immutable source, turning its collections into new mutable lists; it is the path from
        /// an immutable instance back to a mutable one.
        /// </summary>
        internal static IMutableEquipmentType CopyFromIImmutableEquipmentType(IImmutableEquipmentType copyFrom)
        {
            var mutableEquipmentType = new MutableEquipmentType();
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, mutableEquipmentType);
                var additionalproperties = new List<(string Predicate, INode Object)>(copyFrom._additionalProperties);
                var iri = (string)copyFrom._iri;
                var description = new List<ILanguageTaggedString>(copyFrom.Description);
                var title = new List<ILanguageTaggedString>(copyFrom.Title);
                mutableEquipmentType._additionalProperties = additionalproperties;
                mutableEquipmentType._iri = iri;
                mutableEquipmentType.Description = description;
                mutableEquipmentType.Title = title;
                return mutableEquipmentType;
            }
        }
    }
}
