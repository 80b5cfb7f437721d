/*
 * Holds a mutable Origin entity with four properties: a list of name/node pairs for additional
 * properties, an iri string, and description and title lists of language-tagged strings. Each
 * public getter passes its backing field through NullableHelper.Required before returning it. The
 * read-only interface views build a new list on every read. Copying runs in three directions: to a
 * new mutable instance, to an immutable one through ImmutableOrigin, and from an immutable one
 * back to mutable. All the explicit interface copy methods route to the two public copy methods.
 */
namespace En5009062.Tag
{
    using global::Cyteza.Kim.Common;
    using global::Cyteza.Kim.Common.TaggedString.Interfaces;
    using global::Cyteza.Kim.Kim;
    using global::Cyteza.Kim.Kim.AttributeAnnotations;
    using global::Cyteza.Kim.Kim.Predefined;
    using global::System.Collections.Generic;
    using global::VDS.RDF;


    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Origin")]
    public class MutableOrigin : UniqueKimInstance, IMutableOrigin, En5009062.Tag.IOrigin
    {
        /// <summary>
        /// Used only by the copy methods below. It leaves every field null until the copy code
        /// assigns it.
        /// </summary>
        private MutableOrigin()
        {
        }

        /// <summary>
        /// The lists passed in are stored by reference, not copied. A caller that keeps a list and
        /// changes it later also changes this instance.
        /// </summary>
        public MutableOrigin(IList<System.ValueTuple<string, global::VDS.RDF.INode>> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        #region additionalProperties
        private IList<System.ValueTuple<string, global::VDS.RDF.INode>> additionalproperties;

        [Iri("http://iot.cyteza.org/_additionalProperties")]
        [Order(54)]
        public IList<System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties
        {
            // Setting the property to null is allowed, but a later read still goes through
            // NullableHelper.Required.
            get { return NullableHelper.Required(this.additionalproperties, null, 58); }
            set { this.additionalproperties = value; }
        }

        global::System.Collections.Generic.IReadOnlyCollection<System.ValueTuple<string, global::VDS.RDF.INode>> Core.IThing._additionalProperties
        {
            get
            {
                // Each read builds a new list from the current contents. A result taken before a
                // later Add on the mutable list does not show that change.
                return new System.Collections.Generic.List<System.ValueTuple<string, global::VDS.RDF.INode>>(this._additionalProperties);
            }
        }
        #endregion

        #region iri
        private string iri;

        [Iri("http://iot.cyteza.org/_iri")]
        [Order(66)]
        public string _iri
        {
            get { return NullableHelper.Required(this.iri, null, 70); }
            set { this.iri = value; }
        }

        string Core.IThing._iri
        {
            // Returns the same string as the public property, so it goes through the same Required
            // check.
            get { return this._iri; }
        }
        #endregion

        #region description
        private IList<ILanguageTaggedString> description;

        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(78)]
        public IList<ILanguageTaggedString> Description
        {
            get { return NullableHelper.Required(this.description, null, 83); }
            set { this.description = value; }
        }

        global::System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Core.IThing.Description
        {
            get
            {
                // Like the other read-only views, this returns a fresh snapshot list on each call
                // rather than the stored list.
                return new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Description);
            }
        }
        #endregion

        #region title
        private IList<ILanguageTaggedString> title;

        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(91)]
        public IList<ILanguageTaggedString> Title
        {
            get { return NullableHelper.Required(this.title, null, 96); }
            set { this.title = value; }
        }

        global::System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Core.IThing.Title
        {
            get
            {
                return new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Title);
            }
        }
        #endregion

        /// <summary>
        /// Builds a new MutableOrigin whose lists are new List instances holding the same element
        /// references. Adding to or removing from a list on the copy leaves the original's lists
        /// unchanged, but the tagged strings and RDF nodes themselves are shared.
        /// </summary>
        public IMutableOrigin CopyToIMutableOrigin()
        {
            MutableOrigin original = this;
            MutableOrigin copy = new MutableOrigin();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                // The original-to-copy pair is registered while the copy's fields are still null,
                // before any property of the original is read.
                scope.RegisterCopy(original, copy);
                // Reading original._additionalProperties goes through the Required getter, so the
                // copy sees the same checked value that a normal read would see.
                IList<System.ValueTuple<string, global::VDS.RDF.INode>> copyadditionalProperties = new List<System.ValueTuple<string, global::VDS.RDF.INode>>(original._additionalProperties);
                // The string is assigned as is, with no new instance, because .NET strings cannot
                // be changed after creation.
                string copyiri = original._iri;
                IList<ILanguageTaggedString> copydescription = new List<ILanguageTaggedString>(original.Description);
                IList<ILanguageTaggedString> copytitle = new List<ILanguageTaggedString>(original.Title);
                copy._additionalProperties = copyadditionalProperties;
                copy._iri = copyiri;
                copy.Description = copydescription;
                copy.Title = copytitle;
                return copy;
            }
        }

        public IImmutableOrigin CopyToIImmutableOrigin()
        {
            // Leaves the immutable construction to ImmutableOrigin, which receives this mutable
            // instance as its source.
            return ImmutableOrigin.CopyFromIMutableOrigin(this);
        }

        /// <summary>
        /// This and each explicit interface copy method below return one of the two public copy
        /// methods' results. A change to copy behaviour belongs in those two methods only.
        /// </summary>
        IImmutableTag IMutableTag.CopyToIImmutableTag()
        {
            return this.CopyToIImmutableOrigin();
        }

        IMutableTag IMutableTag.CopyToIMutableTag()
        {
            return this.CopyToIMutableOrigin();
        }

        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableOrigin();
        }

        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableOrigin();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableOrigin();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableOrigin();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableOrigin();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableOrigin();
        }

        /// <summary>
        /// Mirrors CopyToIMutableOrigin, but the source is any IImmutableOrigin. The registered
        /// pair is keyed on that source object, and every list again becomes a new List with shared
        /// elements.
        /// </summary>
        internal static IMutableOrigin CopyFromIImmutableOrigin(IImmutableOrigin copyFrom)
        {
            MutableOrigin copy = new MutableOrigin();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copy);
                IList<System.ValueTuple<string, global::VDS.RDF.INode>> copyadditionalProperties = new List<System.ValueTuple<string, global::VDS.RDF.INode>>(copyFrom._additionalProperties);
                string copyiri = copyFrom._iri;
                IList<ILanguageTaggedString> copydescription = new List<ILanguageTaggedString>(copyFrom.Description);
                IList<ILanguageTaggedString> copytitle = new List<ILanguageTaggedString>(copyFrom.Title);
                copy._additionalProperties = copyadditionalProperties;
                copy._iri = copyiri;
                copy.Description = copydescription;
                copy.Title = copytitle;
                return copy;
            }
        }
    }
}
