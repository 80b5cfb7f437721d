/*
 * A mutable Software entity that holds additional properties, an IRI, a description, a title and
 * contained assets, with read-only interface views and conversions between the mutable and
 * immutable forms. Copies run inside the thread's shared CopyToEntityScope: each copy method
 * registers its new instance before it copies any property, so nested element copies reuse that
 * instance and any asset already copied in the same scope. The property lists are new, but their
 * items are shared, except for contained assets, which are copied one by one. Every
 * interface-level CopyTo method routes to CopyToIMutableSoftware or CopyToIImmutableSoftware.
 */
#nullable disable
#pragma warning disable

using System.Linq;

using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

using VDS.RDF;

namespace En5009062.Core
{
    
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Software")]
    public class MutableSoftware
        : UniqueKimInstance, IMutableSoftware

    {
    


        /// <summary>
        /// These fields are null after the private constructor until a copy method assigns them;
        /// the public constructor stores whatever references it receives.
        /// </summary>
        private System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalproperties;
        private string iri;
        private System.Collections.Generic.IList<ILanguageTaggedString> description;
        private System.Collections.Generic.IList<ILanguageTaggedString> title;
        private System.Collections.Generic.IList<IAsset> containsAsset;

        /// <summary>
        /// The lists are kept by reference, not copied, so later changes to a caller's list are
        /// visible through this entity.
        /// </summary>
        public MutableSoftware(System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalproperties, string iri, System.Collections.Generic.IList<ILanguageTaggedString> description, System.Collections.Generic.IList<ILanguageTaggedString> title, System.Collections.Generic.IList<IAsset> containsAsset)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
            this.containsAsset = containsAsset;
        }

        /// <summary>
        /// Leaves every field null; only the copy methods here use it, and each one assigns all
        /// five properties before returning the instance.
        /// </summary>
        private MutableSoftware()
        {
        }
        
        /// <inheritdoc />
        [Order(58)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IList<System.ValueTuple<string, INode>> _additionalProperties
        {
            // Each getter hands its field to Required with a number; a field that was never set,
            // or was set to null, reaches Required as null.
            get => this.additionalproperties.Required(null, 62);

            set => this.additionalproperties = value;
        }

        /// <summary>
        /// Each read builds a new List from the current contents, so the read-only view is a
        /// snapshot that later edits to the entity do not change.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<System.ValueTuple<string, INode>> IThing._additionalProperties => new System.Collections.Generic.List<System.ValueTuple<string, INode>>(this._additionalProperties);

        /// <inheritdoc />
        [Order(70)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => this.iri.Required(null, 74);

            set => this.iri = value;
        }

        string IThing._iri => this._iri;

        /// <inheritdoc />
        [Order(82)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Description
        {
            get => this.description.Required(null, 87);

            set => this.description = value;
        }

        System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new System.Collections.Generic.List<ILanguageTaggedString>(this.Description);

        /// <inheritdoc />
        [Order(95)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Title
        {
            get => this.title.Required(null, 100);

            set => this.title = value;
        }

        System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new System.Collections.Generic.List<ILanguageTaggedString>(this.Title);

        /// <inheritdoc />
        [Order(108)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.IList<IAsset> ContainsAsset
        {
            get => this.containsAsset.Required(null, 112);

            set => this.containsAsset = value;
        }

        /// <summary>
        /// A snapshot like the other read-only views; the assets in it are the same objects, not
        /// copies.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IAsset> IAsset.ContainsAsset => new System.Collections.Generic.List<IAsset>(this.ContainsAsset);

        public IMutableSoftware CopyToIMutableSoftware()
        {
            MutableSoftware copyFrom = this;

            MutableSoftware copiedEntity = new MutableSoftware();
            // if multiple copies have been made in a row,
            // existing copies are returend back by CopyTo...
            // instead of creating multiple copies of the same
            // instance.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registering before any property is read lets a reference cycle resolve to this
                // copy: if this software lists itself in ContainsAsset, the lookup below finds
                // this pair, and the new copy lists copiedEntity instead of a second new instance.
                scope.RegisterCopy(copyFrom, copiedEntity);


                // The lists are new, so adding to or removing from the copy does not touch the
                // source, but the tuples, nodes and tagged strings inside them are shared; only
                // contained assets are copied.
                System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalpropertiespropertyToCopy = new System.Collections.Generic.List<System.ValueTuple<string, INode>>(copyFrom._additionalProperties);       
                string iripropertyToCopy = copyFrom._iri;       
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> descriptionpropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description);       
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> titlepropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title);       
                // ToList forces the Select to run inside the using block; if it stayed lazy, the
                // lambda would run after the scope is disposed and would lose its registrations.
                System.Collections.Generic.IList<En5009062.Core.IAsset> containsAssetpropertyToCopy = new System.Collections.Generic.List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy =>
                {
                    // A mutable asset is copied through its own CopyToIMutableAsset; anything else
                    // is taken as IImmutableAsset and passed through InvalidOperationWhenNull
                    // first. Either way, an asset already copied in this scope is returned as it
                    // is. When the element's copy method registers its own pair, as
                    // CopyToIMutableSoftware does, the later RegisterCopy in
                    // CopyOrReturnExistingCopy finds the key and adds nothing, and the lock held
                    // there is reentrant on the same thread.
                    return
                        // if already must be mutable (AS2) THEN don't create an extra copy
                        (propertyToCopy is IMutableAsset value)
                            ? scope.CopyOrReturnExistingCopy(propertyToCopy, value.CopyToIMutableAsset)
                            // can only be immutable then
                            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull(null, 143).CopyToIMutableAsset);
                }).ToList());


                // Assignment comes after every read, so copiedEntity, which nested copies can
                // already reach through the scope, has null properties until these lines run.
                copiedEntity._additionalProperties = additionalpropertiespropertyToCopy;
                copiedEntity._iri = iripropertyToCopy;
                copiedEntity.Description = descriptionpropertyToCopy;
                copiedEntity.Title = titlepropertyToCopy;
                copiedEntity.ContainsAsset = containsAssetpropertyToCopy;

                return copiedEntity;
            }
        }

        public IImmutableSoftware CopyToIImmutableSoftware()
        {
            // No scope is opened here; the conversion is left entirely to
            // ImmutableSoftware.CopyFromIMutableSoftware.
            return ImmutableSoftware.CopyFromIMutableSoftware(this);
        }

        /// <summary>
        /// These explicit implementations, for the asset, both thing interfaces and the entity
        /// interface, all call the two public CopyTo methods, so every entry point shares one copy
        /// path and one way of handling the scope.
        /// </summary>
        IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
        {
            return this.CopyToIImmutableSoftware();
        }

        IMutableAsset IMutableAsset.CopyToIMutableAsset()
        {
            return this.CopyToIMutableSoftware();
        }

        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableSoftware();
        }

        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableSoftware();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableSoftware();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableSoftware();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableSoftware();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableSoftware();
        }

        internal static IMutableSoftware CopyFromIImmutableSoftware(IImmutableSoftware copyFrom)
        {
            MutableSoftware copiedEntity = new MutableSoftware();
            // The using declaration keeps the scope open to the end of the method, after the
            // ToList below has run every element copy.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // The copy is registered first, as in CopyToIMutableSoftware, so a cycle back to the
            // source resolves to copiedEntity.
            scope.RegisterCopy(copyFrom, copiedEntity);

            System.Collections.Generic.IList<System.ValueTuple<string, INode>> additionalpropertiespropertyToCopy = new System.Collections.Generic.List<System.ValueTuple<string, INode>>(copyFrom._additionalProperties);
            string iripropertyToCopy = copyFrom._iri;
            System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> descriptionpropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description);
            System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> titlepropertyToCopy = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title);
            System.Collections.Generic.IList<En5009062.Core.IAsset> containsAssetpropertyToCopy = new System.Collections.Generic.List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy =>
            {
                // Elements are not type-tested: each one goes through its own CopyToIMutableAsset
                // unless this scope already holds a copy of it.
                return
                    // immutables must be converted to mutables
                    scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAsset);
            }).ToList());

            copiedEntity._additionalProperties = additionalpropertiespropertyToCopy;
            copiedEntity._iri = iripropertyToCopy;
            copiedEntity.Description = descriptionpropertyToCopy;
            copiedEntity.Title = titlepropertyToCopy;
            copiedEntity.ContainsAsset = containsAssetpropertyToCopy;
            return copiedEntity;
        }
    }
}
