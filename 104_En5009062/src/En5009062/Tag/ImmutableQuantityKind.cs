/*
 * Holds one quantity-kind tag as a read-only record of an IRI, a title, a description and extra
 * RDF pairs, and turns it into new immutable or mutable copies. Values arrive either through the
 * full constructor or through the copy methods, which build an empty instance with the private
 * constructor and then fill it through the private setters. CopyToIImmutableQuantityKind and
 * CopyFromIMutableQuantityKind copy each collection into a new list, so the result shares no list
 * with its source. Every explicit interface member forwards to one of the two typed copy methods.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VDS.RDF;

namespace En5009062.Tag
{
    /// <summary>
    /// Physical quantity
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#QuantityKind")]
    public class ImmutableQuantityKind : UniqueKimInstance, IImmutableQuantityKind
    {
        /// <summary>
        /// These fields are written only by the constructors and the private setters, and every
        /// public getter passes them through Required() before returning them.
        /// </summary>
        private IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties;
        private string iri;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IReadOnlyCollection<ILanguageTaggedString> title;

        /// <summary>
        /// Parameterless constructor for the generated code
        /// </summary>
        private ImmutableQuantityKind()
        {
            // Do nothing
        }
        /// <summary>
        /// Full constructor for the generated code with all properties
        /// </summary>
        public ImmutableQuantityKind(IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
        {
            // The arguments are stored as passed, without copying, so the instance keeps
            // references to the collections the caller supplied.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Additional RDF properties attached to this instance that are not explicitly modelled using the ontology properties
        /// </summary>
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<ValueTuple<string, INode>> _additionalProperties { get => additionalproperties.Required(); private set => additionalproperties = value; }

        /// <summary>
        /// IRI of the instance. This is a unique value. URIs and URNs are also valid IRIs.
        /// </summary>
        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get => iri.Required(); private set => iri = value; }

        /// <summary>
        /// A free-text account of the resource.
        /// </summary>
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description { get => description.Required(); private set => description = value; }

        /// <summary>
        /// A name given to the resource.
        /// </summary>
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title { get => title.Required(); private set => title = value; }

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        public IImmutableQuantityKind CopyToIImmutableQuantityKind()
        {
            // copyTo is registered with the copy scope before any property is read, and the using
            // declaration disposes the scope handle when the method returns.
            ImmutableQuantityKind copyFrom = this;
            ImmutableQuantityKind copyTo = new ImmutableQuantityKind();
            using var cpScope = CopyToEntityScope.GetOrCreateScope();
            cpScope.RegisterCopy(copyFrom, copyTo);
            IReadOnlyCollection<ValueTuple<string, INode>> __newadditionalproperties;
            // ToList makes a new list holding the same element references, so the copy gets its
            // own list while the INode values themselves are shared. Values are read through the
            // public getters, so each one passes through Required() just as an ordinary read does.
            __newadditionalproperties = new ReadOnlyCollection<ValueTuple<string, INode>>(copyFrom._additionalProperties.ToList());
            string __newiri;
            __newiri = copyFrom._iri;
            IReadOnlyCollection<ILanguageTaggedString> __newdescription;
            __newdescription = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
            IReadOnlyCollection<ILanguageTaggedString> __newtitle;
            __newtitle = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());

            // These assignments go through the private setters, which write the backing fields
            // directly.
            copyTo._additionalProperties = __newadditionalproperties;
            copyTo._iri = __newiri;
            copyTo.Description = __newdescription;
            copyTo.Title = __newtitle;

            return copyTo;
        }

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        public IMutableQuantityKind CopyToIMutableQuantityKind()
        {
            // The mutable copy is built by MutableQuantityKind, with this instance passed as the
            // source.
            return MutableQuantityKind.CopyFromIImmutableQuantityKind(this);
        }

        /// <summary>
        /// Each explicit interface member below returns either the typed immutable copy or the
        /// typed mutable copy. Whichever interface a caller holds, it gets a new
        /// ImmutableQuantityKind or the result of CopyToIMutableQuantityKind.
        /// </summary>
        IImmutableTag IImmutableTag.CopyToIImmutableTag()
        {
            return CopyToIImmutableQuantityKind();
        }

        IMutableTag IImmutableTag.CopyToIMutableTag()
        {
            return CopyToIMutableQuantityKind();
        }

        /// <summary>
        /// The union interface gets its copies the same way, and the object returned is still a
        /// quantity kind.
        /// </summary>
        Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind()
        {
            return CopyToIImmutableQuantityKind();
        }

        Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind()
        {
            return CopyToIMutableQuantityKind();
        }

        Core.IImmutableThing Core.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableQuantityKind();
        }

        Core.IMutableThing Core.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableQuantityKind();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableQuantityKind();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableQuantityKind();
        }

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableQuantityKind();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableQuantityKind();
        }


        /// <summary>
        /// Builds an immutable snapshot from a mutable source. Like the instance copy, it registers
        /// the source and copy pair in the scope before it reads any property.
        /// </summary>
        internal static IImmutableQuantityKind CopyFromIMutableQuantityKind(IMutableQuantityKind copyFrom)
        {
            var copyTo = new ImmutableQuantityKind();
            using var cpScope = CopyToEntityScope.GetOrCreateScope();
            cpScope.RegisterCopy(copyFrom, copyTo);
            IReadOnlyCollection<ValueTuple<string, INode>> __newadditionalproperties;
            // new List over the source collection takes a snapshot, so later changes to the
            // mutable source do not reach this copy. For example, a title list with two entries
            // yields a two-entry read-only list, and adding a third title to the source afterwards
            // leaves the copy at two.
            __newadditionalproperties = new ReadOnlyCollection<ValueTuple<string, INode>>(new List<ValueTuple<string, INode>>(copyFrom._additionalProperties));
            string __newiri;
            __newiri = copyFrom._iri;
            IReadOnlyCollection<ILanguageTaggedString> __newdescription;
            __newdescription = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
            IReadOnlyCollection<ILanguageTaggedString> __newtitle;
            __newtitle = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
            // The IRI string is shared by reference, which cannot cause trouble because strings
            // cannot change.
            copyTo._additionalProperties = __newadditionalproperties;
            copyTo._iri = __newiri;
            copyTo.Description = __newdescription;
            copyTo.Title = __newtitle;
            return copyTo;
        }
    }
}
