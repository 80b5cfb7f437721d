/*
 * A mutable Thing entity with additional properties, an IRI, a description and a title, offering
 * read-only interface views and conversions to the mutable and immutable forms. Copies register
 * the new instance in the thread's shared CopyToEntityScope before reading any property, so a copy
 * made during a larger copy operation is found again rather than duplicated. Copying creates new
 * lists but shares their items, and the interface-level CopyTo methods all route to
 * CopyToIMutableThing or CopyToIImmutableThing.
 */
#nullable disable
#pragma warning disable

using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

using VDS.RDF;

namespace En5009062.Core
{
    
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Thing")]
    public class MutableThing
        : UniqueKimInstance, IMutableThing

    {
    


        /// <summary>
        /// These fields are null after the private constructor until a copy method assigns them;
        /// the public constructor stores the given references without copying them.
        /// </summary>
        private System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalproperties;
        private string iri;
        private System.Collections.Generic.IList<ILanguageTaggedString> description;
        private System.Collections.Generic.IList<ILanguageTaggedString> title;

        /// <summary>
        /// A caller's lists stay shared with this entity, so later edits to them show through its
        /// properties.
        /// </summary>
        public MutableThing(System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalproperties, string iri, System.Collections.Generic.IList<ILanguageTaggedString> description, System.Collections.Generic.IList<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Leaves all four fields null; the copy methods here use it and assign every property
        /// before returning.
        /// </summary>
        private MutableThing()
        {
        }
        
        /// <inheritdoc />
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IList<System.ValueTuple<string, INode>> _additionalProperties
        {
            // The field goes through Required with a number; an unset or null field reaches
            // Required as null.
            get => this.additionalproperties.Required(null, 58);

            set => this.additionalproperties = value;
        }

        /// <summary>
        /// A new List is built on each read: a snapshot of the current items that later edits to
        /// the entity do not reach.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<System.ValueTuple<string, INode>> IThing._additionalProperties => new System.Collections.Generic.List<System.ValueTuple<string, INode>>(this._additionalProperties);

        /// <inheritdoc />
        [Order(66)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => this.iri.Required(null, 70);

            set => this.iri = value;
        }

        string IThing._iri => this._iri;

        /// <inheritdoc />
        [Order(78)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Description
        {
            get => this.description.Required(null, 83);

            set => this.description = value;
        }

        System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new System.Collections.Generic.List<ILanguageTaggedString>(this.Description);

        /// <inheritdoc />
        [Order(91)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Title
        {
            get => this.title.Required(null, 96);

            set => this.title = value;
        }

        System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new System.Collections.Generic.List<ILanguageTaggedString>(this.Title);

        public IMutableThing CopyToIMutableThing()
        {
            MutableThing copyFrom = this;

            MutableThing copiedEntity = new MutableThing();
            // if multiple copies have been made in a row,
            // existing copies are returend back by CopyTo...
            // instead of creating multiple copies of the same
            // instance.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registering before copying means that, when no enclosing scope exists, the pair
                // lives only until this using ends, while inside a larger copy other entities that
                // reference this thing get copiedEntity back from the scope.
                scope.RegisterCopy(copyFrom, copiedEntity);


                // These are new lists holding the same tuples, nodes and tagged strings, so the
                // copy's list membership is independent of the source, but its items are shared.
                System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalpropertiespropertyToCopy = new System.Collections.Generic.List<System.ValueTuple<string, INode>>(copyFrom._additionalProperties);       
                string iripropertyToCopy = copyFrom._iri;       
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> descriptionpropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description);       
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> titlepropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title);


                // The properties are set only after all the reads, so copiedEntity is visible in
                // the scope with null properties until here.
                copiedEntity._additionalProperties = additionalpropertiespropertyToCopy;
                copiedEntity._iri = iripropertyToCopy;
                copiedEntity.Description = descriptionpropertyToCopy;
                copiedEntity.Title = titlepropertyToCopy;

                return copiedEntity;
            }
        }

        public IImmutableThing CopyToIImmutableThing()
        {
            // No scope is opened here; ImmutableThing.CopyFromIMutableThing does the conversion.
            return ImmutableThing.CopyFromIMutableThing(this);
        }

        /// <summary>
        /// The explicit thing and entity interface members only forward to the two public methods
        /// above.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableThing();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableThing();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableThing();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableThing();
        }

        internal static IMutableThing CopyFromIImmutableThing(IImmutableThing copyFrom)
        {
            MutableThing copiedEntity = new MutableThing();
            // The using declaration holds the scope until the method returns, covering the
            // registration and every property read.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // The copy is registered before its properties are read, as in CopyToIMutableThing.
            scope.RegisterCopy(copyFrom, copiedEntity);

            System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalpropertiespropertyToCopy = new System.Collections.Generic.List<System.ValueTuple<string, INode>>(copyFrom._additionalProperties);
            string iripropertyToCopy = copyFrom._iri;
            System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> descriptionpropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description);
            System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> titlepropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title);

            // No element is copied here: the three lists are rebuilt with the same items, and the
            // IRI string is reused.
            copiedEntity._additionalProperties = additionalpropertiespropertyToCopy;
            copiedEntity._iri = iripropertyToCopy;
            copiedEntity.Description = descriptionpropertyToCopy;
            copiedEntity.Title = titlepropertyToCopy;
            return copiedEntity;
        }
    }
}
