/*
 * Holds a trade as four settable fields (name and RDF node pairs, an IRI string, and lists of
 * language-tagged descriptions and titles) and makes mutable or immutable copies of it. Each
 * public getter passes its field through NullableHelper.Required, while the explicit IThing
 * getters return new lists built from those getters. CopyToIMutableTagSet and
 * CopyFromIImmutableTagSet create an empty instance with the private constructor, register source
 * and copy in a CopyToEntityScope, and then fill all four fields with fresh lists. Every other
 * copy method forwards to one of these two, or to CopyToIImmutableTagSet.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using VDS.RDF;
namespace En5009062.Tag
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#TagSet")]
    public class MutableTagSet : UniqueKimInstance, IMutableTagSet
    {
        /// <summary>
        /// Name and RDF node pairs; stays null after the private constructor until a copy method
        /// assigns it.
        /// </summary>
        private IList<(string, INode)> additionalproperties;

        private string iri;

        private IList<ILanguageTaggedString> description;

        private IList<ILanguageTaggedString> title;

        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            get
            {
                // The field is not returned directly: NullableHelper.Required receives it along
                // with null and a fixed number, so what a caller gets for an unset field depends
                // on that helper.
                return NullableHelper.Required<IList<(string, INode)>>(additionalproperties, null, 58);
            }

            set
            {
                this.additionalproperties = value;
            }
        }

        /// <summary>
        /// Explicit IThing view: every read builds a new List from the current entries. A caller
        /// cannot change the stored list through it, and later changes to this object do not show
        /// up in an earlier result.
        /// </summary>
        IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties
        {
            get
            {
                // Reads through the public getter, so an unset field meets the same
                // NullableHelper.Required check here.
                return new List<(string, INode)>(this._additionalProperties);
            }
        }

        [Order(66)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return NullableHelper.Required<string>(iri, null, 70);
            }

            set
            {
                this.iri = value;
            }
        }

        string En5009062.Core.IThing._iri
        {
            get
            {
                return this._iri;
            }
        }

        [Order(78)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return NullableHelper.Required<IList<ILanguageTaggedString>>(description, null, 83);
            }

            set
            {
                this.description = value;
            }
        }

        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description
        {
            get
            {
                return new List<ILanguageTaggedString>(this.Description);
            }
        }

        [Order(91)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get
            {
                return NullableHelper.Required<IList<ILanguageTaggedString>>(title, null, 96);
            }

            set
            {
                this.title = value;
            }
        }

        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Title
        {
            get
            {
                return new List<ILanguageTaggedString>(this.Title);
            }
        }

        /// <summary>
        /// Stores the four arguments as given, with no null check and no copying, so the caller's
        /// lists stay shared with this instance.
        /// </summary>
        public MutableTagSet(IList<(string, INode)> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Leaves every field null; only the copy methods call it, and they set all four fields
        /// before returning.
        /// </summary>
        private MutableTagSet()
        {
        }

        public IMutableTagSet CopyToIMutableTagSet()
        {
            MutableTagSet original = this;
            MutableTagSet mutableTagSet = new MutableTagSet();
            using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The source and its new copy are paired in the scope before any field is read, so
                // the pairing is already recorded while the fields are copied.
                copyToEntityScope.RegisterCopy(original, mutableTagSet);
                // Each list is rebuilt as a new List, so adding or removing entries on the copy
                // leaves the source untouched, but the entries themselves are the same objects in
                // both. For example, a source with two titles yields a copy whose Title is a
                // separate two-item list holding those same two titles.
                IList<(string, INode)> collection = new List<(string, INode)>(original._additionalProperties);
                // Strings cannot be changed, so sharing the IRI reference is enough.
                string item = original._iri;
                IList<ILanguageTaggedString> collection2 = new List<ILanguageTaggedString>(original.Description);
                IList<ILanguageTaggedString> collection3 = new List<ILanguageTaggedString>(original.Title);
                mutableTagSet._additionalProperties = collection;
                mutableTagSet._iri = item;
                mutableTagSet.Description = collection2;
                mutableTagSet.Title = collection3;
                return mutableTagSet;
            }
        }

        public IImmutableTagSet CopyToIImmutableTagSet()
        {
            // The immutable copy is built by ImmutableTagSet.CopyFromIMutableTagSet from this
            // instance.
            return ImmutableTagSet.CopyFromIMutableTagSet(this);
        }

        /// <summary>
        /// The explicit copy methods from here on only forward, so whichever interface a caller
        /// holds, it gets back a tag set.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableTagSet();
        }

        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableTagSet();
        }

        IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableTagSet();
        }

        IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableTagSet();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableTagSet();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableTagSet();
        }

        /// <summary>
        /// Follows the same steps as CopyToIMutableTagSet, but the source is any IImmutableTagSet,
        /// and that source is what is registered against the new copy. Being internal, it can only
        /// be called from this assembly.
        /// </summary>
        internal static IMutableTagSet CopyFromIImmutableTagSet(IImmutableTagSet copyFrom)
        {
            MutableTagSet mutableTagSet = new MutableTagSet();
            using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                copyToEntityScope.RegisterCopy(copyFrom, mutableTagSet);
                IList<(string, INode)> collection = new List<(string, INode)>(copyFrom._additionalProperties);
                string text = copyFrom._iri;
                IList<ILanguageTaggedString> collection2 = new List<ILanguageTaggedString>(copyFrom.Description);
                IList<ILanguageTaggedString> collection3 = new List<ILanguageTaggedString>(copyFrom.Title);
                mutableTagSet._additionalProperties = collection;
                mutableTagSet._iri = text;
                mutableTagSet.Description = collection2;
                mutableTagSet.Title = collection3;
                return mutableTagSet;
            }
        }
    }
}
